/*
 * Binding converter that yields true for a non-empty string and false for null, empty or
 * non-string values, shared through a static Instance.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace JalvaDor
{
    public class StringEmptyToBooleanConverter : IValueConverter
    {
        public static StringEmptyToBooleanConverter Instance { get; set; }

        static StringEmptyToBooleanConverter()
        {
            Instance = new StringEmptyToBooleanConverter();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (string.IsNullOrEmpty(value as string))
                return false;

            return true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The original text cannot be recovered, so converting back always returns an empty
            // string.
            return string.Empty;
        }
    }
}
