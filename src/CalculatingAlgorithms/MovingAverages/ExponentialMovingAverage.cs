using System;
using System.ComponentModel;
using System.Windows;

namespace JalvaDor.CalculatingAlgorithms.MovingAverages
{
    /// <summary>
    /// class that represent exponential moving average
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ExponentialMovingAverage : MovingAverageBase
    {
        double _percentage;
        double _initial;

        /// <summary>
        /// Returns the label to be displayed
        /// </summary>
        public override string LabelMovingAverageType
        {
            get { return CultureResource.EXPONENTIAL_MOVING_AVERAGE_LABEL; }
        }

        /// <summary>
        /// Returns the moving average type
        /// </summary>
        public override MovingAverageType Type
        {
            get { return MovingAverageType.Exponential; }
        }

        /// <summary>
        /// Returns the short description to show it in the name text box of the SME dialog
        /// </summary>
        public override string ShortLabelDescription
        {
            get { return CultureResource.MOVING_AVERAGE_ABREV_EXPONENTIAL; }
        }

        /// <summary>
        /// Initialize a new instance of <c>JalvaDor.CalculatingAlgorithms.MovingAverages.ExponentialMovingAverage</c> class
        /// </summary>
        /// <param name="periods">Number of periods</param>
        /// <param name="shift">Amount of shift to make in the resultant series</param>
        public ExponentialMovingAverage(
            int periods = 1,
            double shift = 0.0)
            : base(periods, shift)
        {            
           // NaN until a seed is available; the percentage of 1 is replaced before any
           // calculation.
           _initial = double.NaN;
           _percentage = 1;            
        }
        
        /// <summary>
        /// Method to be called when the calculation starts to do any required action
        /// </summary>
        protected override void OnCalculating()
        {
            base.OnCalculating();
          
            // Seeds the series with the simple average of the first Periods prices, like the
            // damped average, so both start from the same value.
            var smaInitializer = new SimpleMovingAverage(Periods);
            smaInitializer.Source = Source;
            
            smaInitializer.Calculate(1);

            if (smaInitializer.Count > 0)
            {
                _initial = smaInitializer[0];
            }

            // Smoothing factor 2 / (Periods + 1); with Periods 9 it is 0.2, so each new price
            // weighs 20% and the previous average 80%.
            _percentage = 2.0 / (Periods + 1);  
        }

        /// <summary>
        /// Calculates the formula to insert/update the value
        /// </summary>
        /// <param name="indexSerie">Index of the serie in the <c>JalvaDor.Framework.Series.TimeSerie</c>
        /// to calculate its correspondent value</param>
        /// <returns>Returns the result of the operation</returns>
        protected override double CalculateFormula(int indexSerie)
        {
            double last = double.NaN;
                                 
            double price = Source[indexSerie];

            // Non-numeric prices yield NaN and leave the running average unchanged.
            if (!price.IsNumber())
                return double.NaN;

            // The first output is the seed, returned even when it is still NaN.
            if (Count == 0)
                return _initial;
            else
                last = this[Count - 1];  
   
            // On an update of the last value the step is rebuilt from the value before it, so
            // repeated updates of the same bar give the same result instead of drifting.
            if (!CanInsertNewValue)
            {
                if (Count == 1)
                {
                    OnCalculating();
                    return _initial;
                }
                last = this[Count - 2];
            }

            // With factor 0.2, price 15 and previous 10 this gives 3 + 8 = 11.
            return price * _percentage + last * (1 - _percentage);       
        }

    }
}
