/*
 * Lazily builds and caches a frozen WPF ImageSource for an icon. The source is chosen in order: a
 * resource path given to the constructor, then the Geometry property, then UriSource. A path
 * naming an application Geometry resource is drawn with the given brush and pen. A path naming an
 * ImageSource resource is used as is, and any other path is loaded as a bitmap URI. After the
 * first successful build, every overload returns the cached image, ignoring new brushes, until
 * ResetImageSource clears it.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Lorsavo.SafetyCrcTool.Ui.Resources
{
    public class IconSource : IIconSource
    {
        private readonly string _resourcePath;
        private ImageSource _imageSource;

        public Brush FillBrush { get; set; } = Brushes.White;

        public Brush StrokeBrush { get; set; } = Brushes.Transparent;

        public IconSource()
        {
        }

        public IconSource(string pathOrResource)
        {
            _resourcePath = pathOrResource;
        }

        public IconSource(string pathOrResource, Brush fillBrush, Brush strokeBrush = null, float strokeThickness = 0f)
            : this(pathOrResource)
        {
            FillBrush = fillBrush;
            StrokeThickness = strokeThickness;
            // A null stroke brush keeps the Transparent default, while the fill brush is taken as
            // given, even when it is null.
            if (strokeBrush != null)
                StrokeBrush = strokeBrush;
        }

        public Geometry Geometry { get; set; }
        public float StrokeThickness { get; set; }
        public Uri UriSource { get; set; }

        public ImageSource GetImageSource(Brush brush, Pen pen)
        {
            if (_imageSource != null)
                return _imageSource;

            // The constructor path wins over Geometry and UriSource, which are consulted only when
            // no path was given.
            if (_resourcePath != null)
            {

                // Without a running Application, or when no resource has this key, resource is
                // null and the path is treated as a URI.
                var resource = Application.Current?.TryFindResource(_resourcePath);

                if (resource is Geometry geometry)
                {
                    InitializeFromGeometry(geometry, brush, pen);
                }
                else if (resource is ImageSource source)
                {
                    _imageSource = source;
                }
                else
                {
                    // A string that is not a valid URI makes the Uri constructor throw here.
                    InitializeFromUri(new Uri(_resourcePath, UriKind.RelativeOrAbsolute));
                }

                // Freezing makes the image immutable and usable from any thread. An ImageSource
                // taken from resources may already be frozen, hence the check.
                if (_imageSource != null && !_imageSource.IsFrozen)
                    _imageSource.Freeze();

                return _imageSource;
            }

            if (Geometry != null)
            {
                InitializeFromGeometry(Geometry, brush, pen);
                return _imageSource;
            }

            if (UriSource != null)
            {
                InitializeFromUri(UriSource);
                return _imageSource;
            }

            return null;
        }


        public ImageSource GetImageSource(Brush fillBrush, float strokeThickness, Brush strokeBrush)
        {
            // A new Pen is built on each call, but it matters only when nothing is cached yet.
            return GetImageSource(fillBrush, new Pen(strokeBrush, strokeThickness));
        }

        public ImageSource GetImageSource()
        {
            return GetImageSource(FillBrush, StrokeThickness, StrokeBrush);
        }

        public void ResetImageSource()
        {
            _imageSource = null;
        }

        private void InitializeFromGeometry(Geometry geo, Brush brush, Pen pen)
        {
            // The cache check makes this a no-op once an image exists.
            if (_imageSource != null || geo == null)
                return;

            var image = new DrawingImage();
            image.Drawing = new GeometryDrawing(brush, pen, geo);
            // The clone is what gets stored and frozen, so the cached image is independent of the
            // local DrawingImage.
            _imageSource = image.Clone();
            if (_imageSource != null && !_imageSource.IsFrozen)
                _imageSource.Freeze();
        }

        private void InitializeFromUri(Uri uri)
        {
            if (_imageSource != null || uri == null)
                return;
            var image = new BitmapImage();
            image.BeginInit();
            image.UriSource = uri;
            // BitmapImage takes UriSource only when it is set between BeginInit and EndInit.
            image.EndInit();
            _imageSource = image;
            if (!_imageSource.IsFrozen)
            {
                _imageSource.Freeze();
            }
        }
    }
}
