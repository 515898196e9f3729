using System;

namespace JalvaDor.Data
{
    /// <summary>
    /// Shared settings of the indicator calculations.
    /// </summary>
    public static class IndicatorsBaseParameters
    {
        /// <summary>
        /// Shortest time between two reference values of the beta and correlation returns.
        /// </summary>
        public static readonly TimeSpan rateElder = TimeSpan.FromDays(1);
    }
}
