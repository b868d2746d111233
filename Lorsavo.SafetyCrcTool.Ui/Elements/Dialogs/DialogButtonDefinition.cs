/*
 * Describes one dialog button: its caption, an optional icon, an optional dialog result and an
 * optional action. Text and IsEnabled raise change notifications so a bound button updates, while
 * Icon and Result stay fixed after construction.
 */
using System;
using System.Windows.Media;
using Caliburn.Micro;

namespace Lorsavo.SafetyCrcTool.Ui.Elements.Dialogs
{
    public class DialogButtonDefinition : PropertyChangedBase
    {
        private readonly Action _action;
        private bool _isEnabled = true;
        private string _text;

        public DialogButtonDefinition(string text, Geometry icon = null, bool? result = null, Action action = null)
        {
            Text = text;
            Icon = icon;
            Result = result;
            _action = action;
        }

        public bool? Result { get; }

        public bool IsEnabled
        {
            get => _isEnabled;
            set => Set(ref _isEnabled, value);
        }

        public string Text
        {
            get => _text;
            set => Set(ref _text, value);
        }

        public Geometry Icon { get; }

        /// <summary>
        /// Does nothing when no action was supplied. Result is not used here.
        /// </summary>
        public void InvokeAction()
        {
            _action?.Invoke();
        }
    }
}
