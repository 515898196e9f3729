namespace JalvaDor.PriceStyles
{
    /// <summary>
    /// Texts of the volume's moving average (its caption, description and line), by their keys in
    /// the library's captions; where a key has no caption the parameter keeps its own texts.
    /// </summary>
    public static class PriceStyleParams
    {
        public static string MovingAverageLineColor
        {
            get { return CultureResource.ResourceManager.GetString("MovingAverageLineColor", CultureResource.Culture); }
        }

        public static string MovingAverageText
        {
            get { return CultureResource.ResourceManager.GetString("MovingAverageText", CultureResource.Culture); }
        }

        public static string ConvertToChartId
        {
            get { return CultureResource.ResourceManager.GetString("ConvertToChartId", CultureResource.Culture); }
        }
    }
}
