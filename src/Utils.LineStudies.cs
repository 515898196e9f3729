using System;
using System.Collections.Generic;

namespace JalvaDor
{
    public static partial class Utils
    {
        /// <summary>
        /// The time stamp of <paramref name="timeStamps"/> (in order) of the bar <paramref name="date"/>
        /// falls in: the last at or before it (by day for daily and longer periods), else the first
        /// after it; DateTime.MinValue when there are none.
        /// </summary>
        public static DateTime GetAproximateDateTime(DateTime date, IList<DateTime> timeStamps, PeriodType periodType)
        {
            var found = DateTime.MinValue;
            foreach (var timeStamp in timeStamps)
            {
                if (found != DateTime.MinValue && (periodType.IsIntraday() ? timeStamp > date : timeStamp.Date > date.Date))
                {
                    break;
                }

                found = timeStamp;
            }

            return found;
        }
    }
}
