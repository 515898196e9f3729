/*
 * Produces a boolean taken from the binding's converter parameter, using the bound value only to
 * decide whether to produce one at all.
 */
using System;
using System.Windows.Controls;
using System.Globalization;

namespace JalvaDor.Framework.Converter
{
    public class ParameterToBooleanConverter : Base.StaticValueConverterBase<ParameterToBooleanConverter>
    {
        #region Methods

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A missing value or parameter gives false; otherwise the value's content never
            // affects the result.
            if ((value == null) || (parameter == null))
                return false;

            return Parse.ToBoolean(parameter);
        }

        /// <summary>
        /// Converting back always yields null.
        /// </summary>
        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
