/*
 * A WPF one-way converter turns a bound value into the quantity display text produced by
 * FormatDefinition, or into an empty string when the value does not parse as a number.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interop;
using JalvaDor.Framework.Extensions;

namespace JalvaDor
{
    [ValueConversion(typeof(double), typeof(string))]
    public class QuantityConverter : IValueConverter
    {
        private static QuantityConverter _quantityConverterSingleton;

        private QuantityConverter() { }

        /// <summary>
        /// The instance is created on the first call and reused afterwards; the private constructor
        /// leaves this as the only way to get one.
        /// </summary>
        public static QuantityConverter GetInstance()
        {
            if (_quantityConverterSingleton == null)
            {
                _quantityConverterSingleton = new QuantityConverter();
            }
            return _quantityConverterSingleton;
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double result;

            // Any value is parsed from its ToString text with double.TryParse, so numeric strings
            // convert too. Null, blank or unparsable input yields an empty string rather than an
            // error.
            if (value != null && !string.IsNullOrWhiteSpace(value.ToString()) && double.TryParse(value.ToString(), out result))
            {
                return FormatDefinition.GetFormattedValue(result, SeriesDisplayFormatType.Quantity);
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converting back always yields null, so edits from the target are not turned into
            // numbers here.
            return null;
        }

        #endregion
    }
}
