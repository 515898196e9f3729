using System;
using System.Globalization;
using System.Windows.Data;

namespace JalvaDor
{
    /// <summary>
    /// implements the <see cref="IValueConverter"/> interface for the <see cref="Variometer"/> class. 
    /// Serves as the delegate of <see cref="Variometer"/> class ConvertBack function.
    /// </summary>
    [ValueConversion(typeof(double), typeof(string))]
    public partial class FormatPriceConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Not used.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Formatting happens only in ConvertBack, so this direction always returns null.
            return null;
        }

        /// <summary>
        /// Delegated function of <see cref="Variometer"/> class. 
        /// Formats value to price format, using the default <see cref="StockChartX"/> control format type.
        /// </summary>
        /// <param name="value">double value.</param> 
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The chart must arrive as the converter parameter; any other parameter, including
            // null, yields null instead of formatted text.
            var sc = parameter as StockChartX;
            // The cast throws if value is not a boxed double, for example an int or a string.
            return sc != null ? sc.GetFormattedValue((double)value) : null;
        }

        #endregion
    }
}
