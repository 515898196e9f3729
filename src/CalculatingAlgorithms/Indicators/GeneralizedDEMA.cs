using System;
using System.Collections.Generic;
using System.Linq;
using JalvaDor.CalculatingAlgorithms.MovingAverages;

namespace JalvaDor.CalculatingAlgorithms.Indicators
{
    /// <summary>
    /// Calculates Generalized DEMA
    /// </summary>
    public class GeneralizedDEMA
    {
        #region Fields

        /// <summary>
        /// firstMoving average object.
        /// </summary>
        private MovingAverageBase firstMovingAverage;

        /// <summary>
        /// secondMoving average object
        /// </summary>
        private MovingAverageBase secondMovingAverage;

        /// <summary>
        ///  private variable that holds the periods value.
        /// </summary>
        private int _periods;

        /// <summary>
        /// private variable that holds the moving average type.
        /// </summary>
        private MovingAverageType _method;

        /// <summary>
        /// holds the current index in calculated values.
        /// </summary>
        public int currentIndex;

        /// <summary>
        /// variable that holds the v Factor.
        /// </summary>
        private double vFactor;

        /// <summary>
        /// holds the calculated values.
        /// </summary>
        private List<double> calculatedValues;

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the periods used for average calculation.
        /// </summary>
        public int Periods
        {
            get { return this._periods; }
            set
            {
                // Both averages are rebuilt only when the value changes, which drops any source
                // set earlier; call SetSourceGD again after changing Periods.
                if (this._periods != value)
                {
                    this._periods = value;
                    this.firstMovingAverage = MovingAverageFactory.Create(this.Method, value);
                    this.secondMovingAverage = MovingAverageFactory.Create(this.Method, value);
                }
            }
        }
        /// <summary>
        /// Gets or sets the MovingAverageType
        /// </summary>
        public MovingAverageType Method
        {
            get { return this._method; }
            set
            {
                if (this._method != value)
                {
                    this._method = value;
                    // Rebuilt with the current Periods, so the order of Periods and Method
                    // assignments decides which period the factory gets first.
                    MovingAverageBase movingAverage = MovingAverageFactory.Create(value, this.Periods);
                    this.firstMovingAverage = movingAverage;
                    this.secondMovingAverage = MovingAverageFactory.Create(value, this.Periods);
                }
            }

        }

        /// <summary>
        /// Gets the calculated values.
        /// </summary>
        public List<double> CalculatedValues
        {
            get { return this.calculatedValues; }
            private set { this.calculatedValues = value; }
        }

        /// <summary>
        /// Gets or sets the V factor.
        /// </summary>
        public double VFactor
        {
            get { return vFactor; }
            set { vFactor = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// initialises the object with required values.
        /// </summary>
        /// <param name="periods">number of periods to be used.</param>
        /// <param name="vFactor">V factor value.</param>
        /// <param name="method">method.</param>
        public GeneralizedDEMA(int periods, double vFactor, MovingAverageType method)
        {
            // Periods and Method each rebuild the averages; the explicit creation below guarantees
            // both use the final method and periods together.
            this.Periods = periods;
            this.Method = method;
            this.VFactor = vFactor;
            this.firstMovingAverage = MovingAverageFactory.Create(method, periods);
            this.secondMovingAverage = MovingAverageFactory.Create(method, periods);
            this.CalculatedValues = new List<double>();
        }

        /// <summary>
        /// sets the source.
        /// </summary>
        /// <param name="source">source list.</param>
        public void SetSourceGD(IList<double> source)
        {
            this.firstMovingAverage.SetSource(source);

            // The second average runs on the first average's output, so it must be set after the
            // first and updated after it.
            this.secondMovingAverage.SetSource(this.firstMovingAverage);
        }


        /// <summary>
        /// updates the values.
        /// </summary>
        /// <param name="isUpdate">True if the last calculated value is to be recalculated, else false.</param>
        public void UpdateValues(bool isUpdate = false)
        {
            // The first average must be updated before the second, because the second reads the
            // first's values.
            this.firstMovingAverage.Update();
            this.secondMovingAverage.Update();
            // Recalculation applies only when every index up to currentIndex has produced an
            // output, so slot currentIndex - 1 exists.
            if (isUpdate && this.currentIndex > 0 && this.currentIndex == this.CalculatedValues.Count)
            {
                // The first average is offset by Periods - 1 so its point matches the second
                // average's point at the same index.
                double firstValues = this.firstMovingAverage[this.currentIndex - 1 + this.Periods - 1];
                double secondValues = this.secondMovingAverage[this.currentIndex - 1];
                // Generalized DEMA: with v = 0.7, first = 10 and second = 12, the value is 10*1.7 - 0.7*12 =
                // 8.6.
                double value = firstValues * (1 + this.VFactor) - this.VFactor * secondValues;
                this.CalculatedValues[this.currentIndex - 1] = value;
            }
            while (this.currentIndex < this.secondMovingAverage.Count)
            {
                // Only skips when Periods is below 1; with a positive period every index adds a
                // value.
                if (this.currentIndex + this.Periods - 1 >= 0)
                {
                    double firstValues = this.firstMovingAverage[this.currentIndex + this.Periods - 1];
                    double secondValues = this.secondMovingAverage[this.currentIndex];
                    double value = firstValues * (1 + this.VFactor) - this.VFactor * secondValues;
                    this.CalculatedValues.Add(value);
                }
                // currentIndex advances even when nothing is added, so later CalculatedValues can
                // lag behind it.
                this.currentIndex++;
            }
        }
        /// <summary>
        /// Clears and resets all the lists.
        /// </summary>
        public void Reset()
        {
            // All three must be cleared together, or currentIndex would point past the empty
            // CalculatedValues list.
            this.currentIndex = 0;
            this.firstMovingAverage.Reset();
            this.secondMovingAverage.Reset();
            calculatedValues.Clear();

        }
        #endregion
    }
}
