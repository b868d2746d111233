/*
 * Sizes the dialog window from its DialogViewModel the first time the DataContext changes. The
 * handler detaches itself at once, so later DataContext changes never resize the window, even when
 * the first value was not a DialogViewModel.
 */
using System.Windows;
using MahApps.Metro.Controls;

namespace Lorsavo.SafetyCrcTool.Ui.Elements.Dialogs
{
    public partial class DialogView : MetroWindow
    {
        public DialogView()
        {
            InitializeComponent();

            DataContextChanged += SetInitialWindowDimensions;
        }

        private void SetInitialWindowDimensions(object sender, DependencyPropertyChangedEventArgs e)
        {
            DataContextChanged -= SetInitialWindowDimensions;

            if (!(e.NewValue is DialogViewModel dialogViewModel))
                return;

            // A zero or negative value keeps the size set in XAML.
            if (dialogViewModel.WindowWidth > 0)
                Width = dialogViewModel.WindowWidth;

            if (dialogViewModel.WindowHeight > 0)
                Height = dialogViewModel.WindowHeight;
        }
    }
}
