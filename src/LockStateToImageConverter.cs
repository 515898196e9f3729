/*
 * Converts a lock flag to an icon for bindings: true gives the Lock image, while false or null
 * gives the Unlock image. The conversion runs one way only.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Globalization;
using System.Windows.Controls;
using JalvaDor.Resources;
using JalvaDor.Framework.Converter.Base;


namespace JalvaDor
{
    public class LockStateToImageConverter : StaticValueConverterBase<LockStateToImageConverter>
    {
        #region IValueConvertermplementation
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The Unlock image is the default, so null returns it without reaching the cast. Any
            // non-null value is unboxed directly as bool.
            ImageSource imageSource = BroadcastResourceManager.GetImageResource(SkindatConstants.Unlock) as ImageSource;
          
            if (value == null)
            {
                return imageSource;
            }

            if ((bool)value)
            {
                imageSource = BroadcastResourceManager.GetImageResource(SkindatConstants.Lock) as ImageSource;
            }

            return imageSource;        
          
        }

       
        /// <summary>
        /// There is no reverse mapping; every input gives null.
        /// </summary>
        public override object ConvertBack(object value, Type targetType, object parameter,
           System.Globalization.CultureInfo culture)
        {
            return null;
        }
        #endregion

     

      
    }
}
