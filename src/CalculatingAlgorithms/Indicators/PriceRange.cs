/*
 * Computes, for each index, the high value minus the low value from two adapted price series.
 * SetSource wires both series, ProcessCalculation fills every index, and ProcessUpdating
 * recomputes a single index. The high series is the base class Source itself, so the two share
 * state.
 */
namespace JalvaDor.CalculatingAlgorithms.Indicators
{
    /// <summary>
    /// Caclulating algorithm for simple price range.
    /// </summary>
    /// <remarks>
    /// PriceRange = HighPrice - LowPrice.
    /// </remarks>
    public class PriceRange : CalculatingAlgorithmBase
    {
        /// <summary>
        /// Only the low series needs its own field, because the high series is stored in the base
        /// Source.
        /// </summary>
        private DoubleAdapterList lowValueSource;

        /// <summary>
        /// Gets or sets HighPrice data source.
        /// </summary>
        public DoubleAdapterList HighValueSource
        {
            // This property is an alias for Source, so setting either one replaces the other.
            get { return this.Source; }
            set { this.Source = value; }
        }
        /// <summary>
        /// Gets or sets LowPrice data source.
        /// </summary>
        public DoubleAdapterList LowValueSource
        {
            get { return this.lowValueSource; }
            set { this.lowValueSource = value; }
        }

        /// <summary>
        /// Creates instance of <see cref="PriceRange"/> indicator.
        /// </summary>
        public PriceRange()
        {
            this.HighValueSource = new DoubleAdapterList();
            this.LowValueSource = new DoubleAdapterList();
        }

        /// <summary>
        /// Sets High/Low price data source.
        /// </summary>
        /// <param name="highValues">High Price data.</param>
        /// <param name="lowValues">Low Price data.</param>
        public void SetSource(ISeriesDataAccess highValues, ISeriesDataAccess lowValues)
        {
            // Recreates an adapter if a caller set the property to null, so SetSource always has a
            // list to wire.
            if (this.HighValueSource == null)
                this.HighValueSource = new DoubleAdapterList();
            this.HighValueSource.SetSource(highValues);

            if (this.LowValueSource == null)
                this.LowValueSource = new DoubleAdapterList();
            this.LowValueSource.SetSource(lowValues);
        }

        protected override void ProcessCalculation(short points)
        {
            // The loop runs over the high series count, and IsValid requires the low series to
            // have the same count.
            int count = this.Source.Count;
            for (int i = 0; i < count; i++)
            {
                this.Insert(i, this.GetCalculatedValue(i));
            }
        }

        protected override void ProcessUpdating(int sourceIndex)
        {
            // An update touches only the given index and leaves the others as they are.
            this.Insert(sourceIndex, this.GetCalculatedValue(sourceIndex));
        }

        protected override bool IsValid()
        {
            // Source and HighValueSource are the same list, so this really checks that both lists
            // are non-null and have equal counts.
            return this.Source != null
                && this.HighValueSource != null
                    && this.LowValueSource != null
                        && this.Source.Count == this.HighValueSource.Count
                            && this.Source.Count == this.LowValueSource.Count;
        }

        private double GetCalculatedValue(int index)
        {
            // A negative index returns 0 and reads neither list.
            if (index < 0)
                return 0;

            double valueToReturn;
            double high = this.HighValueSource[index];
            double low = this.LowValueSource[index];
            // For example, a high of 105.5 and a low of 101.0 give 4.5; a low above the high gives
            // a negative result.
            valueToReturn = high - low;
            return valueToReturn;
        }
    }
}
