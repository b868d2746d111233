/*
 * Immutable event data for a tab selection change, carrying the newly selected tab, the previously
 * selected one and, optionally, a parent tab. The two-argument constructor leaves ParentTabItem
 * null, so handlers must allow for that.
 */
using System;

namespace Lorsavo.SafetyCrcTool.Ui.Elements.Tabs
{
    public class SelectedTabChangedEventArgs : EventArgs
    {

        public SelectedTabChangedEventArgs(ITabItem selectedTabItem, ITabItem parentTabItem, ITabItem previousTabItem)
        {
            SelectedTabItem = selectedTabItem;
            ParentTabItem = parentTabItem;
            PreviousTabItem = previousTabItem;
        }

        public SelectedTabChangedEventArgs(ITabItem selectedTabItem, ITabItem previousTabItem)
        {
            SelectedTabItem = selectedTabItem;
            PreviousTabItem = previousTabItem;
        }

        public ITabItem SelectedTabItem { get; }
        public ITabItem ParentTabItem { get; }
        public ITabItem PreviousTabItem { get; }
    }
}
