/*
 * Turns a resource key string into a Canvas icon looked up in the Paintbrush resource dictionary
 * of the StockChartX assembly. As a MarkupExtension it can be written inline in XAML, where it
 * hands back itself as the converter.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

namespace JalvaDor
{
    public class PaintItemConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
                              CultureInfo culture)
        {
            string name = value as string;
            // Null, non-string or empty input yields no icon.
            if (string.IsNullOrEmpty(name))
                return null;
            
            // A fresh dictionary is loaded on each conversion, and an entry that is not a Canvas
            // gives null through the as cast.
            ResourceDictionary dictionary = new ResourceDictionary();
            dictionary.Source = new Uri("/JalvaDor.StockChartX;component/Resources/Paintbrush.xaml", UriKind.Relative);
            return dictionary[name] as Canvas;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  CultureInfo culture)
        {
            // One-way only: converting back always yields null.
            return null;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
