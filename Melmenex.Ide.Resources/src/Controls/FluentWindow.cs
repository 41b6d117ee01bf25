using System.Windows;

namespace Melmenex.Ide.Resources.Controls
{
    /// <summary>
    /// Window drawn with the brushes of the current application theme.
    /// </summary>
    public class FluentWindow : Window
    {
        static FluentWindow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FluentWindow),
                new FrameworkPropertyMetadata(typeof(FluentWindow)));
        }
    }
}
