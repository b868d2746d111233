/*
 * Edits one integer parameter as text in hexadecimal or decimal form. Typed text is parsed with
 * ValueParser and checked against the parameter's MinValue and MaxValue, and only valid text is
 * written to the parameter. Invalid text stays on screen with a message in Error, which
 * IDataErrorInfo reports for every property. When the parameter raises ValueChanged, the text is
 * rebuilt from the parameter's value, and Dispose detaches from the parameter.
 */
using System;
using System.ComponentModel;
using Lorsavo.SafetyCrcTool.Common.SafetyDevice;
using Lorsavo.SafetyCrcTool.Common.Utils;
using Lorsavo.SafetyCrcTool.Ui.Parameters;
using Caliburn.Micro;

namespace Lorsavo.SafetyCrcTool.Ui.Elements.Safety
{
    public class SafetyParameterViewModel : PropertyChangedBase, IDataErrorInfo, IDisposable
    {
        private readonly NumberFormat _format;
        private readonly long _maxValidValue;
        private readonly long _minValidValue;
        private readonly IIntegerParameter _parameter;
        private string _displayValue;
        private string _error;

        public SafetyParameterViewModel(IIntegerParameter parameter)
        {
            _parameter = parameter ?? throw new ArgumentNullException(nameof(parameter));
            _parameter.ValueChanged += ParameterOnValueChanged;

            // The limits are read once, so later changes on the parameter are not seen.
            _minValidValue = _parameter.MinValue;
            _maxValidValue = _parameter.MaxValue;

            IsEnabled = !parameter.IsReadOnly;
            _format = parameter.NumberFormat;
            WatermarkText = parameter.UnitText;
            Title = parameter.Title;

            UpdateDisplayValueFromParameter();
        }

        public string Title { get; }

        public string DisplayValue
        {
            get => _displayValue;
            set
            {
                // Set returns false when the text is unchanged, so retyping the same text neither
                // revalidates nor writes. Example: in Integer format with a range of 0 to 255,
                // "300" sets the range error and leaves the parameter untouched.
                if (Set(ref _displayValue, value) && Validate(value))
                    _parameter.Value = ParseValue(value);
            }
        }

        public bool IsEnabled { get; }

        /// <summary>
        /// Every column gets the same message, so a binding on DisplayValue shows the current
        /// error.
        /// </summary>
        public string this[string columnName] => Error;

        public string Error
        {
            get => _error;
            private set
            {
                if (Set(ref _error, value))
                    NotifyOfPropertyChange(nameof(Error));
            }
        }

        public string WatermarkText { get; }

        public void Dispose()
        {
            _parameter.ValueChanged -= ParameterOnValueChanged;
        }

        private bool Validate(string text)
        {
            var isValueValid = ValueParser.TryParse(text, _format, out var convertedValue);
            if (!isValueValid)
            {
                Error = $"Invalid number format. Expected format is {GetExpectedFormat()}.";
                return false;
            }

            if (convertedValue < _minValidValue || convertedValue > _maxValidValue)
            {
                Error =
                    $"Value out of range (the number must be between {GetDisplayValue(_minValidValue)} and {GetDisplayValue(_maxValidValue)})";
                return false;
            }

            // An empty string, not null, marks a valid value.
            Error = string.Empty;

            return true;
        }

        private string GetExpectedFormat()
        {
            switch (_format)
            {
                case NumberFormat.Hex:
                    return "hexadecimal (e.g. 0xFF)";
                case NumberFormat.Integer:
                    return "integer (e.g. 255)";
                default:
                    // Only the Hex and Integer formats have a description; any other format throws
                    // as soon as invalid text is entered.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private long ParseValue(string text)
        {
            // Called only after Validate has succeeded, so DisplayValue never reaches the 0
            // fallback.
            return ValueParser.TryParse(text, _format, out var convertedValue) ? convertedValue : 0;
        }

        private void ParameterOnValueChanged(object sender, EventArgs e)
        {
            UpdateDisplayValueFromParameter();
        }

        private void UpdateDisplayValueFromParameter()
        {
            // Writes the field directly instead of going through DisplayValue, so reformatting
            // neither revalidates nor writes back to the parameter. Error keeps its last value.
            _displayValue = GetDisplayValue(_parameter.Value);
            NotifyOfPropertyChange(nameof(DisplayValue));
        }

        private string GetDisplayValue(long value)
        {
            return _format == NumberFormat.Hex ? GetHexDisplayValue(value) : GetDecimalDisplayValue(value);
        }

        private string GetHexDisplayValue(long value)
        {
            var result = string.Empty;
            // X2 pads to at least two digits: 5 gives "0x05", 255 gives "0xFF" and 4096 gives
            // "0x1000". Negative values give an empty string.
            if (value >= 0)
                result = $"0x{value:X2}";

            return result;
        }

        private string GetDecimalDisplayValue(long value)
        {
            return $"{value}";
        }
    }
}
