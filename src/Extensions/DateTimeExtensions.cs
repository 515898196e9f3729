using System;
using JalvaDor.Commands;
using JalvaDor.Controls;

namespace JalvaDor.Extensions
{

    /// <summary>
    /// Helper functions for work with date and time
    /// </summary>
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Offsets are in minutes and only their difference is applied, so the result is shifted by
        /// target minus source. For example, source 180 and target 60 move the value back 120
        /// minutes. Kind is left unchanged.
        /// </summary>
        public static DateTime GetDateTimeOffSet(this DateTime d, int sourceOffset, int targetOffset)
        {
            return d.AddMinutes(targetOffset - sourceOffset);
        }

        /// <summary>
        /// Gets first work day for date.
        /// </summary>
        /// <param name="d">The date value.</param>
        /// <returns>Returns first work day for date.</returns>
        public static DateTime FirstWorkDay(this DateTime d)
        {
            var result = d.FirstDay();
            
            // Sunday is tested first. Sunday plus one is Monday, so the Saturday test below cannot
            // fire again for the same date.
            if (result.DayOfWeek == DayOfWeek.Sunday)
                result = result.AddDays(1);

            // A Saturday first day skips two days to Monday.
            if (result.DayOfWeek == DayOfWeek.Saturday)
                result = result.AddDays(2);

            return result;
        }

        /// <summary>
        /// Gets first day for date.
        /// </summary>
        /// <param name="d">The date.</param>
        /// <returns>Returns first day.</returns>
        public static DateTime FirstDay(this DateTime d)
        {
            var days = d.Day;

            // The time of day is kept, unlike LastDay. For example, day 15 at 10:30 gives day 1 at
            // 10:30.
            return d.AddDays(1 - days);
        }

        /// <summary>
        /// Gets last day for date.
        /// </summary>
        /// <param name="d">The date.</param>
        /// <returns>Returns last day.</returns>
        public static DateTime LastDay(this DateTime d)
        {
            // Taking Date resets the time to midnight, so the result is always the last day at
            // 00:00.
            var lastDay = d.Date;
            int daysInMonth = DateTime.DaysInMonth(d.Year, d.Month);

            // For example, the 10th of a 31-day month adds 21 days.
            return lastDay.AddDays(daysInMonth - d.Day);
        }

        /// <summary>
        /// Gets last work day for date.
        /// </summary>
        /// <param name="d">The date.</param>
        /// <returns>Returns last work day.</returns>
        public static DateTime LastWorkDay(this DateTime d)
        {
            var result = d.LastDay();

            // Saturday is tested first. Saturday minus one is Friday, so the Sunday test cannot
            // fire again.
            if (result.DayOfWeek == DayOfWeek.Saturday)
                result = result.AddDays(-1);

            // A Sunday last day steps back two days to Friday.
            if (result.DayOfWeek == DayOfWeek.Sunday)
                result = result.AddDays(-2);

            return result;
        }

        /// <summary>
        /// Gets start of week for date.
        /// </summary>
        /// <param name="d">The date.</param>
        /// <returns>Returns start of week.</returns>
        public static DateTime StartOfWeek(this DateTime d)
        {
            var result = d;

            // Sunday is treated as the first day of the week, so a Sunday input is returned
            // unchanged. The time of day is kept.
            while (result.DayOfWeek != DayOfWeek.Sunday)
                result = result.AddDays(-1);

            return result;
        }

        public static DateTime NextEndOfWeek(this DateTime d) 
        {
            // Starting from the next day means the result is always later than d. A Sunday input
            // gives the Sunday seven days on. The time is midnight, because Date is taken first.
            var nextWeek = d.Date.AddDays(1);

            if (nextWeek.DayOfWeek == DayOfWeek.Saturday)
                nextWeek = nextWeek.AddDays(1);

            while (nextWeek.DayOfWeek != DayOfWeek.Sunday) 
            {
                nextWeek = nextWeek.AddDays(1);
            }
          
            return nextWeek;
        
        }

