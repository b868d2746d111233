/*
 * Gives the program's version as text, from ClickOnce or the assembly.
 */
namespace Lorsavo.SafetyCrcTool.Ui.Elements.AboutBox
{
    public interface ISoftwareInfo
    {
        string ProductVersion { get; }
    }
}
