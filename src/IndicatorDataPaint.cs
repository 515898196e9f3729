/*
 * Lets an indicator take part in edge interpolation only when its line parameters mark it as a
 * line, and fills in values only when InterpolateLine is also set.
 */
namespace JalvaDor
{
    public class IndicatorDataPaint : BaseDataPaint<Indicators.Indicator>
    {
        public IndicatorDataPaint(Indicators.Indicator indicator)
            : base(indicator)
        {
        }

        public override void InterpolatePoints()
        {

            if (_series.LineParams != null && _series.LineParams.IsLine)
            {
                base.InterpolatePoints();
            }

        }
        protected override ChartDataPoint InterpolatePoint(ChartDataPoint mainPoint, ChartDataPoint dependentPoint)
        {
            if (_series.LineParams != null && _series.LineParams.IsLine)
            {
                if (_series.LineParams.InterpolateLine)
                    return base.InterpolatePoint(mainPoint, dependentPoint);
            }
            // Any other indicator gets an empty point, so its edges have a value only where it has
            // its own.
            return ChartDataPoint.NullPoint;
        }
    }
}
