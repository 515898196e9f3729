using System.Collections.Generic;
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

        /// <summary>
        /// The elements under <paramref name="element"/> in the visual tree, each before its own
        /// children.
        /// </summary>
        public static IEnumerable<DependencyObject> GetVisualChildren(this DependencyObject element)
        {
            var count = VisualTreeHelper.GetChildrenCount(element);
            for (var i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                yield return child;
                foreach (var descendant in child.GetVisualChildren())
                {
                    yield return descendant;
                }
            }
        }
    }
}
