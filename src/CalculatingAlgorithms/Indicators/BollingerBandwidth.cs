namespace JalvaDor.CalculatingAlgorithms.Indicators
{
    /// <summary>
    /// Bollinger Bandwidth
    /// </summary>
    public partial class BollingerBandwidth : CalculatingAlgorithmBase
    {
        /// <summary>
        /// Gets or sets the multiplier.
        /// </summary>
        public double Multiplier
        {
            get
            {
                return _bollingerBands.Multiplier;
            }
            set
            {
                // Changing a parameter forwards it to the inner bands and then resets this series,
                // so stale widths are not kept. Setting the same value again does nothing.
                if (_bollingerBands.Multiplier != value)
                {
                    _bollingerBands.Multiplier = value;
                    Reset();
                }
            }
        }

        /// <summary>
        /// Gets or sets the periods.
        /// </summary>
        public int Periods
        {
            get
            {
                return _bollingerBands.Periods;
            }
            set
            {
                if (_bollingerBands.Periods != value)
                {
                    _bollingerBands.Periods = value;
                    Reset();
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of the moving average.
        /// </summary>
        /// <value>
        /// The type of the moving average.
        /// </value>
        public MovingAverageType MovingAverageType
        {
            get
            {
                return _bollingerBands.MovingAverageType;
            }
            set
            {
                if (_bollingerBands.MovingAverageType != value)
                {
                    _bollingerBands.MovingAverageType = value;
                    Reset();
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BollingerBandwidth"/> class.
        /// </summary>
        public BollingerBandwidth()
        {
            // Widths are produced only through the ValueUpdated handler, so this subscription must
            // be in place before any calculation runs.
            _bollingerBands = new BollingerBands();
            _bollingerBands.ValueUpdated += BollingerBands_ValueUpdated;
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            // Both this series and the inner bands are cleared, so indices stay aligned on the
            // next run.
            _bollingerBands.Clear();
        }

        /// <summary>
        /// Processes the calculation.
        /// </summary>
        ///   <param name="points">The point.</param>
        protected override void ProcessCalculation(short points)
        {
            // The inner bands must see the current source before they calculate. The points
            // argument is ignored and the maximum is always requested.
            _bollingerBands.Source = Source;
            _bollingerBands.Calculate(short.MaxValue);
        }

        /// <summary>
        /// Processes the updating.
        /// </summary>
        ///   <param name="sourceIndex">Index of the source.</param>
        protected override void ProcessUpdating(int sourceIndex)
        {
            // Updates are delegated wholesale. Each point the bands change raises ValueUpdated,
            // which refreshes the matching width.
            _bollingerBands.Source = Source;
            _bollingerBands.Update();
        }

        /// <summary>
        /// Handles the ValueUpdated event of the BollingerBands control.
        /// </summary>
        /// <param name="args">The args.</param>
        private void BollingerBands_ValueUpdated(UpdateItemEventArgs args)
        {
            var index = args.Index;
            // Width is (upper - lower) / middle. For example upper 110, lower 90 and average 100
            // give 0.2. A zero average yields infinity or NaN rather than an exception.
            var value = (_bollingerBands.UpperBand[index] - _bollingerBands.LowerBand[index]) / _bollingerBands[index];

            // The handler reuses the bands' internal index, so both series share the same
            // indexing.
            Insert(index, value);
        }
    }
}
