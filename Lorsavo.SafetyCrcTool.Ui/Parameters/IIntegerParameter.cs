using System;
using Lorsavo.SafetyCrcTool.Common.SafetyDevice;

namespace Lorsavo.SafetyCrcTool.Ui.Parameters
{
    /// <summary>
    /// An integer safety parameter whose bytes feed a signature.
    /// </summary>
    public interface IIntegerParameter
    {
        event EventHandler ValueChanged;

        string Title { get; }

        NumberFormat NumberFormat { get; }

        string UnitText { get; }

        bool IsReadOnly { get; }

        bool IsVisible { get; }

        long MinValue { get; }

        long MaxValue { get; }

        long Value { get; set; }

        byte[] GetBytes();
    }
}
