using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace JalvaDor.CalculatingAlgorithms.MovingAverages
{
    /// <summary>
    /// class that represent damped moving average
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DampedMovingAverage : MovingAverageBase
    {
        /// <summary>
        /// Returns the label to be displayed
        /// </summary>
        public override string LabelMovingAverageType
        {
            get { return CultureResource.DAMPED_MOVING_AVERAGE_LABEL; }
        }

        /// <summary>
        /// Returns the moving average type
        /// </summary>
        public override MovingAverageType Type
        {
            get { return MovingAverageType.Damped; }
        }

        /// <summary>
        /// Returns the short description to show it in the name text box of the SME dialog
        /// </summary>
        public override string ShortLabelDescription
        {
            get { return CultureResource.MOVING_AVERAGE_ABREV_DAMPED; }
        }

        /// <summary>
        /// Initialize a new instance of <c>JalvaDor.CalculatingAlgorithms.MovingAverages.DampedMovingAverage</c>class
        /// </summary>
        /// <param name="periods">Number of periods</param>
        /// <param name="shift">Amount of shift to make in the resultant series</param>
        public DampedMovingAverage(
            int periods = 1,
            double shift = 0.0)
            : base(periods, shift)
        {
            // Stays NaN when the source holds too few values for a simple average, so the first
            // result is then NaN.
            _simpleMovingAverageValue = double.NaN;
        }

        /// <summary>
        /// Method to be called when the calculation starts to do any required action
        /// </summary>
        protected override void OnCalculating()
        {
            base.OnCalculating();             

            // The first value of the series is seeded with a simple average of the first Periods
            // prices, computed once per calculation run.
            SimpleMovingAverage smaInitializer = new SimpleMovingAverage(Periods);
            smaInitializer.Source = Source;                     
            smaInitializer.Calculate(1);

            if (smaInitializer.Count > 0)
            {
                _simpleMovingAverageValue = smaInitializer[0];
            }

        }

        /// <summary>
        /// Calculates the formula to insert/update the value
        /// </summary>
        /// <param name="indexSerie">Index of the serie in the <c>JalvaDor.Framework.Series.TimeSerie</c>
        /// to calculate its correspondent value</param>
        /// <returns>Returns the result of the operation</returns>
        protected override double CalculateFormula(int indexSerie)
        {
            double value = double.NaN;               

            double x = Source[indexSerie];
 
            // Non-numeric prices produce NaN without touching the running value.
            if (!x.IsNumber())
                return double.NaN;

            // The first output is the seed itself, not a damped step, so the recursion starts from
            // the simple average.
            if (Count == 0)
                return _simpleMovingAverageValue;
            else
                value = this[Count - 1];              

            // When the last value is being updated rather than appended, the previous value comes
            // from the one before it, so an update never compounds on its own earlier result.
            if (!CanInsertNewValue)
            {
                if (Count == 1)
                {
                    OnCalculating();
                    return _simpleMovingAverageValue;
                }
                value = this[Count - 2];
            }
            
            // Each step keeps (Periods - 1) / Periods of the previous value; with Periods 4,
            // previous 10 and price 14 it gives (30 + 14) / 4 = 11.
            return (value * (Periods - 1) + x) / Periods;
        }


    }
}
