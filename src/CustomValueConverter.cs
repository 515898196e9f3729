/*
 * Formats a double, or a string that parses as one, as text through
 * FormatDefinition.GetFormattedValue with the Custom display type and the format string held in
 * CustomFormat. That format is set by the constructor or the property; conversion back returns
 * null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace JalvaDor
{
    /// <summary>
    /// class for string to value conversion. Represents custom values.
    /// </summary>
    /// 
    [ValueConversion(typeof(double), typeof(string))]
    public class CustomValueConverter : IValueConverter
    {
        private string apb;

        public string CustomFormat
        {
            get
            {
                return apb;
            }
            set
            {
                apb = value;
            }
        }

        /// <summary>
        /// Starts with an empty format rather than a null one.
        /// </summary>
        public CustomValueConverter()
        {
            CustomFormat = String.Empty;
        }

        public CustomValueConverter(string customFormat)
        {
            CustomFormat = customFormat;
        }

        #region IValueConverter Members

        /// <summary>
        /// Formats value to custom value using CustomFormat property.
        /// </summary>
        /// <param name="value">double value.</param> 
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, non-string values and text that Double.TryParse rejects all yield an empty
            // string; TryParse reads the text with the current culture, not the culture argument.
            double v;
            // ReSharper disable UseIsOperator
            if (value is double)
                v = (double)value;
            else if (value == null || !(value is string) || !Double.TryParse((string)value, out v))
            // ReSharper restore UseIsOperator
                return String.Empty;

            return FormatDefinition.GetFormattedValue(v, SeriesDisplayFormatType.Custom, CustomFormat);
        }

        /// <summary>
        /// There is no reverse conversion, so this always returns null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
