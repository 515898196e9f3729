using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using JalvaDor.PaintObjects;

namespace JalvaDor
{
    /// <summary>
    /// A drawing's brush as the colour a palette shows, and the colour picked as a brush.
    /// </summary>
    public class ColorBrushConverter : IValueConverter
    {
        /// <summary>
        /// Hidden nested type: the three lines a channel draws.
        /// </summary>
        public class Stock
        {
            public GeometryLine TopLine;
            public GeometryLine BottomLine;
            public GeometryLine CentralLine;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var brush = value as SolidColorBrush;
            return brush == null ? Colors.Transparent : brush.Color;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Color ? new SolidColorBrush((Color)value) : null;
        }
    }
}
