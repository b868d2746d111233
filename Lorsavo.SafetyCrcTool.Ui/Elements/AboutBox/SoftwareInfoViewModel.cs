/*
 * Exposes the given ISoftwareInfo as an about box section, whichever version source was
 * registered.
 */
namespace Lorsavo.SafetyCrcTool.Ui.Elements.AboutBox
{
    public class SoftwareInfoViewModel : IAboutDialogItem
    {
        public SoftwareInfoViewModel(ISoftwareInfo softwareInfo)
        {
            SoftwareInfo = softwareInfo;
        }

        public ISoftwareInfo SoftwareInfo { get; }
    }
}
