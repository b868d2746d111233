/*
 * WPF application class; its constructor only runs InitializeComponent to load what App.xaml
 * declares.
 */
using System.Windows;

namespace Lorsavo.SafetyCrcTool.Ui {
    /// <summary>
    /// App
    /// </summary>
    public partial class App : Application {

        public App() {
            InitializeComponent();
        }
    }
}
