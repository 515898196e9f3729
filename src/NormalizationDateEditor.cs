/*
 * Sets up the calendar drop-down editor so that the latest date that can be picked is one day
 * before the moment the editor opens, with the today marker hidden.
 */
using System;

namespace JalvaDor
{
    public class NormalizationDateEditor : CustomCalendarEditor
    {
        /// <summary>
        /// The editor calls this lambda each time the drop-down opens, so the limit follows the
        /// clock, keeping the current time of day but one day earlier.
        /// </summary>
        private static Func<DateTime> GetDefaultMaxDate = () =>
        {
            var maxDateCandidate = DateTime.Now;
            return maxDateCandidate.AddDays(-1);
        };

        internal NormalizationDateEditor() : base()
        {
            MaxDateFilter = GetDefaultMaxDate;

            ShowToday = false;
            ShowTodayCircle = false;
        }

        /// <summary>
        /// Obfuscator scratch table, read and written by the CultureResource getters.
        /// </summary>
        internal static readonly char[] ႨႭ = new char[444];

        /// <summary>
        /// KeyTable and CharTable both return the same array as ႨႭ, so a write through one is seen
        /// through the other.
        /// </summary>
        internal static char[] KeyTable => ႨႭ;

        internal static char[] CharTable => ႨႭ;
    }
}
