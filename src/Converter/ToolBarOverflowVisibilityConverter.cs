using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

using JalvaDor.Framework.Converter.Base;

namespace JalvaDor.Converter
{
    public class ToolBarOverflowVisibilityConverter : StaticValueConverterBase<ToolBarOverflowVisibilityConverter>
    {
        /// <summary>
        /// Convert
        /// </summary>
        /// <returns>A <see cref="System.Object"/></returns>
        /// <param name="value">A <see cref="System.Object"/></param>
        /// <param name="targetType">A <see cref="System.Type"/></param>
        /// <param name="parameter">A <see cref="System.Object"/></param>

        /// <param name="culture">A <see cref="System.Globalization.CultureInfo"/></param>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value collapses the button; any other value is collapsed unless
            // Parse.ToBoolean reads it as true.
            return value == null ? Visibility.Collapsed : (Parse.ToBoolean(value) ? Visibility.Visible : Visibility.Collapsed);
        }

        /// <summary>
        /// One-way only: converting back always yields null, so a two-way binding gets nothing from
        /// it.
        /// </summary>
        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
