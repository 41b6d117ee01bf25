using System.Windows;

namespace Melmenex.Ide.Resources.Controls
{
    /// <summary>
    /// Base of the icons shown by navigation entries.
    /// </summary>
    public abstract class IconElement : FrameworkElement
    {
    }
}
