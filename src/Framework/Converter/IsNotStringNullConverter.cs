/*
 * Reports as a bool whether a bound value's text is non-empty, and also carries a helper that
 * returns an element's rendered height.
 */
using System;
using System.Globalization;
using System.Windows;
using JalvaDor.Framework.Converter.Base;

namespace JalvaDor.Framework.Converter
{
    public class IsNotStringNullConverter : StaticValueConverterBase<IsNotStringNullConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value != null)
            {
                // Any non-null value is judged by its ToString text, so 0 gives "0" and true,
                // while an empty string gives false.
                return !string.IsNullOrEmpty(value.ToString());
            }
            return false;
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Empty;
        }

        /// <summary>
        /// Hidden maths of the logarithmic scale engine: the element's rendered height.
        /// </summary>
        public static double Ⴀ<T>(T element, int a, int b) where T : FrameworkElement
        {
            // ActualHeight comes from the last layout pass, so it is 0 until the element has been
            // laid out.
            return element.ActualHeight;
        }
    }
}
