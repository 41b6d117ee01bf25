using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Melmenex.Ide.Resources.Controls
{
    public static class VisualTreeHelperEx
    {
        /// <summary>
        /// The nearest parent of <paramref name="element"/> of type <typeparamref name="T"/>,
        /// going up the visual tree and, where that ends, the logical tree; null if none.
        /// </summary>
        public static T FindAncestorByType<T>(DependencyObject element) where T : DependencyObject
        {
            DependencyObject current = element == null ? null : GetParent(element);

            while (current != null && !(current is T))
            {
                current = GetParent(current);
            }

            return current as T;
        }

        private static DependencyObject GetParent(DependencyObject element)
        {
            DependencyObject parent = element is Visual || element is Visual3D ? VisualTreeHelper.GetParent(element) : null;
            return parent ?? LogicalTreeHelper.GetParent(element);
        }
    }
}
