namespace Lorsavo.SafetyCrcTool.Ui.ViewModels
{
    /// <summary>
    /// The main window's view model, which the bootstrapper shows at startup.
    /// </summary>
    public interface IShellViewModel
    {
    }
}
