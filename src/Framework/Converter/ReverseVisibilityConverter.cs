/*
 * Inverts Visibility in both binding directions through one shared helper, and nests a class made
 * only of fields that describes a saved channel.
 */
using System;
using System.Globalization;
using System.Windows;
using JalvaDor.Framework.Converter.Base;

namespace JalvaDor.Framework.Converter
{
    public class ReverseVisibilityConverter : StaticValueConverterBase<ReverseVisibilityConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DoConvertion(value);
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DoConvertion(value);
        }

        private object DoConvertion(object value)
        {
            // A null value counts as not visible, so it is inverted to Visible.
            if (value == null)
            {
                return Visibility.Visible;
            }

            // The value must be a boxed Visibility, because any other type makes this cast throw
            // an InvalidCastException.
            Visibility visibility = (Visibility)value;

            if (visibility == Visibility.Visible)
            {
                return Visibility.Collapsed;
            }

            // Hidden and Collapsed both invert to Visible, so inverting twice turns Hidden into
            // Collapsed, while Visible goes to Collapsed and back to Visible.
            return Visibility.Visible;
        }

        /// <summary>
        /// Holds the position, bar reference, band price and left extension of a saved channel.
        /// </summary>
        public class ChannelEngine
        {
            public object Position;

            public BarReference BarReference;

            public double BandPrice;

            public bool ExtendLeft;
        }
    }
}