        /// <summary>
        /// Gets previous work day.
        /// </summary>
        /// <param name="d">The date.</param>
        /// <param name="includeSaturday">if set to <c>true</c> – include saturday.</param>
        /// <param name="includeSunday">if set to <c>true</c> – include sunday.</param>
        /// <returns>Returns new date.</returns>
        public static DateTime PreviousWorkDay(this DateTime d, bool includeSaturday = false, bool includeSunday = false)
        {
            return d.FindWorkDay(Navigation.Previous, includeSaturday, includeSunday);
        }

        /// <summary>
        /// Gets next work day.
        /// </summary>
        /// <param name="d">The date.</param>
        /// <param name="includeSaturday">if set to <c>true</c> – include saturday.</param>
        /// <param name="includeSunday">if set to <c>true</c> – include sunday.</param>
        /// <returns>Returns new date.</returns>
        public static DateTime NextWorkDay(this DateTime d, bool includeSaturday = false, bool includeSunday = false)
        {
            return d.FindWorkDay(Navigation.Next, includeSaturday, includeSunday);
        }

        /// <summary>
        /// Parse date as string with short date pattern
        /// </summary>
        /// <param name="strDate">String value for parsing</param>
        /// <returns>DateTime or null</returns>
        public static DateTime? ParseShortDatePattern(this string strDate)
        {
            // Single-digit months and days are accepted, and the year must have four digits.
            return Parse(strDate, "M/d/yyyy");
        }

        /// <summary>
        /// Parse date as string with full date time pattern
        /// </summary>
        /// <param name="strDate">String value for parsing</param>
        /// <returns>DateTime or null</returns>
        public static DateTime? ParseFullDateTimePattern(this string strDate)
        {
            // The day name must be spelled out in English and the hour uses the 24-hour clock.
            return Parse(strDate, "dddd, dd MMMM yyyy HH:mm:ss");
        }

        /// <summary>
        /// Parse date as string with short date time pattern
        /// </summary>
        /// <param name="strDate">String value for parsing</param>
        /// <returns>DateTime or null</returns>
        public static DateTime? ParseShortDateTimePattern(this string strDate)
        {
            return Parse(strDate, "M/d/yyyy HH:mm:ss");
        }

        /// <summary>
        /// Subtract minutes from value
        /// </summary>
        /// <param name="d">Date time</param>
        /// <param name="value">Count of minutes</param>
        /// <returns>New date time</returns>
        public static DateTime SubtractMinutes(this DateTime d, double value)
        {
            // Because of Math.Abs, the sign of value is ignored, so this always moves back.
            // Passing -5 gives the same result as passing 5.
            return d.AddMinutes(-1 * Math.Abs(value));
        }

        /// <summary>
        /// Subtract days from value
        /// </summary>
        /// <param name="d">Date time</param>
        /// <param name="value">Count of days</param>
        /// <returns>New date time</returns>
        public static DateTime SubtractDays(this DateTime d, double value)
        {
            // The sign is ignored here as well, and fractional days are honoured. For example, 1.5
            // moves back 36 hours.
            return d.AddDays(-1 * Math.Abs(value));
        }

        /// <summary>
        /// Subtract months from value
        /// </summary>
        /// <param name="d">Date time</param>
        /// <param name="value">Count of months</param>
        /// <returns>New date time</returns>
        public static DateTime SubtractMonths(this DateTime d, int value)
        {
            // AddMonths clamps the day to the length of the target month. For example, the 31st
            // minus one month can land on the 30th.
            return d.AddMonths(-1 * Math.Abs(value));
        }

        /// <summary>
        /// Determines whether date is min.
        /// </summary>
        /// <param name="d">The date.</param>
        /// <returns>
        ///   <c>true</c> if date is min; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsNullOrMinDate(this DateTime d)
        {
            return d == DateTime.MinValue;
        }

