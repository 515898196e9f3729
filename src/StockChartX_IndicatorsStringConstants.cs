namespace JalvaDor
{
    /// <summary>
    /// Texts the studies' parameters share, by their keys in the library's captions.
    /// </summary>
    public static class StockChartX_IndicatorsStringConstants
    {
        public static string SMOOTHING_PARAMETERS_GROUP
        {
            get { return CultureResource.ResourceManager.GetString("SMOOTHING_PARAMETERS_GROUP", CultureResource.Culture); }
        }

        public static string SMOOTHING_MOVING_AVERAGE
        {
            get { return CultureResource.ResourceManager.GetString("SMOOTHING_MOVING_AVERAGE", CultureResource.Culture); }
        }
    }
}
