namespace Lorsavo.SafetyCrcTool.Ui.Elements.Dialogs
{
    /// <summary>
    /// Dialog content that is told when its dialog deactivates.
    /// </summary>
    public interface IDialogContent
    {
        void OnDeactivate();
    }
}
