using System;

namespace JalvaDor.Serialization.DataObjects
{
    /// <summary>
    /// The constructor from a line-study point, apart so that the saved form builds without the
    /// chart's line studies.
    /// </summary>
    public partial class ChartPoint
    {
        /// <summary>
        /// Copies the line-study point's date and price into this record.
        /// </summary>
        public ChartPoint(JalvaDor.LineStudies.ChartPoint value)
        {
            // Rebuilding from Ticks keeps the instant but gives the copy DateTimeKind.Unspecified.
            XDateTime = new DateTime(value.XDateTime.Ticks);
            YPrice = value.YPrice;
        }
    }
}
