using Caliburn.Micro;

namespace Lorsavo.SafetyCrcTool.Ui.Elements.Controls
{
    /// <summary>
    /// A set of items of which one is selected.
    /// </summary>
    public class RadioBoxViewModel : PropertyChangedBase
    {
        private RadioBoxItem _selectedItem;

        public BindableCollection<RadioBoxItem> Items { get; } = new BindableCollection<RadioBoxItem>();

        public RadioBoxItem SelectedItem
        {
            get => _selectedItem;
            set => Set(ref _selectedItem, value);
        }
    }
}
