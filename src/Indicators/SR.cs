namespace JalvaDor.Indicators
{
    /// <summary>
    /// Descriptions of the studies' parameters, by their keys in the library's captions.
    /// </summary>
    internal static class SR
    {
        public static string SmoothingMethodDescription
        {
            get { return CultureResource.ResourceManager.GetString("SMOOTHING_METHOD_DESCRIPTION", CultureResource.Culture); }
        }
    }
}
