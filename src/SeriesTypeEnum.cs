namespace JalvaDor
{
    /// <summary>
    /// Values follow declaration order, with stUnknown last.
    /// </summary>
    public enum SeriesTypeEnum
    {
        stCandleChart,
        stHollowCandleChart,
        stStockBarChart,
        stStockBarChartHLC,
        stLineChart,
        stHistogram,
        stHistogramUpDown,
        stVolumeChart,
        stStairLowerUp,
        stCollectBidStandardChart,
        stIndicator,
        stCross,
        stDash,
        stUnknown
    }
}
