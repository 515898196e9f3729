/*
 * Computes Bollinger bands on top of an inner StandardDeviation series, which holds the
 * multiplier, moving-average type and period count that the properties expose. Changing any of
 * these settings resets this series. Before its own calculate or update pass, the inner series
 * gets the same Source and is computed first. Each source index is then mapped to the inner
 * series' index. The moving average at that index becomes this series' value, and average plus or
 * minus the inner series' value there goes into the upper and lower band lists.
 */
using System;
using System.Collections.Generic;
using JalvaDor.Framework.Extensions;

namespace JalvaDor.CalculatingAlgorithms.Indicators
{
    /// <summary>
    /// Bollinger Bands
    /// </summary>
    public class BollingerBands : CalculatingAlgorithmBase
    {
        #region Private Fields

        /// <summary>
        /// Lower band values, kept at the same index as this series' own values; written only in
        /// ProcessUpdating.
        /// </summary>
        private readonly IList<double> _lowerBandValues;

        /// <summary>
        /// Supplies the settings, the moving average and the deviation value for every point, so it
        /// must be computed before this series processes a point.
        /// </summary>
        private StandardDeviation _standardDeviationSeries;

        private readonly IList<double> _upperBandValues;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the multiplier.
        /// </summary>
        public double Multiplier
        {
            get
            {
                return _standardDeviationSeries.Multiplier;
            }
            set
            {
                // Reset only runs when the value actually changes, so assigning the current value
                // keeps computed results.
                if (value != _standardDeviationSeries.Multiplier)
                {
                    _standardDeviationSeries.Multiplier = value;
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
                return _standardDeviationSeries.MovingAverageType;
            }
            set
            {
                if (value != _standardDeviationSeries.MovingAverageType)
                {
                    _standardDeviationSeries.MovingAverageType = value;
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
                return _standardDeviationSeries.Periods;
            }
            set
            {
                if (value != _standardDeviationSeries.Periods)
                {
                    _standardDeviationSeries.Periods = value;
                    Reset();
                }
            }
        }

        /// <summary>
        /// Gets the upper band.
        /// </summary>
        public IList<double> UpperBand
        {
            get
            {
                return _upperBandValues;
            }
        }

        /// <summary>
        /// Gets the lower band.
        /// </summary>
        public IList<double> LowerBand
        {
            get
            {
                return _lowerBandValues;
            }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="BollingerBands"/> class.
        /// </summary>
        public BollingerBands() : base()
        {                      
            _upperBandValues = new List<double>();
            _lowerBandValues = new List<double>();
            // Defaults: 20 periods, a multiplier of 2 and a simple moving average.
            _standardDeviationSeries = new StandardDeviation
            {
                Multiplier = 2,
                MovingAverageType = MovingAverageType.Simple,
                Periods = 20
            };
        }

        #endregion

        public override void OnPreviousCalculate()
        {
            base.OnPreviousCalculate();
            // Source is assigned on every pass so the inner series always reads the same data as
            // this one, then it is fully calculated before ProcessCalculation reads from it.
            _standardDeviationSeries.Source = Source;
            _standardDeviationSeries.Calculate(short.MaxValue);
        }

        public override void OnPreviousUpdate(int sourceIndex)
        {
            base.OnPreviousUpdate(sourceIndex);
            _standardDeviationSeries.Source = Source;
            // The inner series is updated before this series' own update, so its value at the
            // updated index is current when ProcessUpdating reads it.
            _standardDeviationSeries.Update();
        }

        #region AlgorithmBase Implementation

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            _standardDeviationSeries.Clear();
            // The band lists are cleared with the base values so their indexes stay aligned.
            UpperBand.Clear();
            LowerBand.Clear();
        }

        /// <summary>
        /// Called when [dispose].
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();
            _standardDeviationSeries.Dispose();
        }

        /// <summary>
        /// Processes the calculation.
        /// </summary>
        ///   <param name="points">The point.</param>
        protected override void ProcessCalculation(short points)
        {
            // Ignores points and runs every source index through ProcessUpdating.
            for (int i = 0; i < Source.Count; i++)
            {
                ProcessUpdating(i);
            }
        }

        /// <summary>
        /// Processes the updating.
        /// </summary>
        /// <param name="sourceIndex">Index of the source.</param>
        protected override void ProcessUpdating(int sourceIndex)
        {
            var index = _standardDeviationSeries.GetInternalIndex(sourceIndex);
            // A negative index means the inner series has no value for this source point, so
            // nothing is written.
            if (index < 0)
            {
                return;
            }

            var average = _standardDeviationSeries.GetMovingAverageValue(index);

            // Example: average 50 and inner value 4 give an upper band of 54 and a lower band of
            // 46.
            UpperBand.InsertOrUpdate(index, average + _standardDeviationSeries[index]);
            LowerBand.InsertOrUpdate(index, average - _standardDeviationSeries[index]);
            
            // The bands are written first, so code reacting to this value, such as
            // BollingerBandwidth's handler that reads both bands at the same index, finds them
            // already set.
            Insert(index, average);
        }

        #endregion
    }
}
