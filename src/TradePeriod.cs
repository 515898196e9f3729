/*
 * Represents a trading time window with a Contains check. TradePeriods is a plain list of these
 * windows.
 */
using System;
using System.Collections.Generic;

namespace JalvaDor
{
    public class TradePeriod
    {
        public DateTime StartTime { get; internal set; }
        public DateTime EndTime { get; internal set; }

        public TradePeriod(DateTime startTime, DateTime endTime)
        {
            StartTime = startTime;
            EndTime = endTime;
        }

        public bool Contains(DateTime dateTime)
        {
            // Both ends are inclusive. For a 9:00–11:30 window, exactly 11:30 counts as inside.
            return dateTime >= StartTime && dateTime <= EndTime;
        }
    }

    public class TradePeriods
        : List<TradePeriod>
    {
    }
}
