/*
 * Builds the about box the way the bootstrapper's registrations would, through Caliburn.Micro's
 * SimpleContainer. It then drives the tab bar by tag lookups and direct checking while recording
 * every SelectedTabChanged and property notification. The recorded lists are compared whole, so a
 * missing or extra event fails a test.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Lorsavo.SafetyCrcTool.Ui.Elements.AboutBox;
using Lorsavo.SafetyCrcTool.Ui.Elements.AboutBox.Licenses;
using Lorsavo.SafetyCrcTool.Ui.Elements.Dialogs;
using Lorsavo.SafetyCrcTool.Ui.Elements.Tabs;
using Lorsavo.SafetyCrcTool.Ui.ViewModels;
using Xunit;

namespace Lorsavo.SafetyCrcTool.Tests
{
    public class AboutBoxAndTabBarTests
    {
        /// <summary>
        /// TabItem has no Equals override, so a fresh instance such as new TabItem("unknown")
        /// matches none of the bar's tags.
        /// </summary>
        private class TabItem : ITabItem
        {
            public TabItem(string title)
            {
                Title = title;
            }

            public string Title { get; }
        }

        [Fact]
        public void AboutBoxShowsSoftwareInfoThenLicensesInRegistrationOrder()
        {
            // The about box registrations of Bootstrapper.ConfigureContainer, for a launch that is
            // not ClickOnce-deployed.
            var container = new SimpleContainer();
            // SimpleContainer resolves constructor arguments only when an instance is requested,
            // so ISoftwareInfo and ILicenseInfoSource can be registered after the view models that
            // take them.
            container.Singleton<IAboutBoxDialog, AboutBoxDialogViewModel>();
            container.Singleton<IAboutDialogItem, SoftwareInfoViewModel>();
            container.Singleton<ISoftwareInfo, SoftwareInfo>();
            container.Singleton<IAboutDialogItem, ThirdPartyLicensesViewModel>();
            container.Singleton<ILicenseInfoSource, LicenseInfoSource>();

            // The IEnumerable constructor parameter receives every IAboutDialogItem registration
            // in registration order, which is why software info comes before the licences.
            var aboutBox = (AboutBoxDialogViewModel)container.GetInstance<IAboutBoxDialog>();

            Assert.Equal(2, aboutBox.Items.Count);
            var softwareInfo = Assert.IsType<SoftwareInfoViewModel>(aboutBox.Items[0]);
            // The expected version comes from ShellViewModel's assembly, so this holds only while
            // SoftwareInfo lives in that same assembly.
            Assert.Equal(typeof(ShellViewModel).Assembly.GetName().Version.ToString(), softwareInfo.SoftwareInfo.ProductVersion);
            var licenses = Assert.IsType<ThirdPartyLicensesViewModel>(aboutBox.Items[1]);
            Assert.Equal(new[] { "Caliburn.Micro", "MahApps.Metro", "Newtonsoft.Json", "Nito.HashAlgorithms" },
                licenses.Licenses.Select(x => x.Key));
            Assert.All(licenses.Licenses, x => Assert.False(string.IsNullOrEmpty(x.Value)));

            // The dialog that ShowAboutBox opens (its buttons hold WPF types, so none here) announces
            // IsResizeable when only its height turns resizeable.
            var dialog = new DialogViewModel("About", (IScreen)aboutBox, DialogSize.Medium, DefaultButtons.None);
            var changed = new List<string>();
            dialog.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            dialog.IsHeightResizeable = true;
            Assert.Contains(nameof(DialogViewModel.IsResizeable), changed);
        }

        [Fact]
        public void TabBarKeepsExactlyOneTabChecked()
        {
            var items = new[] { new TabItem("A"), new TabItem("B"), new TabItem("C") };
            var tabs = items.Select(x => new TabViewModel(x)).ToList();
            var tabBar = new TabBarViewModel();
            tabBar.AddTabRange(tabs);
            var changes = new List<SelectedTabChangedEventArgs>();
            tabBar.SelectedTabChanged += (s, e) => changes.Add(e);

            // With nothing selected yet, an unknown tag must still leave the first tab selected,
            // raising the first change, from null to A.
            tabBar.SelectTabFromTag(new TabItem("unknown"), true);
            Assert.Same(tabs[0], tabBar.SelectedTab);

            tabBar.SelectTabFromTag(items[1], true);
            Assert.Equal(new[] { false, true, false }, tabs.Select(x => x.IsChecked));

            tabs[2].IsChecked = true;
            Assert.Same(tabs[2], tabBar.SelectedTab);
            Assert.Equal(new[] { false, false, true }, tabs.Select(x => x.IsChecked));

            // With C selected, an unknown tag changes nothing and raises no event: the lists below
            // hold only three entries.
            tabBar.SelectTabFromTag(new TabItem("unknown"), true);
            Assert.Same(tabs[2], tabBar.SelectedTab);

            // Each event pairs the tab left with the tab entered: null to A, A to B, B to C.
            Assert.Equal(new ITabItem[] { null, items[0], items[1] }, changes.Select(x => x.PreviousTabItem));
            Assert.Equal(new ITabItem[] { items[0], items[1], items[2] }, changes.Select(x => x.SelectedTabItem));

            // Clear drops the selection, so the fallback checks a new tab; the headline follows the tab count.
            var headline = new List<bool>();
            tabBar.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(TabBarViewModel.IsDisplayedAsHeadline))
                    headline.Add(tabBar.IsDisplayedAsHeadline);
            };
            // Clear raises one more change, whose previous item is C, and leaves no selection.
            tabBar.Clear();
            Assert.Null(tabBar.SelectedTab);
            Assert.Same(items[2], changes.Last().PreviousTabItem);
            var newTabs = items.Take(2).Select(x => new TabViewModel(x)).ToList();
            tabBar.AddTabRange(newTabs);
            // With the selection gone, the unknown tag selects the first new tab again, so the
            // fallback depends on an empty selection.
            tabBar.SelectTabFromTag(new TabItem("unknown"), true);
            Assert.Same(newTabs[0], tabBar.SelectedTab);
            Assert.Equal(new[] { true, false }, newTabs.Select(x => x.IsChecked));
            Assert.Equal(new[] { true, false }, headline);
        }
    }
}
