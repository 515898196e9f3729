/*
 * Converts dates to and from property-grid text. Dates are written as year-month-day, and text is
 * parsed by the base DateTimeConverter and then clamped into the range given by the MaxDateFilter
 * and MinDateFilter delegates of a CustomCalendarEditor on the property's
 * IndicatorParameterDescriptor. "Now" and "Today" resolve to a set bound or the current time, and
 * a failed conversion is logged and answered the same way.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace JalvaDor
{
     public class DateParamConverter:DateTimeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context,
            CultureInfo culture, object value, Type destinationType)
        {

            if (destinationType == typeof(string))
            {
                // Any value that is not a DateTime, null included, becomes an empty string.
                DateTime? dt = value as DateTime?;

                if (dt == null)
                    return string.Empty;

                DateTime d = (DateTime)dt;
                // The custom pattern always gives four-digit year, two-digit month and two-digit
                // day, whatever the culture.
                return d.ToString("yyyy-MM-dd", culture);
            }


            return base.ConvertTo(context, culture, value, destinationType);

        }

        public override object ConvertFrom(ITypeDescriptorContext context,CultureInfo culture, object value)
        {
            object result=null;
            // The full DateTime range stands for "no limit"; later checks treat a bound as set
            // only when it differs from these values.
            DateTime maxValue = DateTime.MaxValue;
            DateTime minValue = DateTime.MinValue;
            try
            {
                if (value is string)
                {
                    string strVal = value as string;

                    bool isNow = (strVal.Equals("Now", StringComparison.OrdinalIgnoreCase) || strVal.Equals("Today", StringComparison.OrdinalIgnoreCase));

                    // The context is dereferenced without a null check; an exception from it lands
                    // in the catch, which returns DateTime.Now because no bound has been set yet.
                    IndicatorParameterDescriptor descriptor = context.PropertyDescriptor as IndicatorParameterDescriptor;

                    if (descriptor != null && descriptor.Editor is CustomCalendarEditor)
                    {
                        CustomCalendarEditor editor = descriptor.Editor as CustomCalendarEditor;

                        if (editor.MaxDateFilter != null)
                            maxValue = editor.MaxDateFilter();

                        if (editor.MinDateFilter != null)
                            minValue = editor.MinDateFilter();

                        bool isMax = (DateTime.Compare(maxValue, DateTime.MaxValue) == 0);
                        bool isMin = (DateTime.Compare(minValue, DateTime.MinValue) == 0);

                        // For "Now" or "Today" a set upper bound wins, then a set lower bound,
                        // then the clock, so a calendar limited to past dates turns "Today" into
                        // its latest allowed date.
                        if (isNow)
                        {
                            if (!isMax)
                                return maxValue;

                            if (!isMin)
                                return minValue;

                            return DateTime.Now;
                        }

                    }
                    else if (isNow)
                        return DateTime.Now;
                }

                
                // Parsing is delegated to DateTimeConverter with the given culture; only a
                // DateTime result is clamped below.
                result = base.ConvertFrom(context, culture, value);

                if (result == null)
                    return result;

                if (!(result is DateTime))
                    return result;

               

                DateTime resDateTime = (DateTime)result;

                // A parsed date later than a set upper bound is replaced by that bound, and one
                // earlier than a set lower bound by the lower bound.
                if(DateTime.Compare(maxValue,DateTime.MaxValue) < 0 && DateTime.Compare(resDateTime,maxValue) > 0)  
                    return maxValue;

                if(DateTime.Compare(minValue,DateTime.MinValue) > 0 && DateTime.Compare(resDateTime,minValue) < 0)
                    return minValue;

                return result;
            }
            catch (Exception ex)
            {
                // Logs the error, then falls back in the same order as "Now": upper bound, lower
                // bound, current time.
                Logger.WriteEntry(ex, false);

                if (maxValue < DateTime.MaxValue)
                    return maxValue;

                if (minValue > DateTime.MinValue)
                    return minValue;

                return DateTime.Now;
            }

            
        }


    }
}
