/*
 * Picks a dialog's size class, passed when creating a dialog.
 */
namespace Lorsavo.SafetyCrcTool.Ui.Elements.Dialogs
{
    public enum DialogSize
    {
        Small,
        SmallWidthVariableHeight,
        Medium,
        Large,
        XLarge,
        XxLarge,
        Variable
    }
}
