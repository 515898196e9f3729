/*
 * Computes the TRIX study: the bar-to-bar percent change of a price series smoothed three times by
 * exponential moving averages. Source chains the three averages so each smooths the previous one's
 * output, and TrueAction either recalculates the whole chain or updates only its last bar. It then
 * converts each smoothed value into a percent change against the one before. An optional extra
 * moving average of the TRIX values is drawn on top. Configuration must be applied through
 * OnConfigChanged before TrueAction, because that is where Period and the source series type are
 * set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using JalvaDor.CalculatingAlgorithms.MovingAverages;
using JalvaDor.Indicators.Parameters;

namespace JalvaDor.Indicators
{
    [ShortCut(Key.T, ModifierKeys.Control | ModifierKeys.Shift, "Ctrl+Shift+T")]
    public class Trix : Indicator
    {
        /// <summary>
        /// All three averages are created here because the Period and Source setters write to them,
        /// so they must exist before either runs.
        /// </summary>
        public Trix(string name, ChartPanel chartPanel)
            : base(name, chartPanel, CultureResource.MENU_STUDIES_TRIX)
        {
            _firstExponentialMovingAverage = new ExponentialMovingAverage();
            _secondExponentialMovingAverage = new ExponentialMovingAverage();
            TripleSmoothedAverage = new ExponentialMovingAverage();
            Init();
        }

        /// <summary>
        /// Changing the period updates all three averages and the warm-up offset together, so the
        /// index mapping in TrueAction stays in step with the averages.
        /// </summary>
        private int Period
        {
            get { return _period; }
            set
            {
                if (value != _period)
                {
                    _period = value;
                    // The offset is 3*(period-1)+2; for period 14 that is 41.
                    _indexDifference = 3 * (value - 1) + 2;                    
                    _secondExponentialMovingAverage.Periods = _firstExponentialMovingAverage.Periods = TripleSmoothedAverage.Periods = value;
                }
            }
        }

        private SeriesTypeOHLC _previousSeriesTypeSource;
        private int _indexDifference;

        private ExponentialMovingAverage _firstExponentialMovingAverage;

        private ExponentialMovingAverage _secondExponentialMovingAverage;

        private ISeriesDataAccess _source;

        private int _period;

        private ExponentialMovingAverage TripleSmoothedAverage { get; set; }

        private SeriesTypeOHLC SeriesTypeSource { get; set; }

        /// <summary>
        /// Wires the chain in order: the first average reads the price series, the second reads the
        /// first, and the third reads the second.
        /// </summary>
        private ISeriesDataAccess Source
        {
            get { return _source; }
            set
            {
                _source = value;

                _firstExponentialMovingAverage.SetSource(value);

                _secondExponentialMovingAverage.SetSource(_firstExponentialMovingAverage);

                TripleSmoothedAverage.SetSource(_secondExponentialMovingAverage);
            }
        }

        /// <summary>
        /// Incremental updating is allowed only after a full calculation, and only while the chosen
        /// price series is the same one used last time.
        /// </summary>
        public override bool CanUpdate
        {
            get
            {
                return TripleSmoothedAverage.IsCalculated && _previousSeriesTypeSource == SeriesTypeSource;
            }
        }

        /// <summary>
        /// Clears this series, each stage of the chain and the extra moving average, so the next
        /// TrueAction takes the full-calculation path.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            _firstExponentialMovingAverage.Reset();
            _secondExponentialMovingAverage.Reset();
            TripleSmoothedAverage.Reset();
            ResetMovingAverageIndicator();
        }

        /// <summary>
        /// Reads every setting, then removes and re-inserts the extra moving average so that it
        /// picks up the new settings.
        /// </summary>
        public override void OnConfigChanged()
        {
            base.OnConfigChanged();

            LineParams = GetParameterValue(ParameterType.ptIndicatorLine) as LineConfig;

            SeriesTypeSource = Parse.ToEnum<SeriesTypeOHLC>(GetParameterValue(ParameterType.ptSourceSeries));

            Period = Parse.ToInt32(GetParameterValue(ParameterType.ptPeriods));

            Panel.ScaleConfig = GetParameterValue(ParameterType.ptIndicatorScale) as ScaleConfig;

            var visibleName = GetParameterValue(ParameterType.ptIndicatorLabel) as string;

            // Falls back to the default label when none is set, then appends the period, giving
            // for example "(14)" after the label.
            VisibleName = (string.IsNullOrEmpty(visibleName) ? CultureResource.MENU_STUDIES_TRIX : visibleName) + "(" + Period + ")";

            RemoveMovingAverageIndicator();

            GetMovingAverageIndicatorParameters(new LineConfig() { LineColor = Color.FromRgb(174, 49, 7) });

            InsertMovingAverageIndicator();

            InternalOrder = -1;
        }

        /// <summary>
        /// Re-links the source on every call, so a change of price series takes effect at once.
        /// </summary>
        protected override bool TrueAction()
        {
            Source = GetSourceSeries(SeriesTypeSource);

            MainSeries = (Series)Source;

            int sourceIndex = 0;

            // In update mode only the last source bar is processed, and the averages are advanced
            // one step rather than recalculated.
            if (CanUpdate)
            {
                sourceIndex = Source.RecordCount - 1;

                UpdateAverages();
            }
            else
            {
                // The averages are calculated first and the existing output is cleared afterwards,
                // so all values are rebuilt from bar 0.
                CalculateValues();

                Clear();
            }

            for (; sourceIndex < Source.RecordCount; sourceIndex++)
            {
                // Maps a source bar to its index in the triple-smoothed series, which is shorter
                // by _indexDifference-2 bars. Example: period 14 puts source bar 39 at averageIndex 0
                // and bar 40 at averageIndex 1; only averageIndex >= 1 has a previous value.
                int averageIndex = sourceIndex - (_indexDifference - 1) + 1; 

                if (averageIndex >= 1)
                {
                    double val = 0;

                    double previousValue = TripleSmoothedAverage[averageIndex - 1];

                    // A zero previous value would divide by zero, so that bar is given 0 instead.
                    if (previousValue != 0)
                        val = (TripleSmoothedAverage[averageIndex] / previousValue - 1) * 100;

                    AppendValue(Source.GetTimeStamp(sourceIndex), val, false);
                }
            }

            if (MovingAverageIndicatorIsVisible)
            {
                // CanUpdateMovingAverage is read before the calculation call, so the append range
                // matches the mode passed to that call: only the last record when updating,
                // otherwise all records.
                bool needClear = CanUpdateMovingAverage;

                CalculateMovingAverageIndicator(Name, NotNullValues.ToList(), CanUpdateMovingAverage);

                int startIndex = 0;

                if (needClear)
                    startIndex = RecordCount - 1;

                for (int index = startIndex; index < RecordCount; index++)
                {
                    AppendMovingAverageValue(this, index);
                }
            }

            // Recording the source type here lets the next CanUpdate detect a change of price
            // series.
            _previousSeriesTypeSource = SeriesTypeSource;

            return (_calculateResult = PostCalculate());
        }

        /// <summary>
        /// Sets the defaults: period 14 on closing prices, and a 3-period exponential moving
        /// average of the result that is hidden at first. The scale runs from -100 to 100 with a
        /// reference value at 0.
        /// </summary>
        internal static void RegisterParams(Type indicatorCLRType)
        {
            var scaleConfig = new ScaleConfig()
            {
                MinValue = -100,
                MaxValue = 100,
                MaxElements = 10,
                GridVisible = YesNoOption.Yes,
                ReadyOnlyValues = false,               
                Values = new List<double>() { 0 }
            };

            List<IndicatorParameter> parameters = new List<IndicatorParameter>()
                                             {
                                                 IndicatorParameterFactory.CreatePeriod(ParameterType.ptPeriods, 14),
                                                 IndicatorParameterFactory.CreateSourceSeries(SeriesTypeOHLC.Close, ParameterType.ptSourceSeries),
                                                 IndicatorParameterFactory.CreateLabel(CultureResource.MENU_STUDIES_TRIX),
                                                 IndicatorParameterFactory.CreateLine(ParameterType.ptIndicatorLine, null, CultureResource.MENU_STUDIES_TRIX, Color.FromRgb(56, 110, 232)),
                                                 MovingAverageParameterFactory.CreateAddictionalMovingAverage(MovingAverageType.Exponential, 3, null, visibleByDefault: false,
                                                 hiddenProperties: MovingAverageParameterFactory.HiddenProperties.Shift, markColor: Color.FromRgb(84, 22, 232)),
                                                 IndicatorParameterFactory.CreateScaleParameter(scaleConfig)
                                             };

            StockChartX_IndicatorsParameters.RegisterIndicatorParameters(indicatorCLRType, CultureResource.MENU_STUDIES_TRIX, parameters);
        }

        /// <summary>
        /// The order matters because each average reads the output of the one before it.
        /// </summary>
        private void CalculateValues()
        {
            _firstExponentialMovingAverage.Calculate();
            _secondExponentialMovingAverage.Calculate();
            TripleSmoothedAverage.Calculate();
        }

        /// <summary>
        /// Uses the same order as CalculateValues, so each stage updates from the freshly updated
        /// previous stage.
        /// </summary>
        private void UpdateAverages()
        {
            _firstExponentialMovingAverage.Update();
            _secondExponentialMovingAverage.Update();
            TripleSmoothedAverage.Update();
        }
    }
}
