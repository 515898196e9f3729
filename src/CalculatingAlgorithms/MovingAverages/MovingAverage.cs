using System;
using JalvaDor.CalculatingAlgorithms.Indicators;

namespace JalvaDor.CalculatingAlgorithms.MovingAverages
{
    /// <summary>
    /// Represents the Simple moving average.
    /// </summary>
    public class SimpleMovingAverage : MovingAverageBase
    {
        /// <summary>
        /// The moving average long desciption.
        /// </summary>
        public override string LabelMovingAverageType { get { return CultureResource.SIMPLE_MOVING_AVERAGE_LABEL; } }
        /// <summary>
        /// The moving average type.
        /// </summary>
        public override MovingAverageType Type { get { return MovingAverageType.Simple; } }
        /// <summary>
        /// The moving average short desciption.
        /// </summary>
        public override string ShortLabelDescription { get { return CultureResource.MOVING_AVERAGE_ABREV_SIMPLE; } }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="periods">Sets the Periods of CalculatingAlgorithm.</param>
        /// <param name="shift">Sets the shift of CalculatingAlgorithm.</param>
        public SimpleMovingAverage(int periods = 1, double shift = .0)
            : base(periods, shift)
        {

        }
        /// <summary>
        /// The factor a study applies to the average's values (the volatility stops keep theirs
        /// beside their periods).
        /// </summary>
        public double Multiplier { get; set; }
        /// <summary>
        /// Calculate a formula for this period. If data is not ready, will return Double.NaN.
        /// </summary>
        /// <param name="indexSerie">Position of serie to calculate.</param>
        /// <returns>Value of calculation for this period.</returns>
        protected override double CalculateFormula(int indexSerie)
        {
            double r = double.NaN;
            double item;
            int periodValidCount = 0;
            int count = 0;

            while (indexSerie >= count)
            {
                item = Source[indexSerie - count];
                if (!double.IsNaN(item))
                {
                    // r starts as NaN, so the first valid value must replace it rather than add to
                    // it, since NaN plus anything stays NaN.
                    if (double.IsNaN(r))
                        r = item;
                    else
                        r += item;
                    periodValidCount++;
                }
                count++;

                // Stop once Periods valid values are summed. NaN entries are skipped and don't
                // count, so the backward walk can span more than Periods positions. For example,
                // with Periods 3 and values 2, NaN, 4, 6 ending at indexSerie, it sums 6+4+2 over
                // four positions.
                if (periodValidCount >= Periods)
                    break;
            }

            if (double.IsNaN(r) || periodValidCount <= 0)
                return double.NaN;

            // Fewer valid values than Periods before the start of the series means the data is not
            // ready, so no partial average is returned.
            if (periodValidCount != Periods)
                return double.NaN;

            r /= periodValidCount;

            return r;
        }
    }
    /// <summary>
    /// Represents the weighted moving average.
    /// </summary>
    public  class WeightedMovingAverage : MovingAverageBase
    {
         private BasePosition.ChartPoint ant = new BasePosition.ChartPoint();
        /// <summary>
        /// The moving average long desciption.
        /// </summary>
        public override string LabelMovingAverageType { get { return CultureResource.WEIGHTED_MOVING_AVERAGE_LABEL; } }
        /// <summary>
        /// The moving average type.
        /// </summary>
        public override MovingAverageType Type { get { return MovingAverageType.Weighted; } }
        /// <summary>
        /// The moving average short desciption.
        /// </summary>
        public override string ShortLabelDescription { get { return CultureResource.MOVING_AVERAGE_ABREV_WEIGHTED; } }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="periods">Sets the Periods of CalculatingAlgorithm.</param>
        /// <param name="shift">Sets the shift of CalculatingAlgorithm.</param>
        public WeightedMovingAverage(int periods = 1, double shift = .0)
            : base(periods, shift)
        {
         
        }
        /// <summary>
        /// Calculating all rules for calculating observer.
        /// </summary>
        protected override void OnCalculating()
        {
            // The divisor in ant.Tag is recomputed from Periods before each calculation, so
            // CalculateFormula depends on OnCalculating running first.
            ant.Tag = Periods * (Periods + 1) / 2;
        }
        /// <summary>
        /// Calculate a formula for this period. If data is not ready, will return Double.NaN.
        /// </summary>
        /// <param name="indexSerie">Position of serie to calculate.</param>
        /// <returns>Value of calculation for this period.</returns>
        protected override double CalculateFormula(int indexSerie)
        {
            double r = double.NaN;
            int w = 1;
            // The walk goes forward from the oldest position in the window. If that position is
            // before the series start, the result is NaN.
            int index = indexSerie - (Periods - 1); //inicio
            while (true)
            {
                int count = Source.Count;
                if (index < 0)
                    return double.NaN;
                if (index >= count)
                    break;

                double val = Source[index];

                if (!double.IsNaN(val))
                {
                    if (double.IsNaN(r))
                    {
                        // Weights run from 1 for the oldest valid value to Periods for the newest.
                        // For example, with Periods 3, values 2, 4, 6 give 2*1 + 4*2 + 6*3 = 28.
                        r = val * w;
                    }
                    else
                    {
                        r += val * w;
                    }

                    // The weight advances only on valid values, so NaN entries consume no weight.
                    // The walk may then run past indexSerie, up to Source.Count.
                    w++;
                }

                index++;

                if (w > Periods)
                {
                    break;
                }
            }

            // w ends at Periods + 1 only when exactly Periods valid values were weighted.
            // Otherwise the series ran out, and NaN is returned.
            if (w != Periods + 1)
                return double.NaN;

            r /= ant.Tag;
            
            return r;
        }
    }
}
