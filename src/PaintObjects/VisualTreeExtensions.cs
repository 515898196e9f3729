using System.Windows;
using System.Windows.Media;

namespace JalvaDor.PaintObjects
{
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// The nearest element of type <typeparamref name="T"/> above <paramref name="element"/> in
        /// the visual tree; null when there is none.
        /// </summary>
        public static T GetAncestor<T>(this DependencyObject element) where T : DependencyObject
        {
            var parent = element == null ? null : VisualTreeHelper.GetParent(element);
            while (parent != null && !(parent is T))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }

            return parent as T;
        }
    }
}
