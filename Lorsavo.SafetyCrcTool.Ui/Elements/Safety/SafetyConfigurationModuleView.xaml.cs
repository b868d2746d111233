/*
 * Code-behind for the safety configuration module view; it only loads the XAML.
 */
using System.Windows.Controls;

namespace Lorsavo.SafetyCrcTool.Ui.Elements.Safety
{
    public partial class SafetyConfigurationModuleView : UserControl
    {
        public SafetyConfigurationModuleView()
        {
            InitializeComponent();
        }
    }
}
