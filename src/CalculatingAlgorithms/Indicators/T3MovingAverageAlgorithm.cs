using JalvaDor.CalculatingAlgorithms.MovingAverages;

namespace JalvaDor.CalculatingAlgorithms.Indicators
{
    public partial class T3MovingAverageAlgorithm : CalculatingAlgorithmBase
    {
        private int periods;
        private double factorV;

        #region -- Properties --

        /// <summary>
        /// Gets or sets the periods.
        /// </summary>
        public int Periods
        {
            get { return this.periods; }
            set
            {
                if (this.periods != value)
                {
                    this.periods = value;
                    this.firstGD.Periods = value;
                    this.secondGD.Periods = value;
                    this.thirdGD.Periods = value;

                    // Changing any parameter clears the cached results of all three stages, so
                    // stale values are never mixed with new settings.
                    this.Reset();
                }
            }
        }

        /// <summary>
        /// Gets or sets the factor v.
        /// </summary>
        public double FactorV
        {
            get { return this.factorV; }
            set
            {
                if (this.factorV != value)
                {
                    this.factorV = value;
                    this.firstGD.VFactor = value;
                    this.secondGD.VFactor = value;
                    this.thirdGD.VFactor = value;

                    this.Reset();
                }
            }
        }

        /// <summary>
        /// Gets or sets the calculation method.
        /// </summary>
        public MovingAverageType CalculationMethod
        {
            get { return this._method; }
            set
            {
                if (_method != value)
                {
                    this._method = value;
                    this.firstGD.Method = value;
                    this.secondGD.Method = value;
                    this.thirdGD.Method = value;

                    this.Reset();
                }
            }
        }

        /// <summary>
        /// Gets the index difference.
        /// </summary>
        /// <value>The index difference.</value>
        private int indexDifference
        {
            // Each of the three chained stages drops Periods - 1 values twice, so the final output
            // starts (Periods - 1) * 6 bars after the source; with Periods = 5 that is 24.
            get { return (this.Periods - 1) * 6; }
        }
        #endregion

        #region -- Setup --

        /// <summary>
        /// Initializes a new instance of the <see cref="T3MovingAverageAlgorithm"/> class.
        /// </summary>
        /// <param name="periods">The periods.</param>
        /// <param name="method">The method.</param>
        public T3MovingAverageAlgorithm(int periods, MovingAverageType method)
        {
            this.periods = periods;
            this.factorV = 0.7;
            this._method = method;

            // All three stages start with a factor of 0.7, matching the factorV field.
            this.firstGD = new GeneralizedDEMA(periods, 0.7, method);
            this.secondGD = new GeneralizedDEMA(periods, 0.7, method);
            this.thirdGD = new GeneralizedDEMA(periods, 0.7, method);
            this.inputSeriesAdapter = new DoubleAdapterList();
        }
        #endregion

        #region -- Methods --

        /// <summary>
        /// Resets this instance.
        /// </summary>
        public void Reset()
        {
            // The base state is cleared before the stages, so this list and the chain start empty
            // together.
            base.Reset();
            base.Clear();
            this.firstGD.Reset();
            this.secondGD.Reset();
            this.thirdGD.Reset();
        }

        /// <summary>
        /// Sets the source T3.
        /// </summary>
        /// <param name="mainSeries">The main series.</param>
        public void SetSourceT3(ISeriesDataAccess mainSeries)
        {
            base.SetSource(mainSeries);
            this.inputSeriesAdapter.SetSource(mainSeries);

            // The stages must be wired in this order: the first reads the raw prices and each
            // later one reads the previous stage's output, giving the triple smoothing.
            this.firstGD.SetSourceGD(this.inputSeriesAdapter);
            this.secondGD.SetSourceGD(this.firstGD.CalculatedValues);
            this.thirdGD.SetSourceGD(this.secondGD.CalculatedValues);
        }

        /// <summary>
        /// Gets the value on the specified index.
        /// </summary>
        /// <param name="mainSeriesIndex">Index of the main series. Uses source series index.</param>
        /// <returns></returns>
        public double GetValueByMainSeriesIndex(int mainSeriesIndex)
        {
            // Converts a source-series index to this list's index by subtracting the lag; with
            // Periods = 5, source index 30 reads stored value 6.
            return this[mainSeriesIndex - this.indexDifference];
        }

        /// <summary>
        /// Processes the calculation.
        /// </summary>
        /// <param name="points">The points.</param>
        protected override void ProcessCalculation(short points)
        {
            // The stages update in chain order, because each one reads the values the previous
            // stage has just produced.
            this.firstGD.UpdateValues(false);
            this.secondGD.UpdateValues(false);
            this.thirdGD.UpdateValues(false);

            // The final stage's values are copied position by position, so index 0 here matches
            // the final stage's first value and not the source's first bar.
            for (int i = 0; i < this.thirdGD.CalculatedValues.Count; i++)
            {
                this.Insert(i, this.thirdGD.CalculatedValues[i]);
            }
        }

        /// <summary>
        /// Processes the updating.
        /// </summary>
        /// <param name="sourceIndex">Index of the source.</param>
        protected override void ProcessUpdating(int sourceIndex)
        {
            this.firstGD.UpdateValues(true);
            this.secondGD.UpdateValues(true);
            this.thirdGD.UpdateValues(true);

            // The final stage's output is shifted by the full lag, so its position is the source
            // index minus indexDifference.
            int index = sourceIndex - this.indexDifference;

            this.Insert(index, this.thirdGD.CalculatedValues[index]);
        }
        #endregion
    }
}
