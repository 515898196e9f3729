namespace JalvaDor
{
    public static class StockChartXConstants
    {
        /// <summary>
        /// Shown in the info panels where a row has no value.
        /// </summary>
        public const string NoValue = "-";
    }
}
