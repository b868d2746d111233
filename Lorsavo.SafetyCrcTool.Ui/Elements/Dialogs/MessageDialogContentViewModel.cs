/*
 * A Caliburn.Micro screen that holds one message text, set once at construction.
 */
using Caliburn.Micro;

namespace Lorsavo.SafetyCrcTool.Ui.Elements.Dialogs
{
    public class MessageDialogContentViewModel : Screen
    {
        public MessageDialogContentViewModel(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }
}
