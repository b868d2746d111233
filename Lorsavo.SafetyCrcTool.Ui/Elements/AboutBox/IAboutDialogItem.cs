namespace Lorsavo.SafetyCrcTool.Ui.Elements.AboutBox
{
    /// <summary>
    /// One section of the about box.
    /// </summary>
    public interface IAboutDialogItem
    {
    }
}
