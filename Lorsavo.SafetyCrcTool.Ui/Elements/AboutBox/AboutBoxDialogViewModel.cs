/*
 * Copies the given items into a list once, at construction, so Items keeps the order the source
 * yielded and ignores its later changes.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;

namespace Lorsavo.SafetyCrcTool.Ui.Elements.AboutBox
{
    /// <summary>
    /// Shows every registered IAboutDialogItem, in registration order.
    /// </summary>
    public class AboutBoxDialogViewModel : Screen, IAboutBoxDialog
    {
        public AboutBoxDialogViewModel(IEnumerable<IAboutDialogItem> items)
        {
            Items = items.ToList();
        }

        public IReadOnlyList<IAboutDialogItem> Items { get; }
    }
}
