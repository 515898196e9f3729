/*
 * Limits edge interpolation for an ordinary series to the line chart type; other series types keep
 * empty edge points.
 */
using System.Windows;

namespace JalvaDor
{
    public class SeriesDataPaint : BaseDataPaint<Series>
    {
        public SeriesDataPaint(Series series)
            : base(series)
        {
        }
        /// <summary>
        /// Only a series drawn as a line gets edge points.
        /// </summary>
        public override void InterpolatePoints()
        {
            if (_series.SeriesType == SeriesTypeEnum.stLineChart)
            {
                base.InterpolatePoints();
            }
        }
        protected override ChartDataPoint InterpolatePoint(ChartDataPoint mainPoint, ChartDataPoint dependentPoint)
        {
            if (_series.SeriesType == SeriesTypeEnum.stLineChart)
            {
                return base.InterpolatePoint(mainPoint, dependentPoint);
            }
            // Non-line series get an empty point, so GetPoint finds a value at the view edges only
            // where the series has its own.
            return ChartDataPoint.NullPoint;
        }
    }
}
