using System;

namespace JalvaDor.CalculatingAlgorithms.Indicators
{
    /// <summary>
    /// This algorithms calculates the True Range.
    /// </summary>
    public class TrueRange : CalculatingAlgorithmBase
    {
        #region -- Properties --

        /// <summary>
        /// Gets or sets the high value source.
        /// </summary>
        /// <value>The high value source.</value>
        public DoubleAdapterList HighValueSource
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the low value source.
        /// </summary>
        /// <value>The low value source.</value>
        public DoubleAdapterList LowValueSource
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the calculation mode.
        /// </summary>
        /// <value>The calculation mode.</value>
        public PercentageOrAbsolute CalculationMode
        {
            get;
            set;
        }
        #endregion

        #region -- Setup --

        /// <summary>
        /// Initializes a new instance of the <see cref="TrueRange"/> class.
        /// </summary>
        public TrueRange()
        {
            this.HighValueSource = new DoubleAdapterList();
            this.LowValueSource = new DoubleAdapterList();
            this.CalculationMode = PercentageOrAbsolute.Absolute;
        }
        #endregion

        #region -- Methods --

        /// <summary>
        /// Processes the calculation.
        /// </summary>
        /// <param name="points">The points.</param>
        protected override void ProcessCalculation(short points)
        {
            // The loop starts at 1 because bar 0 has no previous close.
            for (int i = 1; i < this.Source.Count; i++)
            {
                this.Insert(i - 1, this.GetCalculatedValue(i));
            }
        }

        /// <summary>
        /// Processes the updating.
        /// </summary>
        /// <param name="sourceIndex">Index of the source.</param>
        protected override void ProcessUpdating(int sourceIndex)
        {
            if (sourceIndex >= 1)
            {
                // Stored values are shifted down by one relative to the source, because bar 0
                // produces no value.
                this.Insert(sourceIndex - 1, this.GetCalculatedValue(sourceIndex));
            }
        }

        /// <summary>
        /// Determines whether this instance is valid.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </returns>
        protected override bool IsValid()
        {
            if (this.Source != null)
            {
                if (this.HighValueSource != null)
                {
                    if (this.LowValueSource != null)
                    {
                        // All three series must have the same length, because every index is used
                        // to read each of them.
                        if (this.Source.Count == this.HighValueSource.Count)
                        {
                            return this.Source.Count == this.LowValueSource.Count;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the calculated value.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private double GetCalculatedValue(int index)
        {
            double tr = 0.0;

            // The high and low come from the current bar, but the close is taken from the bar
            // before, so index must be at least 1.
            double low = this.LowValueSource[index];
            double high = this.HighValueSource[index];
            double close = this.Source[index - 1];

            // The true range is the largest of high - low, |high - previous close| and |low -
            // previous close|; with high 12, low 10 and previous close 13 it is 3.
            tr = Math.Max(high - low, Math.Abs(high - close));
            tr = Math.Max(tr, Math.Abs(low - close));

            if (this.CalculationMode == PercentageOrAbsolute.Percentage)
            {
                // In percentage mode the range is divided by the current bar's source value, so a
                // range of 3 on a value of 150 gives 2. A source value of zero produces infinity
                // or NaN.
                tr = (tr / this.Source[index]) * 100.0;
            }

            return tr;
        }
        #endregion
    }
}
