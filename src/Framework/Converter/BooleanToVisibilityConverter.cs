/*
 * Maps booleans to Visibility by handing the work to WPF's built-in converter, except that a null
 * value becomes Collapsed before it reaches that converter.
 */
using JalvaDor.Framework.Converter.Base;
using System;
using System.Globalization;
using System.Windows;

namespace JalvaDor.Framework.Converter
{
    public class BooleanToVisibilityConverter : StaticValueConverterBase<BooleanToVisibilityConverter>
    {
        /// <summary>
        /// Created once in the static constructor and shared by every instance and call.
        /// </summary>
        private static readonly System.Windows.Controls.BooleanToVisibilityConverter _converterBase;

        static BooleanToVisibilityConverter()
        {
            _converterBase = new System.Windows.Controls.BooleanToVisibilityConverter();
        }

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value == null)
            {
                return Visibility.Collapsed;
            }

            // True maps to Visible and false to Collapsed, while ConvertBack maps Visible to true
            // and anything else to false.
            return _converterBase.Convert(value, targetType, parameter, culture);
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return _converterBase.ConvertBack(value, targetType, parameter, culture);
        }
    }
}
