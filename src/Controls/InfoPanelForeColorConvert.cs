/*
 * Holds two WPF value converters for the info panel and an orientation enum for its items. One
 * converter supplies a white brush when the bound foreground is null and otherwise passes the
 * value through, and the other shows the close control only when the bound position is FollowDrag.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace JalvaDor.Controls
{
    public class InfoPanelForeColorConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                // A new white SolidColorBrush is created on each null input; non-null values are
                // returned unchanged, even when they are not brushes.
                return new SolidColorBrush(Colors.White);
            }
            else
            {
                return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // ConvertBack ignores its input and returns null.
            return null;
        }
    }

    public class InfoPanelCloseVisibilityConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is InfoPanelPositionEnum)
            {
                // Any other InfoPanelPositionEnum value, a value of another type, or null all give
                // Collapsed.
                return ((InfoPanelPositionEnum)value) == InfoPanelPositionEnum.FollowDrag ? Visibility.Visible : Visibility.Collapsed;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    public enum InfoPanelItemsOrientation
    {
        Vertical,
        Horizontal
    }
}
