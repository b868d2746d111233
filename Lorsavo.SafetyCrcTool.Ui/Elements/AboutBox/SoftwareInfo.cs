namespace Lorsavo.SafetyCrcTool.Ui.Elements.AboutBox
{
    /// <summary>
    /// The version of the program's assembly.
    /// </summary>
    public class SoftwareInfo : ISoftwareInfo
    {
        public string ProductVersion => typeof(SoftwareInfo).Assembly.GetName().Version.ToString();
    }
}
