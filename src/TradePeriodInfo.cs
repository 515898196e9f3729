/*
 * Holds a trading period's date, start and end times, identifier and default flag as plain
 * settable properties.
 */
using System;

namespace JalvaDor
{
    /// <summary>
    /// Contains information about the TradePeriod.
    /// </summary>	
    public class TradePeriodInfo
    {
        /// <summary>
        /// Starts every date at DateTime.MinValue and Id at an empty string rather than null, so a
        /// new instance holds no null reference.
        /// </summary>
        public TradePeriodInfo()
        {
            Date = DateTime.MinValue;
            StartPeriod = DateTime.MinValue;
            EndPeriod = DateTime.MinValue;
            Id = string.Empty;
            IsDefault = false;
        }

        #region Public Properties

        public DateTime Date { get; set; }

        public DateTime EndPeriod { get; set; }

        public string Id { get; set; }

        public bool IsDefault { get; set; }

        public DateTime StartPeriod { get; set; }

        #endregion Public Properties
    }
}
