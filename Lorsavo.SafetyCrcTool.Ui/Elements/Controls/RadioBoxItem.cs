namespace Lorsavo.SafetyCrcTool.Ui.Elements.Controls
{
    /// <summary>
    /// One choice of a radio box: the title shown and the object it stands for.
    /// </summary>
    public class RadioBoxItem
    {
        public RadioBoxItem(string title, object itemId)
        {
            Title = title;
            ItemId = itemId;
        }

        public string Title { get; }

        public object ItemId { get; }
    }
}
