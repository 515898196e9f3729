/*
 * Negates a boolean for WPF bindings; the private constructor makes callers share one instance
 * through Instance or GetInstance.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace JalvaDor
{
    [ValueConversionAttribute(typeof(bool), typeof(bool))]

    /// <summary>
    /// Make opposite (if false return true, and vice versa)
    /// </summary>
    public class BoolToOppositeBoolConverter : IValueConverter
    {
        private static BoolToOppositeBoolConverter _instance;
        public static BoolToOppositeBoolConverter Instance { get { return GetInstance(); } }
        private BoolToOppositeBoolConverter() { }
        public static BoolToOppositeBoolConverter GetInstance()
        {
            // The instance is created on the first request and reused by every later call.
            if (_instance == null)
                _instance = new BoolToOppositeBoolConverter();
            return _instance;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any target type other than bool gets false; otherwise value must be a boxed bool,
            // because a null or non-bool value makes the cast throw.
            if (targetType != typeof(bool)) return false;
            return !((bool)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
