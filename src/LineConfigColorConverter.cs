/*
 * Formats a System.Drawing Color as its red, green and blue values separated by single spaces,
 * dropping alpha, and refuses to parse text back into a color. For example, R=255, G=128, B=0
 * becomes "255 128 0".
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace JalvaDor {
    public class LineConfigColorConverter : TypeConverter {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string)) {
                // A null value becomes an empty string instead of failing the Color cast below.
                if (value == null) {
                    return string.Empty;
                } else {
                    Color color = (Color)value;
                    string[] strVal = new string[] { color.R.ToString(), " ", color.G.ToString(), " ", color.B.ToString() };
                    return string.Concat(strVal);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string)) {
                // Strings are refused, so the text form is display-only; other source types go to
                // the base converter.
                return false;
            }
            return base.CanConvertFrom(context, sourceType);
        }
    }
}
