using System;
using System.Globalization;
using System.Windows.Data;

namespace JalvaDor
{
   
    /// <summary>
    /// class for string to value conversion. Represents regular numeric values.
    /// </summary>
    /// 
    [ValueConversion(typeof(double), typeof(string))]
    public class NumericValueConverter : IValueConverter
    {
        #region Instance

        /// <summary>
        /// Lazily created on first GetInstance call; creation is not locked, so concurrent first
        /// calls may each build an instance.
        /// </summary>
        private static NumericValueConverter _instance;

        private NumericValueConverter()
        {
        }

        public static NumericValueConverter GetInstance()
        {
            // ReSharper disable ConvertIfStatementToNullCoalescingExpression
            if (_instance == null)
            // ReSharper restore ConvertIfStatementToNullCoalescingExpression
            {
                _instance = new NumericValueConverter();
            }
            return _instance;
        }

        #endregion

        #region IValueConverter Members

        /// <summary>
        /// A double, or string input that parses as one, is formatted; null, other types and
        /// unparsable text yield an empty string.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double v;
            // ReSharper disable UseIsOperator
            if (value is double)
                v = (double)value;
            else if (value == null || !(value is string) || !Double.TryParse((string)value, out v))
            // ReSharper restore UseIsOperator
                return String.Empty;

            return FormatDefinition.GetFormattedValue(v, SeriesDisplayFormatType.Numeric);
        }

        /// <summary>
        /// One-way converter: nothing is parsed back from display text.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        #endregion

    }
}
