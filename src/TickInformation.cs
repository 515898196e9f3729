using System;

namespace JalvaDor
{
    /// <summary>
    /// The prices, date, period ID and settlement that a Tick keeps apart from its other fields.
    /// </summary>
    public class TickInformation
    {
        public DateTime Date { get; set; }

        public double Open { get; set; }

        public double Close { get; set; }

        public double Quantity { get; set; }

        public string TradePeriodID { get; set; }

        public double Settlement { get; set; }
    }
}
