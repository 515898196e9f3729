using System.Globalization;
using System.Resources;

namespace StockChartXDevExpress
{
    /// <summary>
    /// The captions of the indicator properties form (Bars.resx).
    /// </summary>
    internal static class Bars
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager
        {
            // Built on first use. The getter does no locking, so two threads can each build one.
            get { return _resourceManager ?? (_resourceManager = new ResourceManager("StockChartXDevExpress.Bars", typeof(Bars).Assembly)); }
        }

        /// <summary>
        /// Null means ResourceManager looks strings up in the current UI culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each caption is read from the resources on every call and is null if its key is missing.
        /// </summary>
        internal static string PointsValue
        {
            get { return ResourceManager.GetString("PointsValue", Culture); }
        }

        internal static string PercentValue
        {
            get { return ResourceManager.GetString("PercentValue", Culture); }
        }

        internal static string LinePensTickness
        {
            get { return ResourceManager.GetString("LinePensTickness", Culture); }
        }

        internal static string Color
        {
            get { return ResourceManager.GetString("Color", Culture); }
        }

        internal static string ParameterDescription
        {
            get { return ResourceManager.GetString("ParameterDescription", Culture); }
        }
    }
}
