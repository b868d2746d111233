/*
 * Gives WPF image sources for an icon, drawn with a brush and pen, a fill and stroke, or no
 * arguments.
 */
using System.Windows.Media;

namespace Lorsavo.SafetyCrcTool.Ui.Resources
{
    public interface IIconSource
    {
        ImageSource GetImageSource(Brush brush, Pen pen);

        ImageSource GetImageSource(Brush fillBrush, float strokeThickness, Brush strokeBrush);

        ImageSource GetImageSource();

        void ResetImageSource();
    }
}
