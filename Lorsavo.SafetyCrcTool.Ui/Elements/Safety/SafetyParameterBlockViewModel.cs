/*
 * Shows one signature calculation group. Its parameters become integer parameters, a
 * CalculatedSignatureParameter computes the signature over all of them with the given CRC
 * calculator, and only the visible ones get editable view models. Signature changes reach
 * SignatureParameterValue through ValueChanged, and Error changes from the parameter view models
 * toggle ShowSignatureNotAvailableText. Dispose detaches both kinds of handler, disposes the child
 * view models and raises Disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Lorsavo.SafetyCrcTool.Common.CrcCalculation;
using Lorsavo.SafetyCrcTool.Common.SafetyDevice;
using Lorsavo.SafetyCrcTool.Common.Utils;
using Lorsavo.SafetyCrcTool.Ui.Parameters;
using Caliburn.Micro;

namespace Lorsavo.SafetyCrcTool.Ui.Elements.Safety
{
    public class SafetyParameterBlockViewModel : PropertyChangedBase
    {
        private bool _showSignatureNotAvailableText;
        private CalculatedSignatureParameter _signatureParameter;
        private string _signatureParameterValue;
        private string _signatureTitle;

        public BindableCollection<SafetyParameterViewModel> SafetyParametersVms { get; } =
            new BindableCollection<SafetyParameterViewModel>();

        public SafetyParameterBlockViewModel(SignatureCalculationGroup signatureCalculationGroup,
            ICrcCalculator crcCalculator)
        {
            Title = signatureCalculationGroup.Title;
            InitParameters(signatureCalculationGroup, crcCalculator);
        }

        /// <summary>
        /// Raised at the end of Dispose, after all handlers are detached.
        /// </summary>
        public event EventHandler Disposed;

        public string Title { get; }

        public string SignatureTitle
        {
            get => _signatureTitle;
            set => Set(ref _signatureTitle, value);
        }

        public string SignatureParameterValue
        {
            get => _signatureParameterValue;
            private set => Set(ref _signatureParameterValue, value);
        }

        public bool ShowSignatureNotAvailableText
        {
            get => _showSignatureNotAvailableText;
            private set => Set(ref _showSignatureNotAvailableText, value);
        }

        /// <summary>
        /// _signatureParameter is set in the constructor, so it is non-null here. A second call
        /// detaches again and raises Disposed a second time.
        /// </summary>
        public void Dispose()
        {
            _signatureParameter.ValueChanged -= SignatureParameter_ValueChanged;

            SafetyParametersVms.Apply(x =>
            {
                x.PropertyChanged -= ParameterViewModel_PropertyChanged;
                x.Dispose();
            });

            Disposed?.Invoke(this, EventArgs.Empty);
        }

        private void InitParameters(SignatureCalculationGroup signatureCalculationGroup, ICrcCalculator crcCalculator)
        {
            // Flattens all parameter groups in order, hidden ones included, so the signature
            // covers them too. A parameter is visible only if it and its group are visible, and a
            // group with no setting counts as visible. Source values are parsed in each
            // parameter's NumberFormat, and unparseable text becomes 0.
            var newParameters = new List<IIntegerParameter>(signatureCalculationGroup.ParameterGroups.SelectMany(group =>
                group.SafetyParameters.Select(x => new IntegerParameter(x.Title, x.NumberFormat, x.Size)
                {
                    IsReadOnly = x.IsReadOnly,
                    IsVisible = x.IsVisible && (group.IsVisible ?? true),
                    UnitText = x.UnitText,
                    Value = ValueParser.TryParse(x.Value, x.NumberFormat, out var currentValue) ? currentValue : 0L
                })));

            // The signature is built from the full list, so hidden parameters still affect it even
            // though the user never sees them.
            _signatureParameter =
                new CalculatedSignatureParameter(signatureCalculationGroup.SignatureTitle, newParameters, crcCalculator);
            // Attaching before UpdateValue lets a ValueChanged raised by the first computation
            // already fill SignatureParameterValue.
            _signatureParameter.ValueChanged += SignatureParameter_ValueChanged;
            _signatureParameter.UpdateValue();

            SignatureTitle = _signatureParameter.Title;

            // Each view model writes accepted edits into the same IIntegerParameter instances that
            // the signature was built from.
            SafetyParametersVms.AddRange(newParameters.Where(x => x.IsVisible)
                .Select(x => new SafetyParameterViewModel(x)));

            // Subscribed after AddRange so each view model is attached exactly once.
            SafetyParametersVms.Apply(x => x.PropertyChanged += ParameterViewModel_PropertyChanged);
        }

        private void ParameterViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Error changes matter; DisplayValue and other notifications are ignored.
            if (e.PropertyName != nameof(SafetyParameterViewModel.Error))
                return;

            // True while any parameter of the block holds an error.
            ShowSignatureNotAvailableText = SafetyParametersVms.Any(vm => !string.IsNullOrEmpty(vm.Error));
        }

        /// <summary>
        /// Copies the computed value into a notifying property so the bound signature text updates.
        /// </summary>
        private void SignatureParameter_ValueChanged(object sender, EventArgs e)
        {
            SignatureParameterValue = _signatureParameter.Value;
        }
    }
}
