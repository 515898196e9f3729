/*
 * Turns any bound value into a boolean for one-way bindings: true when the value is not null,
 * false when it is. ConvertBack returns Binding.DoNothing, so edits on the target never write
 * back.
 */
using System;
using System.Windows.Data;

namespace JalvaDor.Converter
{
    public class ClipBoardHasDataConverter : IValueConverter
    {
        private static ClipBoardHasDataConverter _instance;

        public static ClipBoardHasDataConverter Instance
        {
            // Created on first access and reused afterwards.
            get { return (_instance == null) ? (_instance = new ClipBoardHasDataConverter()) : _instance; }
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (value != null) ? true : false;
            
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
