/*
 * Type converter that turns any input into a formatted string held within a NumericalRange taken
 * from the descriptor context. Text that does not parse falls back to the range default, and
 * failures are logged before deferring to the base converter.
 */
using System;
using System.Globalization;
using System.ComponentModel;
namespace JalvaDor
{
    public class NumericalRangeConverter : TypeConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            object objRange;
            string strValue;
            double nDouble;
            try
            {
                objRange = NumericalRange.GetRange(context);
                if (value is string)
                    strValue = value as string;
                else
                    strValue = Convert.ToString(Convert.ChangeType(value, context.PropertyDescriptor.PropertyType));
                // If parsing fails, the decimal separator is replaced and parsing is tried again;
                // if that also fails, the range default is used.
                if (!double.TryParse(strValue, out nDouble))
                {
                    strValue = FormatDefinition.ReplaceDecimalSeparator(strValue);
                    if (!double.TryParse(strValue, out nDouble))
                        nDouble = ((NumericalRange)objRange).DefaultValue;
                }
                nDouble = ((NumericalRange)objRange).Validate(nDouble);
                // The result is a string in the range's Format, not a double.
                return nDouble.ToString((objRange as NumericalRange).Format);
            }
            catch (Exception nException)
            {
                Logger.WriteEntry(nException);
                // The base TypeConverter usually throws NotSupportedException here.
                return base.ConvertFrom(context, culture, value);
            }
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // Null becomes an empty string.
                if (value == null)
                    return string.Empty;
                else
                    return Convert.ToString(value);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }
    }
}
