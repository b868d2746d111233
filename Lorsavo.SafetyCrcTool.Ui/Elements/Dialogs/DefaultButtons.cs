/*
 * Picks the standard button set passed when creating a dialog.
 */
namespace Lorsavo.SafetyCrcTool.Ui.Elements.Dialogs
{
    public enum DefaultButtons
    {
        None,
        Ok,
        Cancel,
        Close,
        OkAndCancel,
        YesAndNo
    }
}
