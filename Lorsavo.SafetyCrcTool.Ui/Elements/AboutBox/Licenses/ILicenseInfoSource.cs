using System.Collections.Generic;

namespace Lorsavo.SafetyCrcTool.Ui.Elements.AboutBox.Licenses
{
    public interface ILicenseInfoSource
    {
        /// <summary>
        /// Each third-party package's name with the name of its licence.
        /// </summary>
        IReadOnlyList<KeyValuePair<string, string>> Licenses { get; }
    }
}
