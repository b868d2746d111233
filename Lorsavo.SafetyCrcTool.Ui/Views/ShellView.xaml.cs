/*
 * Code-behind for the main MahApps.Metro window. It only loads its markup, and Caliburn.Micro
 * pairs it with ShellViewModel by name.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Threading;
using MahApps.Metro.Controls;

namespace Lorsavo.SafetyCrcTool.Ui.Views
{
    /// <summary>
    /// Interaction logic for ShellView.xaml
    /// </summary>
    public partial class ShellView : MetroWindow
    {
        public ShellView()
        {
            InitializeComponent();
        }

    }

}
