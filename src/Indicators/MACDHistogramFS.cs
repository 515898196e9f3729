/*
 * Defines an indicator whose TrueAction always returns false, so it adds no series and never calls
 * PostCalculate.
 */
namespace JalvaDor.Indicators
{
    public class MACDHistogramFS : Indicator
    {
        public MACDHistogramFS(string name, ChartPanel chartPanel) : base(name, chartPanel)
        {

            IndicatorType = IndicatorType.MACDHistogramFS;
            Init();
        }

        #region ITrueAction Member

        protected override bool TrueAction()
        {
            return false;
        }

        #endregion
    }
}
