/*
 * Negates a value in both binding directions after reading it with Parse.ToBoolean, and passes
 * null through as null instead of negating it.
 */
using System;
using System.Globalization;
using JalvaDor.Framework.Converter.Base;

namespace JalvaDor.Framework.Converter
{
    public class ReverseBooleanConverter : StaticValueConverterBase<ReverseBooleanConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? null : !Parse.ToBoolean(value);
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? null : !Parse.ToBoolean(value);
        }
    }
}
