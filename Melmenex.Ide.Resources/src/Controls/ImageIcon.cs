using System.Windows;
using System.Windows.Media;

namespace Melmenex.Ide.Resources.Controls
{
    /// <summary>
    /// Draws an image over its whole size (set Width and Height).
    /// </summary>
    public class ImageIcon : IconElement
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
            nameof(Source), typeof(ImageSource), typeof(ImageIcon),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        private object _sourceKey;

        public ImageSource Source
        {
            get => (ImageSource)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        /// <summary>
        /// Resource key of the image: Source then follows that resource, so the icon changes with
        /// the theme's resources.
        /// </summary>
        public object SourceKey
        {
            get => _sourceKey;
            set
            {
                _sourceKey = value;
                if (value != null)
                {
                    SetResourceReference(SourceProperty, value);
                }
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (Source != null)
            {
                drawingContext.DrawImage(Source, new Rect(RenderSize));
            }
        }
    }
}
