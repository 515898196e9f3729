namespace JalvaDor
{
    /// <summary>
    /// Short texts the studies' labels begin with, by their keys in the library's captions.
    /// </summary>
    public static class StockChartX_IndicatorsShortcuts_Resources
    {
        public static string LABEL_FOR_PANEL_SHORCUT
        {
            get { return CultureResource.ResourceManager.GetString("LABEL_FOR_PANEL_SHORCUT", CultureResource.Culture); }
        }
    }
}
