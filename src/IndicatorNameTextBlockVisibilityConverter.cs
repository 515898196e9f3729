/*
 * Decides whether an indicator's name text is shown, from a two-value binding: a bool flag and the
 * name. It returns Visible only when the flag is false and the name's text is not null, empty or
 * whitespace. Any other input, including a wrong value count or a first value that is not a bool,
 * gives Collapsed.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace JalvaDor
{
    /// <summary>
    /// Converts two values into a <see cref="Visibility"/> enum.
    /// </summary>
    public class IndicatorNameTextBlockVisibilityConverter : MarkupExtension, IMultiValueConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values != null && values.Length == 2)
            {
                if (values[0] is bool)
                {
                    bool showValues = (bool)values[0];

                    // A true flag hides the name whatever its text: (true, "SMA") gives Collapsed,
                    // while (false, "SMA") gives Visible.
                    if (showValues || values[1] == null)
                        return Visibility.Collapsed;
                    else if (!showValues && !string.IsNullOrWhiteSpace(values[1].ToString()))
                        return Visibility.Visible;
                }
            }

            return Visibility.Collapsed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returning the instance lets XAML use the converter inline as a markup extension,
            // without declaring it as a resource.
            return this;
        }
    }
}
