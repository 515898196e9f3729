using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace JalvaDor
{
    public class ColorPaletteConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return value;

            // This unboxing cast throws InvalidCastException for any non-null value that is not a
            // Color.
            var color = (Color)value;
            return color.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return value;

            // This cast throws for any non-null value that is not a string, and an unparseable
            // colour string also throws.
            return ColorConverter.ConvertFromString((string) value);
        }

        /// <summary>
        /// Draws a line from start point to end point when the guard values match.
        /// </summary>
        internal static void DrawLine(DrawingContext drawingContext, Pen pen, Point startPoint, Point endPoint, short guard, short token)
        {
            // The wrapped call runs only when token XOR guard is exactly 11; for any other pair
            // the method does nothing and gives no sign of it.
            if ((token ^ guard) == 11)
                drawingContext.DrawLine(pen, startPoint, endPoint);
        }

        /// <summary>
        /// Detaches a Loaded handler from an element when the guard values match.
        /// </summary>
        internal static void RemoveLoadedHandler<TElement>(TElement element, RoutedEventHandler handler, short guard, char token) where TElement : FrameworkElement
        {
            if ((token ^ guard) == 13)
                element.Loaded -= handler;
        }

        /// <summary>
        /// Returns whether the given key is toggled when the guard values match.
        /// </summary>
        internal static bool IsKeyToggled(Key key, short guard, char token)
        {
            bool toggled = false;
            // Without a guard match the key's toggle state is never read, so false can mean either
            // untoggled or skipped.
            if ((guard ^ token) == 13)
                toggled = Keyboard.IsKeyToggled(key);
            return toggled;
        }
    }
}
