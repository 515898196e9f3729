using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace JalvaDor
{
    /// <summary>
    /// Helpers of the chart's dialogs.
    /// </summary>
    public static partial class Utils
    {
        /// <summary>
        /// Matches text typed of digits only (a whole number).
        /// </summary>
        public const string MatchNumberChars = "^[0-9]+$";

        /// <summary>
        /// Matches text typed of digits, signs and decimal separators (a signed decimal number).
        /// </summary>
        public const string MatchDecimalSignedNumberChars = "^[-+0-9.,]+$";

        public static MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            return MessageBox.Show(message, caption, button, image);
        }

        /// <summary>
        /// Puts the resource text (<see cref="CultureResource.ResourceManager"/>) in place of each
        /// caption of the element and its children that is a resource key; other captions stay.
        /// </summary>
        public static void SetChildControlsCultureResource(DependencyObject element)
        {
            var content = element as ContentControl;
            if (content != null && content.Content is string)
            {
                content.Content = GetCaption((string)content.Content);
            }

            var headered = element as HeaderedContentControl;
            if (headered != null && headered.Header is string)
            {
                headered.Header = GetCaption((string)headered.Header);
            }

            var text = element as TextBlock;
            if (text != null)
            {
                text.Text = GetCaption(text.Text);
            }

            foreach (var child in LogicalTreeHelper.GetChildren(element).OfType<DependencyObject>())
            {
                SetChildControlsCultureResource(child);
            }
        }

        /// <summary>
        /// Whether the element takes the keys: shown and holding the keyboard focus.
        /// </summary>
        public static bool IsFocusable(this UIElement element)
        {
            return element.IsVisible && element.IsKeyboardFocusWithin;
        }

        /// <summary>
        /// The first element of type <typeparamref name="T"/> under <paramref name="element"/> in
        /// the visual tree, looking at each level before going deeper; null when there is none.
        /// </summary>
        public static T FindVisualChild<T>(DependencyObject element) where T : DependencyObject
        {
            var count = VisualTreeHelper.GetChildrenCount(element);
            for (var i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(element, i) as T;
                if (child != null)
                {
                    return child;
                }
            }

            for (var i = 0; i < count; i++)
            {
                var child = FindVisualChild<T>(VisualTreeHelper.GetChild(element, i));
                if (child != null)
                {
                    return child;
                }
            }

            return null;
        }

        private static string GetCaption(string key)
        {
            return (string.IsNullOrEmpty(key) ? null : CultureResource.ResourceManager.GetString(key)) ?? key;
        }
    }
}
