namespace Lorsavo.SafetyCrcTool.Ui.Elements.AboutBox
{
    /// <summary>
    /// The about box's content, shown by the shell in a dialog.
    /// </summary>
    public interface IAboutBoxDialog
    {
    }
}
