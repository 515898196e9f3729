namespace JalvaDor
{
    /// <summary>
    /// The chart's settings that its configuration dialog edits (that area's part takes this one over).
    /// </summary>
    public partial class StockChartX
    {
        /// <summary>
        /// The trade periods are ignored: intraday markers fall on the bar of their day's start
        /// rather than of the first checked trade period.
        /// </summary>
        public bool IgnoreTradePeriods { get; set; }
    }
}
