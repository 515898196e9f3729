/*
 * Maps a line pattern to visibility for binding: None hides the element, and every other pattern
 * shows it. GetInstance creates one shared instance on first call and returns it afterwards.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace JalvaDor
{
    public class StrokeTypeVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Converter instance.
        /// </summary>
        private static StrokeTypeVisibilityConverter _converter;

        private StrokeTypeVisibilityConverter()
        {
        }

        public static StrokeTypeVisibilityConverter GetInstance()
        {
            if (_converter == null)
            {
                _converter = new StrokeTypeVisibilityConverter();
            }
            return _converter;
        }

        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            LinePattern linePattern = Parse.ToEnum<LinePattern>(value);

            return linePattern == LinePattern.None ? Visibility.Hidden : Visibility.Visible;
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // Only Hidden maps back to None; Visible and Collapsed both give Solid, so a round
            // trip drops any dash style.
            if (Parse.ToEnum<Visibility>(value) == Visibility.Hidden)
            {
                return LinePattern.None;
            }
            else
            {
                return LinePattern.Solid;
            }
        }
    }
}
