/*
 * A fixed list of package and licence-name pairs. Being a list, it keeps the written order, which
 * the about box test checks name by name, so adding a package means updating that test.
 */
using System.Collections.Generic;

namespace Lorsavo.SafetyCrcTool.Ui.Elements.AboutBox.Licenses
{
    /// <summary>
    /// The third-party packages that the program ships with.
    /// </summary>
    public class LicenseInfoSource : ILicenseInfoSource
    {
        public IReadOnlyList<KeyValuePair<string, string>> Licenses { get; } = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("Caliburn.Micro", "MIT License"),
            new KeyValuePair<string, string>("MahApps.Metro", "MIT License"),
            new KeyValuePair<string, string>("Newtonsoft.Json", "MIT License"),
            new KeyValuePair<string, string>("Nito.HashAlgorithms", "MIT License")
        };
    }
}
