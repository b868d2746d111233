using System.Deployment.Application;

namespace Lorsavo.SafetyCrcTool.Ui.Elements.AboutBox
{
    /// <summary>
    /// The current version of the ClickOnce deployment.
    /// </summary>
    public class DeployedSoftwareInfo : ISoftwareInfo
    {
        public string ProductVersion => ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString();
    }
}
