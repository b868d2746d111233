/*
 * Wraps one tab item with a checked flag that notifies only when its value actually changes.
 * TabBarViewModel watches that flag to keep the selection in step and matches TabItem by
 * reference.
 */
using Caliburn.Micro;

namespace Lorsavo.SafetyCrcTool.Ui.Elements.Tabs
{
    public class TabViewModel : PropertyChangedBase
    {
        private bool _isChecked;

        public TabViewModel(ITabItem tabItem)
        {
            TabItem = tabItem;
        }

        public ITabItem TabItem { get; set; }

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                if (_isChecked == value)
                    return;

                _isChecked = value;
                NotifyOfPropertyChange(nameof(IsChecked));
            }
        }
    }
}
