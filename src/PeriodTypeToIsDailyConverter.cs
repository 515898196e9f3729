/*
 * One-way WPF converter that turns a PeriodType into a boolean by calling PeriodHelper.IsDaily. It
 * is shared through the Instance property inherited from its base.
 */
using System;
using System.Globalization;
using JalvaDor.Framework.Converter.Base;

namespace JalvaDor
{
    /// <summary>
    /// Gets boolean value from PeriodType enum.
    /// </summary>
    public class PeriodTypeToIsDailyConverter : StaticValueConverterBase<PeriodTypeToIsDailyConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, and any value that is not a PeriodType (for example a boxed int), gives false,
            // so the cast below cannot throw.
            if (value == null)
                return false;

            if (!(value is PeriodType))        
                return false;
            

            var periodType = (PeriodType)value;
            return PeriodHelper.IsDaily( periodType );
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back is not supported, so null is returned.
            return null;
        }
    }
}
