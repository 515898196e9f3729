using System.Windows;

namespace JalvaDor
{
    public static partial class Utils
    {
        /// <summary>
        /// The height the element is laid out at (its set height until it is).
        /// </summary>
        public static double GetValidHeight(FrameworkElement element)
        {
            if (element.ActualHeight > 0 || double.IsNaN(element.Height))
            {
                return element.ActualHeight;
            }

            return element.Height;
        }

        public static double GetValidWidth(FrameworkElement element)
        {
            if (element.ActualWidth > 0 || double.IsNaN(element.Width))
            {
                return element.ActualWidth;
            }

            return element.Width;
        }

        /// <summary>
        /// A ratio as a level's caption, to three decimals.
        /// </summary>
        public static string FormateToStringAppo(double value)
        {
            return value.ToString("0.000");
        }

        public static bool IsHistogram(SeriesTypeEnum seriesType)
        {
            return seriesType == SeriesTypeEnum.stHistogram || seriesType == SeriesTypeEnum.stHistogramUpDown;
        }
    }
}
