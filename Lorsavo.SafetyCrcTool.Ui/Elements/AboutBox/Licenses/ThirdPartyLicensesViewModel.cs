/*
 * Reads the source's pairs once, at construction, and passes them on unchanged and in order as an
 * about box section.
 */
using System.Collections.Generic;

namespace Lorsavo.SafetyCrcTool.Ui.Elements.AboutBox.Licenses
{
    public class ThirdPartyLicensesViewModel : IAboutDialogItem
    {
        public ThirdPartyLicensesViewModel(ILicenseInfoSource licenseInfoSource)
        {
            Licenses = licenseInfoSource.Licenses;
        }

        public IReadOnlyList<KeyValuePair<string, string>> Licenses { get; }
    }
}
