/*
 * Event data carrying a time, a required count, timestamps and named columns of nullable doubles.
 */
using System;
using System.Collections.Generic;

namespace JalvaDor
{
    public class DataFeedEventArgs : EventArgs
    {
        public DateTime Time
        {
            get;
            private set;
        }

        public int RequireCount
        {
            get;
            private set;
        }

        public List<DateTime> TimeStamps { get; set; }

        /// <summary>
        /// Each string key maps to a list in which null can stand for a missing value.
        /// </summary>
        public Dictionary<string, List<double?>> Fields { get; set; }
    }
}