        /// <summary>
        /// Determines whether date is min.
        /// </summary>
        /// <param name="d">The date.</param>
        /// <returns>
        ///   <c>true</c> if date is min; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsNullOrMinDate(this DateTime? d)
        {
            // A null value becomes default(DateTime), which equals MinValue, so null also returns
            // true.
            return d.GetValueOrDefault() == DateTime.MinValue;
        }

        /// <summary>
        /// Determines whether is null or max date.
        /// </summary>
        /// <param name="d">The date.</param>
        /// <returns>
        ///   <c>true</c> if date is null or max; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsNullOrMaxDate(this DateTime d)
        {
            return d == DateTime.MaxValue;
        }

        /// <summary>
        /// Determines whether is null or max date.
        /// </summary>
        /// <param name="d">The date.</param>
        /// <returns>
        ///   <c>true</c> if date is null or max; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsNullOrMaxDate(this DateTime? d)
        {
            // Null returns true, in the same way as the MinValue overload.
            return !d.HasValue || d.Value == DateTime.MaxValue;
        }

        /// <summary>
        /// Whether the date lies from <paramref name="min"/> to <paramref name="max"/>, both included.
        /// </summary>
        public static bool Between(this DateTime d, DateTime min, DateTime max)
        {
            return d >= min && d <= max;
        }

        /// <summary>
        /// Determines whether date is weekend.
        /// </summary>
        /// <param name="d">The date.</param>
        /// <returns>
        ///   <c>true</c> if date is weekend; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsWeekend(this DateTime d)
        {
            // If date is sunday
            if (d.DayOfWeek == DayOfWeek.Sunday)
                return true;

            // If date is saturday
            if (d.DayOfWeek == DayOfWeek.Saturday)
                return true;

            // If date is weekday
            return false;
        }

        /// <summary>
        /// Tells whether two dates fall in different weeks (weeks start on Sunday, see StartOfWeek).
        /// </summary>
        public static bool IsNotEqualToWeek(this DateTime d, DateTime other)
        {
            return d.Date.StartOfWeek() != other.Date.StartOfWeek();
        }

        /// <summary>
        /// Finds the work day.
        /// </summary>
        /// <param name="d">The date.</param>
        /// <param name="navigation">The navigation.</param>
        /// <param name="includeSaturday">if set to <c>true</c> – include saturday.</param>
        /// <param name="includeSunday">if set to <c>true</c> – include sunday.</param>
        /// <returns></returns>
        private static DateTime FindWorkDay(this DateTime d, Navigation navigation, bool includeSaturday = false, bool includeSunday = false)
        {
            int width = 1;

            // Any value other than Previous steps forward.
            if (navigation == Navigation.Previous)
                width = -1;

            // Stepping off d before testing means a work day passed in is never returned as
            // itself. Near MinValue or MaxValue, AddDays throws ArgumentOutOfRangeException.
            var result = d.AddDays(width);

            // There are never more than two weekend days in a row, so this loop runs at most
            // twice. The result is always at least one day away from d.
            while ((!includeSaturday && result.DayOfWeek == DayOfWeek.Saturday) ||
                   (!includeSunday && result.DayOfWeek == DayOfWeek.Sunday))
                result = result.AddDays(width);

            return result;
        }

        /// <summary>
        /// Parser for datetime as string
        /// </summary>
        /// <param name="strDate">String value</param>
        /// <param name="formatPattern">Format pattern for DateTime</param>
        /// <returns>DateTime or null</returns>
        private static DateTime? Parse(string strDate, string formatPattern)
        {
            DateTime resultDate;
            DateTime? result = null;

            bool resultValid = DateTime.TryParseExact(
                strDate, formatPattern,
                System.Globalization.CultureInfo.GetCultureInfo("en-US"),
                System.Globalization.DateTimeStyles.AssumeLocal, out resultDate);

            // TryParseExact returns false for null, empty or mismatched input, so all of these
            // give null rather than an exception.
            if (resultValid)
                result = resultDate;

            return result;
        }
    }

}
