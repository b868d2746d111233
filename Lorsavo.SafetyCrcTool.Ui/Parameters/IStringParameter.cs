using System;

namespace Lorsavo.SafetyCrcTool.Ui.Parameters
{
    /// <summary>
    /// A parameter shown as text, such as a calculated signature.
    /// </summary>
    public interface IStringParameter
    {
        event EventHandler ValueChanged;

        string Title { get; }

        string Value { get; }
    }
}
