/*
 * Keeps a bindable list of tabs and a single selected tab in step with each tab's IsChecked flag.
 * Setting SelectedTab checks that tab, unchecks the rest and raises SelectedTabChanged with the
 * new and previous items. A tab that becomes checked from the view sets SelectedTab through a
 * PropertyChanged subscription, which CollectionChanged attaches and detaches.
 * IsDisplayedAsHeadline is re-announced on every collection change.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;

namespace Lorsavo.SafetyCrcTool.Ui.Elements.Tabs
{
    public class TabBarViewModel : PropertyChangedBase, IDisposable
    {
        private TabViewModel _selectedTab;
        public BindableCollection<TabViewModel> Tabs { get; } = new BindableCollection<TabViewModel>();

        public TabBarViewModel()
        {
            Tabs.CollectionChanged += Tabs_CollectionChanged;
        }

        public event EventHandler<SelectedTabChangedEventArgs> SelectedTabChanged;
        /// <summary>
        /// True for zero or one tab.
        /// </summary>
        public bool IsDisplayedAsHeadline => Tabs.Count < 2;

        public TabViewModel SelectedTab
        {
            get => _selectedTab;
            set
            {
                // Reference comparison, so reselecting the current tab raises nothing.
                if (_selectedTab == value)
                    return;

                var oldTab = _selectedTab;
                _selectedTab = value;

                // Checking the new tab triggers TabVm_OnPropertyChanged, which assigns SelectedTab
                // again. Because _selectedTab is already updated, that call returns at the
                // equality check instead of recursing.
                foreach (var tab in Tabs)
                    tab.IsChecked = _selectedTab == tab;

                NotifyOfPropertyChange(nameof(SelectedTab));
                // The middle argument is always null. The first is the new tab's item and the last
                // is the old tab's item, and either is null when there is no such tab.
                SelectedTabChanged?.Invoke(this, new SelectedTabChangedEventArgs(SelectedTab?.TabItem, null, oldTab?.TabItem));
            }
        }

        /// <summary>
        /// Only removes the IsChecked listeners; the tabs, the selection and the CollectionChanged
        /// handler stay.
        /// </summary>
        public void Dispose()
        {
            foreach (var tabVm in Tabs)
                tabVm.PropertyChanged -= TabVm_OnPropertyChanged;
        }

        public void AddTab(TabViewModel tabVm)
        {
            Tabs.Add(tabVm);
        }

        public void AddTabRange(List<TabViewModel> tabVms)
        {
            Tabs.AddRange(tabVms);
        }

        /// <summary>
        /// Matches TabItem by reference and stops at the first hit. The fallback applies only when
        /// nothing is selected afterwards: with no match and an earlier selection, the old tab
        /// stays selected, and with an empty list the selection stays null.
        /// </summary>
        public void SelectTabFromTag(object tag, bool fallbackToDefault)
        {
            foreach (var tabVm in Tabs)
            {
                if (tabVm.TabItem != tag)
                    continue;

                SelectedTab = tabVm;
                break;
            }

            if (fallbackToDefault && SelectedTab == null)
                SelectedTab = Tabs.FirstOrDefault();
        }

        /// <summary>
        /// Detaches the tabs' listeners first, since the Reset event of Clear lists no removed tabs,
        /// and leaves no tab selected.
        /// </summary>
        public void Clear()
        {
            Dispose();
            SelectedTab = null;
            Tabs.Clear();
        }

        private void TabVm_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a tab turning checked changes the selection; unchecking the selected tab leaves
            // SelectedTab as it is.
            if (e.PropertyName == nameof(TabViewModel.IsChecked))
                if (sender is TabViewModel tabVm)
                    if (tabVm.IsChecked)
                        SelectedTab = tabVm;
        }

        private void Tabs_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            NotifyOfPropertyChange(nameof(IsDisplayedAsHeadline));

            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                if (e.OldItems == null)
                    return;

                foreach (var oldItem in e.OldItems)
                    if (oldItem is TabViewModel tabVm)
                        tabVm.PropertyChanged -= TabVm_OnPropertyChanged;
            }
            else if (e.Action == NotifyCollectionChangedAction.Add)
            {
                if (e.NewItems == null)
                    return;

                foreach (var newItem in e.NewItems)
                    if (newItem is TabViewModel tabVm)
                        tabVm.PropertyChanged += TabVm_OnPropertyChanged;
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // Reset events carry no item lists, so the current tabs are re-subscribed.
                // Removing first keeps a single subscription per tab. Clear detaches the removed
                // tabs itself.
                foreach (var tabVm in Tabs)
                {
                    tabVm.PropertyChanged -= TabVm_OnPropertyChanged;
                    tabVm.PropertyChanged += TabVm_OnPropertyChanged;
                }
            }
        }
    }
}
