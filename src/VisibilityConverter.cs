using System;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Data;

namespace JalvaDor
{
    /// <summary>
    /// Shows an element only when the bound value is an instance of, or derives from, the type
    /// named by the converter parameter.
    /// </summary>
    public class VisibilityConverter : IValueConverter
    {
        #region ConvertBack Methods

        /// <summary>
        /// Converts value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(
            object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null
                && parameter != null)
            {
                // The type is looked up by name only in the converter's own assembly, ignoring
                // case; an unknown name gives null instead of throwing.
                MemberInfo info = GetType().Assembly.
                    GetType(parameter.ToString(), false, true);

                if (info != null)
                {
                    if ((info as Type).IsAssignableFrom(value.GetType()))
                    {
                        return Visibility.Visible;
                    }
                }
            }

            // A null value, a null parameter, an unknown type name or a non-matching type all
            // collapse the element.
            return Visibility.Collapsed;
        }

        /// <summary>
        /// Converts value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value.
        /// </returns>
        public object ConvertBack(
            object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only: any value pushed back from the target leaves the source unchanged.
            return Binding.DoNothing;
        }

        #endregion
    }
}
