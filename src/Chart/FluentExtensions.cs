using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace JalvaDor.Chart
{
    /// <summary>
    /// Fluent helpers for the symbol watermark's text and box.
    /// </summary>
    public static class FluentExtensions
    {
        public static string Fmt(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        public static TextBlock ChangeFontSize(this TextBlock textBlock, double size)
        {
            textBlock.FontSize = size;
            return textBlock;
        }

        public static TextBlock ChangeFontFamilyTo(this TextBlock textBlock, string family)
        {
            textBlock.FontFamily = new FontFamily(family);
            return textBlock;
        }

        /// <summary>
        /// Gives the text a copy of <paramref name="brush"/>, which it may then change on its own.
        /// </summary>
        public static TextBlock ChangeForegroundColorTo(this TextBlock textBlock, Brush brush)
        {
            textBlock.Foreground = brush == null ? null : brush.CloneCurrentValue();
            return textBlock;
        }

        public static Brush ChangeOpacityTo(this Brush brush, double opacity)
        {
            if (brush != null && !brush.IsFrozen)
            {
                brush.Opacity = opacity;
            }

            return brush;
        }

        public static Viewbox ChangeStretchDirection(this Viewbox viewbox, StretchDirection direction)
        {
            viewbox.StretchDirection = direction;
            return viewbox;
        }

        public static Viewbox SetContent(this Viewbox viewbox, UIElement child)
        {
            viewbox.Child = child;
            return viewbox;
        }

        /// <summary>
        /// The element's set width, or the width it is laid out at while it has none.
        /// </summary>
        public static double GetWidth(this FrameworkElement element)
        {
            return double.IsNaN(element.Width) ? element.ActualWidth : element.Width;
        }

        public static double GetHeight(this FrameworkElement element)
        {
            return double.IsNaN(element.Height) ? element.ActualHeight : element.Height;
        }

        public static FrameworkElement CalcWidth(this FrameworkElement element, double width)
        {
            element.Width = width;
            return element;
        }

        /// <summary>
        /// The width the element is laid out at while its width is automatic, else its set width.
        /// </summary>
        public static double CalcWidthIfAutoOrValueIfNot(this FrameworkElement element)
        {
            return element.GetWidth();
        }
    }
}
