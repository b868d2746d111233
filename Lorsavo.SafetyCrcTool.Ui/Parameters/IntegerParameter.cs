/*
 * Integer parameter stored as a long with a fixed byte width, used as a CRC input. The width sets
 * MaxValue and how many bytes GetBytes emits. Setting Value raises ValueChanged only when the
 * number actually changes, and the setter does not clamp to MinValue or MaxValue.
 */
using System;
using System.Linq;
using Lorsavo.SafetyCrcTool.Common.SafetyDevice;

namespace Lorsavo.SafetyCrcTool.Ui.Parameters
{
    public class IntegerParameter : IIntegerParameter
    {
        private readonly int _dataSize;
        private long _value;

        public IntegerParameter(string title, NumberFormat numberFormat, int dataSize)
        {
            Title = title;
            NumberFormat = numberFormat;
            _dataSize = dataSize;

            MinValue = 0;
            // Unsigned range for the byte width, e.g. dataSize 2 gives 0..65535. From 8 bytes on,
            // the range ends at long.MaxValue.
            MaxValue = dataSize < sizeof(long) ? (1L << (dataSize * 8)) - 1 : long.MaxValue;
        }

        public event EventHandler ValueChanged;

        public bool IsReadOnly { get; set; } = false;

        public bool IsVisible { get; set; } = true;

        public string Title { get; }

        public NumberFormat NumberFormat { get; }

        public string UnitText { get; set; }

        public long MinValue { get; set; }

        public long MaxValue { get; set; }

        public long Value
        {
            get => _value;
            set
            {
                if (value == _value) return;

                _value = value;
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public byte[] GetBytes()
        {
            // BitConverter yields 8 bytes in machine order, and Take keeps the first _dataSize. On
            // little-endian machines those are the low bytes, so 0x12345 with width 2 gives 45 23
            // and the higher byte is dropped. Widths above 8 still give 8 bytes.
            return BitConverter.GetBytes(Value).Take(_dataSize).ToArray();
        }
    }
}
