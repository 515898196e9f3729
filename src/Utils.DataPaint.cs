using System;
using System.Collections.Generic;

namespace JalvaDor
{
    /// <summary>
    /// Helpers of the data paint (BaseDataPaint): matching time stamps and filling a point between
    /// two neighbours.
    /// </summary>
    public static partial class Utils
    {
        public static bool CompareTimeStamps(DateTime first, DateTime second)
        {
            return first == second;
        }

        /// <summary>
        /// The time stamps of <paramref name="timeStamps"/> (in order) right before and right after
        /// <paramref name="date"/>; false unless both exist.
        /// </summary>
        public static bool GetAproximateDateTime(DateTime date, IList<DateTime> timeStamps, out DateTime left, out DateTime right)
        {
            left = DateTime.MinValue;
            right = DateTime.MinValue;
            var before = false;
            foreach (var timeStamp in timeStamps)
            {
                if (timeStamp < date)
                {
                    left = timeStamp;
                    before = true;
                }
                else if (timeStamp > date)
                {
                    right = timeStamp;
                    return before;
                }
            }

            return false;
        }

        /// <summary>
        /// The value at <paramref name="index"/> on the line through (<paramref name="leftIndex"/>,
        /// <paramref name="leftValue"/>) and (<paramref name="rightIndex"/>, <paramref name="rightValue"/>).
        /// </summary>
        public static double Interpolate(int rightIndex, int leftIndex, double rightValue, double leftValue, int index)
        {
            return rightIndex == leftIndex ? leftValue : leftValue + (rightValue - leftValue) * (index - leftIndex) / (rightIndex - leftIndex);
        }
    }
}
