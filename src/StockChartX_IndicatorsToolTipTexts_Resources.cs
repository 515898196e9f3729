namespace JalvaDor
{
    /// <summary>
    /// Texts the studies' lines show as their names, by their keys in the library's captions.
    /// </summary>
    public static class StockChartX_IndicatorsToolTipTexts_Resources
    {
        public static string INDICATOR_T3_TOOLTIP_SIGNAL
        {
            get { return CultureResource.ResourceManager.GetString("INDICATOR_T3_TOOLTIP_SIGNAL", CultureResource.Culture); }
        }
    }
}
