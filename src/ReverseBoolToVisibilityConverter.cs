using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace JalvaDor
{
    /// <summary>
    /// Converts a reverrse boolean value to Visibility. Replacement for the standard BoolToVisibility converter that exists in WPF 4.0 
    /// prior to this version some properties requried an instance of the converter to be declared such as the OwnerControlVisiblity converter.
    /// WPF 4.0 contains the class <see cref="System.Windows.Controls.BooleanToVisibilityConverter"/> and can be declared in Xaml via the following syntax: </br>
    /// <code>BooleanToVisibilityConverter x:Key="boolConverter"</code>
    /// </summary>
    public class ReverseBoolToVisibilityConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Converts a reverse bool to a reverse <see cref="Visibility"/> enum.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Anything that is not a bool, including null or an unset binding value, hides the
            // element rather than throwing.
            if (!(value is bool))
                return Visibility.Collapsed;

            bool bValue = (bool)value;

            // Inverted mapping: true collapses and false shows; Hidden is never returned, so a
            // hidden element gives up its layout space.
            if (bValue == true)
                return Visibility.Collapsed;
            else if (bValue == false)
                return Visibility.Visible;

            // Reached only if neither branch matched, which a plain bool cannot do; it keeps every
            // path returning a value.
            return Visibility.Collapsed;
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: a TwoWay binding through this converter passes null back to the
            // source.
            return null;
        }

        /// <summary>
        /// Returns <see langword="this"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returning the instance lets XAML use the converter inline as a markup extension
            // without declaring it as a resource first.
            return this;
        }
    }
}
