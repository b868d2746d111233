namespace Lorsavo.SafetyCrcTool.Ui.Elements.Tabs
{
    /// <summary>
    /// What a tab stands for; TabView shows its title.
    /// </summary>
    public interface ITabItem
    {
        string Title { get; }
    }
}
