/*
 * Code-behind for the tab view; it only loads the XAML.
 */
using System.Windows.Controls;

namespace Lorsavo.SafetyCrcTool.Ui.Elements.Tabs
{
    public partial class TabView : UserControl
    {
        public TabView()
        {
            InitializeComponent();
        }
    }
}
