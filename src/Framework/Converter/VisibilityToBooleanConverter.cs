/*
 * Swaps the directions of WPF's BooleanToVisibilityConverter: Convert turns a Visibility into a
 * bool through its ConvertBack, and ConvertBack turns a bool into a Visibility through its
 * Convert.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;

namespace JalvaDor.Framework.Converter
{
    public class VisibilityToBooleanConverter : Base.StaticValueConverterBase<VisibilityToBooleanConverter>
    {
        /// <summary>
        /// One instance is created in the static constructor and shared by every call of every
        /// instance.
        /// </summary>
        private static BooleanToVisibilityConverter _converterBase;

        static VisibilityToBooleanConverter()
        {
            _converterBase = new BooleanToVisibilityConverter();
        }

        #region Methods

		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
			// A null value gives false instead of reaching the wrapped converter; for example,
			// Visible gives true, while Hidden and Collapsed give false.
			if (value == null)
                return false;

			return _converterBase.ConvertBack(value, targetType, parameter, culture);
        }

		public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
			// A null value gives Collapsed; for example, true gives Visible and false gives
			// Collapsed.
			if (value == null)
                return Visibility.Collapsed;

			return _converterBase.Convert(value, targetType, parameter, culture);
        }

        #endregion

    }
}
