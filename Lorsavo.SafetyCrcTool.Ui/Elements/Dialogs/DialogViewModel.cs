/*
 * Builds a Caliburn.Micro dialog screen. Both constructors set ContentVm and then go through
 * InitializeContent, which sets the title, fills DialogButtonDefinitions from a DefaultButtons
 * choice and sets window dimensions from a DialogSize. The view calls ButtonPressed with a
 * button's text. The matching definition runs its action, supplies the nullable Result and closes
 * the screen with it. Activation and deactivation are passed on to the content view model, and
 * deactivation also empties the button list, so a reactivated dialog shows no buttons unless they
 * are added again.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using System.Linq;

namespace Lorsavo.SafetyCrcTool.Ui.Elements.Dialogs
{
    /// <summary>
    /// Screen that hosts a content view model plus a row of buttons. Result comes from the pressed
    /// button.
    /// </summary>
    public class DialogViewModel : Screen
    {
        /// <summary>
        /// These texts are both the captions and the lookup keys for ButtonPressed. The comparison
        /// is case-sensitive, so the view must send "Ok" exactly, and "OK" finds nothing.
        /// </summary>
        private const string Cancel = "Cancel";
        private const string Close = "Close";
        private const string Ok = "Ok";
        private const string Yes = "Yes";
        private const string No = "No";
        private bool _isHeightResizeable;
        private bool _isWidthResizeable;

        private bool _topmost;
        private int _windowHeight;
        private int _windowWidth;

        /// <summary>
        /// Initialized inline, so the list exists before the constructor body calls
        /// AddDefaultButtons. If two definitions share a text, ButtonPressed only ever uses the
        /// first.
        /// </summary>
        public ObservableCollection<DialogButtonDefinition> DialogButtonDefinitions { get; } =
            new ObservableCollection<DialogButtonDefinition>();

        /// <summary>
        /// ContentVm is assigned before InitializeContent, and its lifecycle then follows this
        /// screen's activation and deactivation.
        /// </summary>
        public DialogViewModel(string header, IScreen contentVm, DialogSize dialogSize, DefaultButtons defaultButtons)
        {
            ContentVm = contentVm;
            InitializeContent(header, dialogSize, defaultButtons);
        }

        /// <summary>
        /// Message-only dialogs wrap the text in a MessageDialogContentViewModel.
        /// </summary>
        public DialogViewModel(string header, string message, DialogSize dialogSize = DialogSize.Small,
            DefaultButtons defaultButtons = DefaultButtons.Ok)
        {
            ContentVm = new MessageDialogContentViewModel(message);
            InitializeContent(header, dialogSize, defaultButtons);
        }

        public IScreen ContentVm { get; }

        /// <summary>
        /// Stays null until ButtonPressed sets it. Subclasses may also set it.
        /// </summary>
        public bool? Result { get; protected set; }

        public int WindowHeight
        {
            get => _windowHeight;
            // Set raises PropertyChanged only when the value differs. The setter is private, so
            // only SetDialogSize changes the size.
            private set => Set(ref _windowHeight, value);
        }

        public int WindowWidth
        {
            get => _windowWidth;
            private set => Set(ref _windowWidth, value);
        }

        public bool Topmost
        {
            get => _topmost;
            set
            {
                if (Set(ref _topmost, value))
                    NotifyOfPropertyChange(nameof(IsResizeable));
            }
        }

        public bool IsWidthResizeable
        {
            get => _isWidthResizeable;
            set
            {
                if (Set(ref _isWidthResizeable, value))
                    NotifyOfPropertyChange(nameof(IsResizeable));
            }
        }

        public bool IsHeightResizeable
        {
            get => _isHeightResizeable;
            set
            {
                if (Set(ref _isHeightResizeable, value))
                    NotifyOfPropertyChange(nameof(IsResizeable));
            }
        }

        /// <summary>
        /// True if either axis can be resized. It has no backing field, so the width and height
        /// setters raise its change notification themselves.
        /// </summary>
        public bool IsResizeable => IsHeightResizeable || IsWidthResizeable;

        /// <summary>
        /// Order matters: the button's action runs first, then Result is taken from the button,
        /// then the dialog closes with that result.
        /// </summary>
        public async Task ButtonPressed(string buttonText)
        {
            // If no definition has this text, the lookup yields null and the next line throws
            // NullReferenceException, before Result changes or the dialog closes.
            var pressedButtonProperties = GetDialogButtonDefinitionForText(buttonText);
            pressedButtonProperties.InvokeAction();
            Result = pressedButtonProperties.Result;

            // Passes Result to Caliburn's TryCloseAsync, so the hosting window receives the
            // pressed button's value as its dialog result.
            await TryCloseAsync(Result);
        }

        protected override async Task OnActivateAsync(CancellationToken cancellationToken)
        {
            // The base call runs first, so this screen is already active when its content is
            // activated.
            await base.OnActivateAsync(cancellationToken);

            // Forwards activation to the content when it supports it.
            if (ContentVm is IActivate screen)
                await screen.ActivateAsync(cancellationToken);
        }

        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            await base.OnDeactivateAsync(close, cancellationToken);

            // Buttons are cleared on every deactivation, not only on close. Content is then
            // deactivated before its own OnDeactivate hook runs.
            DialogButtonDefinitions.Clear();

            if (ContentVm is IDeactivate screen)
                await screen.DeactivateAsync(close, cancellationToken);

            // The content's IDialogContent hook runs on every deactivation, not only when the
            // dialog closes.
            if (ContentVm is IDialogContent dialogContent)
                dialogContent.OnDeactivate();
        }

        /// <summary>
        /// Buttons are added before sizing. Callers may add more buttons to DialogButtonDefinitions
        /// after construction.
        /// </summary>
        private void InitializeContent(string header, DialogSize dialogSize, DefaultButtons defaultButtons)
        {
            // DisplayName is the Caliburn.Micro screen title.
            DisplayName = header;

            AddDefaultButtons(defaultButtons);

            SetDialogSize(dialogSize);
        }

        private void AddDefaultButtons(DefaultButtons defaultButtons)
        {
            switch (defaultButtons)
            {
                // Single-button variants leave Result null. Only the paired variants give true or
                // false.
                case DefaultButtons.None:
                    break;

                case DefaultButtons.Ok:
                    DialogButtonDefinitions.Add(new DialogButtonDefinition(Ok));
                    break;

                case DefaultButtons.Cancel:
                    DialogButtonDefinitions.Add(new DialogButtonDefinition(Cancel));
                    break;

                case DefaultButtons.Close:
                    DialogButtonDefinitions.Add(new DialogButtonDefinition(Close));
                    break;

                case DefaultButtons.OkAndCancel:
                    // In the paired variants the first button gives true and the second gives
                    // false, and null is passed as the second constructor argument. For example,
                    // pressing Cancel makes Result false.
                    DialogButtonDefinitions.Add(new DialogButtonDefinition(Ok, null, true));
                    DialogButtonDefinitions.Add(new DialogButtonDefinition(Cancel, null, false));
                    break;

                case DefaultButtons.YesAndNo:
                    DialogButtonDefinitions.Add(new DialogButtonDefinition(Yes, null, true));
                    DialogButtonDefinitions.Add(new DialogButtonDefinition(No, null, false));
                    break;

                default:
                    // An undefined enum value, such as an integer cast to DefaultButtons, throws
                    // here. Because this runs from the constructor, no dialog is created.
                    throw new ArgumentOutOfRangeException(nameof(defaultButtons), defaultButtons, null);
            }
        }

        private DialogButtonDefinition GetDialogButtonDefinitionForText(string buttonText)
        {
            // Uses string.Equals, which compares ordinally and case-sensitively.
            return DialogButtonDefinitions.FirstOrDefault(dialogButtonsDefinition =>
                dialogButtonsDefinition.Text.Equals(buttonText));
        }

        /// <summary>
        /// -1 means no fixed size, and DialogView then keeps its own sizing. For example,
        /// SmallWidthVariableHeight fixes the width at 500 and leaves the height free.
        /// </summary>
        private void SetDialogSize(DialogSize dialogSize)
        {
            // Each case sets the height first and then the width, and each change raises its own
            // notification. Medium, for example, gives 600 wide by 400 high.
            switch (dialogSize)
            {
                case DialogSize.Small:
                    WindowHeight = 250;
                    WindowWidth = 500;
                    break;

                case DialogSize.SmallWidthVariableHeight:
                    WindowHeight = -1;
                    WindowWidth = 500;
                    break;

                case DialogSize.Medium:
                    WindowHeight = 400;
                    WindowWidth = 600;
                    break;

                case DialogSize.Large:
                    WindowHeight = 500;
                    WindowWidth = 800;
                    break;

                case DialogSize.XLarge:
                    WindowHeight = 500;
                    WindowWidth = 1000;
                    break;

                case DialogSize.XxLarge:
                    WindowHeight = 600;
                    WindowWidth = 1200;
                    break;

                case DialogSize.Variable:
                    WindowHeight = -1;
                    WindowWidth = -1;
                    break;

                default:
                    // Same as for buttons: an undefined DialogSize throws and the constructor
                    // fails.
                    throw new ArgumentOutOfRangeException(nameof(dialogSize), dialogSize, null);
            }
        }
    }
}
