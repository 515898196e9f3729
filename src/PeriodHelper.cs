/*
 * Extension methods on PeriodType that read a numeric interval from a PeriodIntervalAttribute on
 * the enum member, map each member to localized text from the resource strings, and split periods
 * into daily-or-longer and intraday groups. The methods are independent of one another and keep no
 * state, so they can be called in any order.
 */
using System.Linq;

namespace JalvaDor
{
    using System.Windows;

    public static class PeriodHelper
    {
        #region public static int GetInterval(this PeriodType period)

        /// <summary>
        /// Looks up the enum field whose name matches the value and returns the Interval of its
        /// first PeriodIntervalAttribute, or -1 when there is no such attribute. A value with no
        /// named member, such as (PeriodType)999, becomes the string "999", GetField finds nothing,
        /// and the result is -1.
        /// </summary>
        public static int GetInterval(this PeriodType period)
        {
            int result = -1;
            var fi = typeof(PeriodType).GetField(period.ToString());
            PeriodIntervalAttribute intervalAttribute = null;
            if (fi != null)
            {
                // Inherited attributes are not searched, and only the first match is used if
                // several are present.
                intervalAttribute = (PeriodIntervalAttribute)fi.GetCustomAttributes(typeof(PeriodIntervalAttribute), false).FirstOrDefault();
                if (intervalAttribute != null)
                {
                    result = intervalAttribute.Interval;
                }
            }
            return result;
        }

        #endregion

        #region public static string ToDescriptionAndShortcut(this PeriodType value)

        /// <summary>
        /// Builds "description (name)" text: the localized resource string chosen by the switch
        /// comes first, and the EnumExtender.ToStringCulture form of the value follows in
        /// parentheses.
        /// </summary>
        public static string ToDescriptionAndShortcut(this PeriodType value)
        {
            string result = string.Empty;

            // Undefined, and any value without a case, leaves the description empty, so the output
            // is just a leading space and the parenthesized part.
            switch (value)
            {
                case PeriodType.Undefined:
                    break;

                case PeriodType.OneMinute:
                    result = Properties.Resources.PeriodOneMinute;
                    break;

                case PeriodType.FiveMinutes:
                    result = Properties.Resources.PeriodFiveMinutes;
                    break;

                case PeriodType.TenMinutes:
                    result = Properties.Resources.PeriodTenMinutes;
                    break;

                case PeriodType.FifteenMinutes:
                    result = Properties.Resources.PeriodFifteenMinutes;
                    break;

                case PeriodType.TwentyMinutes:
                    result = Properties.Resources.PeriodTwentyMinutes;
                    break;

                case PeriodType.ThirtyMinutes:
                    result = Properties.Resources.PeriodThirtyMinutes;
                    break;

                case PeriodType.OneHour:
                    result = Properties.Resources.PeriodOneHour;
                    break;

                case PeriodType.TwoHours:
                    result = Properties.Resources.PeriodTwoHours;
                    break;

                case PeriodType.Daily:
                    result = Properties.Resources.PeriodDaily;
                    break;

                case PeriodType.Weekly:
                    result = Properties.Resources.PeriodWeekly;
                    break;

                case PeriodType.Monthly:
                    result = Properties.Resources.PeriodMonthly;
                    break;

                case PeriodType.IntradayCustom:
                    result = Properties.Resources.PeriodIntradayCustom;
                    break;
            }

            // Placeholder {1} is the description and {0} the name, so the argument order is the
            // reverse of the order in the output.
            return string.Format("{1} ({0})", EnumExtender.ToStringCulture(value), result);
        }

        #endregion

        #region public static string ToShortcut(this PeriodType value)        
            
        /// <summary>
        /// Returns only the localized short label for the period, with nothing appended; Undefined
        /// and values without a case give an empty string.
        /// </summary>
        public static string ToShortcut(this PeriodType value)
        {
            string result = string.Empty;

            switch (value)
            {
                case PeriodType.Undefined:
                    break;

                case PeriodType.OneMinute:
                    result = Properties.Resources.PeriodOneMinuteShortcut;
                    break;

                case PeriodType.FiveMinutes:
                    result = Properties.Resources.PeriodFiveMinutesShortcut;
                    break;

                case PeriodType.TenMinutes:
                    result = Properties.Resources.PeriodTenMinutesShortcut;
                    break;

                case PeriodType.FifteenMinutes:
                    result = Properties.Resources.PeriodFifteenMinutesShortcut;
                    break;

                case PeriodType.TwentyMinutes:
                    result = Properties.Resources.PeriodTwentyMinutesShortcut;
                    break;

                case PeriodType.ThirtyMinutes:
                    result = Properties.Resources.PeriodThirtyMinutesShortcut;
                    break;

                case PeriodType.OneHour:
                    result = Properties.Resources.PeriodOneHourShortcut;
                    break;

                case PeriodType.TwoHours:
                    result = Properties.Resources.PeriodTwoHoursShortcut;
                    break;

                case PeriodType.Daily:
                    result = Properties.Resources.PeriodDailyShortcut;
                    break;

                case PeriodType.Weekly:
                    result = Properties.Resources.PeriodWeeklyShortcut;
                    break;

                case PeriodType.Monthly:
                    result = Properties.Resources.PeriodMonthlyShortcut;
                    break;

                case PeriodType.IntradayCustom:
                    result = Properties.Resources.PeriodIntradayCustomShortcut;
                    break;
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Daily, Weekly and Monthly count as daily-or-longer periods; everything else, including
        /// TwoHours, does not.
        /// </summary>
        public static bool IsDaily(this PeriodType period)
        {
            return period == PeriodType.Daily || period == PeriodType.Weekly || period == PeriodType.Monthly;
        }

        /// <summary>
        /// Plain negation of IsDaily, so Undefined and IntradayCustom also report true here.
        /// </summary>
        public static bool IsIntraday(this PeriodType period)
        {
            return !IsDaily(period);
        }
    }
}
