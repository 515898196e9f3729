using JalvaDor.LineStudies;

namespace JalvaDor
{
    /// <summary>
    /// The chart's drawings.
    /// </summary>
    public partial class StockChartX
    {
        /// <summary>
        /// The drawing the user selected; null while none is.
        /// </summary>
        public LineStudy LineStudySelected { get; set; }
    }
}
