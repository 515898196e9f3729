using System;
using System.Globalization;
using System.Windows.Data;

namespace JalvaDor
{
    /// <summary>
    /// A Fibonacci level's fraction as the percentage its row shows (0.618 as 61.8), which the
    /// Fibonacci page reads back (TabFibonacci.ConvertPercentageToValue).
    /// </summary>
    public class PercentageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is double ? ((double)value * 100).ToString("0.0##", CultureInfo.CurrentCulture) : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
