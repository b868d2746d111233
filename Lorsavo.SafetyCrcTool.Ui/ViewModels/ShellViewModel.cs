/*
 * Root view model. It loads the device description from a JSON file embedded in the assembly and
 * creates one configuration-module view model per safety module, all sharing the injected CRC
 * calculator. It offers these as choices in a radio box. SelectedConfigurationModule follows the
 * radio box selection, and the view is told to re-read it whenever the selection changes.
 * ShowAboutBox opens the about content in a modal dialog.
 */
using System.Threading.Tasks;
using Caliburn.Micro;
using System.Linq;
using Lorsavo.SafetyCrcTool.Common.CrcCalculation;
using Lorsavo.SafetyCrcTool.Common.SafetyDevice;
using Lorsavo.SafetyCrcTool.Ui.Elements.AboutBox;
using Lorsavo.SafetyCrcTool.Ui.Elements.Controls;
using Lorsavo.SafetyCrcTool.Ui.Elements.Dialogs;
using Lorsavo.SafetyCrcTool.Ui.Elements.Safety;
using Newtonsoft.Json;
using System.Reflection;
using System.ComponentModel;
using System.IO;

namespace Lorsavo.SafetyCrcTool.Ui.ViewModels
{
    public class ShellViewModel : Screen, IShellViewModel
    {
        private readonly IAboutBoxDialog _aboutBoxDialog;
        private readonly ICrcCalculator _crcCalculator;
        private readonly IWindowManager _windowManager;

        private SafetyDevice _safetyDevice;

        /// <summary>
        /// The radio box must exist first, and InitConfig must run before InitTabSelectionRadioBox,
        /// which reads _safetyDevice.
        /// </summary>
        public ShellViewModel(IWindowManager windowManager, IAboutBoxDialog aboutBoxDialog, ICrcCalculator crcCalculator)
        {
            _windowManager = windowManager;
            _aboutBoxDialog = aboutBoxDialog;
            _crcCalculator = crcCalculator;

            TabSelectionRadioBox = new RadioBoxViewModel();

            InitConfig();
            InitTabSelectionRadioBox();
        }

        public RadioBoxViewModel TabSelectionRadioBox { get; }
        /// <summary>
        /// Reads the ItemId of the selected radio item. The result is null if that item holds
        /// something else, and the getter relies on SelectedItem being set, which the constructor
        /// ensures.
        /// </summary>
        public SafetyConfigurationModuleViewModel SelectedConfigurationModule => TabSelectionRadioBox.SelectedItem.ItemId as SafetyConfigurationModuleViewModel;

        public async Task ShowAboutBox()
        {
            // The injected about box is cast to IScreen to serve as dialog content. The task
            // completes when the dialog closes.
            await _windowManager.ShowDialogAsync(
                new DialogViewModel(
                    "About Lorsavo Safety CRC Tool",
                    (IScreen)_aboutBoxDialog,
                    DialogSize.Medium,
                    DefaultButtons.Close));
        }

        private void InitConfig()
        {
            var assembly = Assembly.GetExecutingAssembly();
            // If no embedded resource has this name, GetManifestResourceStream returns null and
            // the StreamReader constructor then throws ArgumentNullException.
            var resource = "Lorsavo.SafetyCrcTool.Ui.Resources.EN580RS_config.json";

            using (var stream = assembly.GetManifestResourceStream(resource))
            using (var reader = new StreamReader(stream))
            {
                _safetyDevice = JsonConvert.DeserializeObject<SafetyDevice>(reader.ReadToEnd());
            }
        }

        private void InitTabSelectionRadioBox()
        {
            foreach (var safetyModule in _safetyDevice.SafetyModules)
            {
                TabSelectionRadioBox.Items.Add(CreateTab(safetyModule));
            }

            // First throws if the device has no safety modules. The handler is attached only after
            // this initial selection, so the explicit notification that follows announces it
            // instead.
            TabSelectionRadioBox.SelectedItem = TabSelectionRadioBox.Items.First();
            TabSelectionRadioBox.PropertyChanged += TabSelectionRadioBox_PropertyChanged;
            NotifyOfPropertyChange(nameof(SelectedConfigurationModule));
        }

        private RadioBoxItem CreateTab(SafetyModule safetyModule)
        {
            var safetyConfigurationModuleViewModel = new SafetyConfigurationModuleViewModel(safetyModule, _crcCalculator);
            return new RadioBoxItem(safetyModule.Title, safetyConfigurationModuleViewModel);
        }

        private void TabSelectionRadioBox_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other radio box property changes are ignored, since only a new selection changes the
            // exposed module.
            if (e.PropertyName != nameof(RadioBoxViewModel.SelectedItem)) return;

            NotifyOfPropertyChange(nameof(SelectedConfigurationModule));
        }
    }
}
