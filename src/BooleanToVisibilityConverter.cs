/*
 * Maps a bool to Visible or Collapsed for WPF bindings and back, through one shared Instance
 * created by the static constructor.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace JalvaDor
{
    public class BooleanToVisibilityConverter : IValueConverter
    {
        public static BooleanToVisibilityConverter Instance { get; set; }

        static BooleanToVisibilityConverter()
        {
            Instance = new BooleanToVisibilityConverter();
        }

        public object Convert(object value, Type targetType, object parameter,
                              CultureInfo culture)
        {
            if (value is bool)
            {
                return ((bool)value) ?
                    Visibility.Visible : Visibility.Collapsed;
            }
            else
            {
                // Non-bool input, including null, leaves the element shown rather than hiding it.
                return Visibility.Visible;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  CultureInfo culture)
        {
            if (value is Visibility)
            {
                // Hidden and Collapsed both convert back to false.
                return ((Visibility)value) == Visibility.Visible;
            }
            else
            {
                // Any value that is not a Visibility converts back to true, matching Convert's
                // default of Visible.
                return true;
            }
        }
    }
}
