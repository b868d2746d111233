/*
 * Code-behind for the tab bar view. On its first Loaded event it unhooks itself and keeps the
 * DataContext as a TabBarViewModel, or null if the context is another type; a DataContext set
 * later is not picked up.
 */
using System.Windows;
using System.Windows.Controls;

namespace Lorsavo.SafetyCrcTool.Ui.Elements.Tabs
{
    /// <summary>
    /// Interaction logic for TabBarView.xaml
    /// </summary>
    public partial class TabBarView : UserControl
    {

        private TabBarViewModel _vm;

        public TabBarView()
        {
            Loaded += OnLoaded;
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Loaded -= OnLoaded;
            _vm = this.DataContext as TabBarViewModel;
        }
    }
}
