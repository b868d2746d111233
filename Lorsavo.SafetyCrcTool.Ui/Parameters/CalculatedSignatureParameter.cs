/*
 * Read-only string parameter that shows a CRC over a set of integer parameters. It listens to
 * every source's ValueChanged. On any change it concatenates the sources' bytes in collection
 * order, runs the injected calculator over them and stores the result as a 0x-prefixed hex string.
 * It raises its own ValueChanged only when the text differs. Until UpdateValue runs or a source
 * changes, Value is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorsavo.SafetyCrcTool.Common.CrcCalculation;
using Caliburn.Micro;

namespace Lorsavo.SafetyCrcTool.Ui.Parameters
{
    public class CalculatedSignatureParameter : IStringParameter
    {
        private readonly ICrcCalculator _crcCalculator;
        private readonly ICollection<IIntegerParameter> _sourceParameters;
        private string _value;

        public CalculatedSignatureParameter(string title, ICollection<IIntegerParameter> sourceParameters, ICrcCalculator crcCalculator)
        {
            Title = title;
            _sourceParameters = sourceParameters;
            _crcCalculator = crcCalculator;

            // Subscriptions are made once here, so sources added to the collection later are not
            // watched.
            _sourceParameters.Apply(x => x.ValueChanged += SourceParameterOnValueChanged);
        }

        public event EventHandler ValueChanged;

        public string Title { get; }
        public bool IsReadOnly => true;
        public bool IsVisible => true;

        public string Value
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
            // For example, sources of 2 and 1 bytes holding 0x1234 and 0x56 give 34 12 56 on a
            // little-endian machine.
            return _sourceParameters.SelectMany(x => x.GetBytes()).ToArray();
        }

        public void UpdateValue()
        {
            var bytes = GetBytes();

            var result = _crcCalculator.Calculate(bytes);
            Value = "0x" + result.HexString;
        }

        private void SourceParameterOnValueChanged(object sender, EventArgs e)
        {
            UpdateValue();
        }
    }
}
