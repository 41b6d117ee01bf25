using System.Windows;

namespace Melmenex.Ide.Utilities.Extensions
{
    public static class DependencyObjectExtensions
    {
        /// <summary>
        /// The window that holds the element (the element itself if it is a window), or null.
        /// </summary>
        public static Window FindWindow(this DependencyObject element)
        {
            return element as Window ?? Window.GetWindow(element);
        }
    }
}
