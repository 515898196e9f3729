/*
 * Measures, on a 0 to 100 scale, how much of the recent price movement was upward. For each bar it
 * records how far the high rose and how far the low fell against the previous bar, then divides
 * the rises summed over a period by the sum of rises plus falls. A configuration change clears and
 * resets all state. Each real-time update then runs a fixed chain: extend the two helper series
 * from the source bars, extend the indicator's own values from them, then extend an optional
 * moving average of those values. MainIndex, _minIndex and _mmIndex let each stage resume where
 * the last pass stopped, and each steps back one place so the next pass starts again at the latest
 * record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaDor.Extensions;
using JalvaDor.Indicators.Parameters;

namespace JalvaDor.Indicators
{
    [ShortCut(System.Windows.Input.Key.I, System.Windows.Input.ModifierKeys.Control | System.Windows.Input.ModifierKeys.Shift, "Ctrl+Shift+I")]
    public class DeMarkTDI : Indicator
    {
        private int _period;
        private string _label;

        /// <summary>
        /// _maxSeries holds the per-bar upward move of the high and _minSeries the per-bar downward
        /// move of the low; both are filled only by BuildMaxMinSeries.
        /// </summary>
        private LineConfig _tdilineConfig;
        private Series _maxSeries;
        private Series _minSeries;

        private ISeriesDataAccess _highSourceSeries;
        private ISeriesDataAccess _lowSourceSeries;
        private ISeriesDataAccess _closeSourceSeries;

        /// <summary>
        /// _mmIndex is the position in the indicator's non-null values from which DrawMovingAverage
        /// resumes; _minIndex is the position in the helper series from which DrawTDISeries
        /// resumes.
        /// </summary>
        private int _mmIndex;
        private int _minIndex;

        /// <summary>
        /// DeMarkTDI indicator constructor
        /// </summary>
        /// <param name="name">indicator name</param>
        /// <param name="chartPanel">panel to host the indicator</param>
        public DeMarkTDI(string name, ChartPanel chartPanel)
            : base(name, chartPanel, CultureResource.MENU_STUDIES_DEMARKTDI)
        {
            _minIndex = 0;
            _mmIndex = 0;
            _maxSeries = new Series("tempMin", SeriesTypeEnum.stLineChart, SeriesTypeOHLC.Close);
            _minSeries = new Series("tempMax", SeriesTypeEnum.stLineChart, SeriesTypeOHLC.Close);
            Init();

            //Optional settings
            ShowValueMarker = true;
            CanShowColorIndicatorOnLastValueMarker = true;
            DecimalPrecision = 4;
            InternalOrder = 0;
        }

        #region Structure

        /// <summary>
        /// Changes the configuration of the Indicator
        /// </summary>
        public override void OnConfigChanged()
        {
            base.OnConfigChanged();

            // The period is both the summing window of DrawTDISeries and part of the visible name,
            // so a period of 13 with a label of TDI shows as TDI(13).
            _period = Parse.ToInt32(GetParameterValue(ParameterType.ptPeriods));

            _label = GetParameterValue(ParameterType.ptIndicatorLabel) as string;
            _tdilineConfig = GetParameterValue(ParameterType.DeMarkTDILine) as LineConfig;
            // Clearing empties the helper series, so the next BuildMaxMinSeries treats its first
            // valued bar as having no predecessor and rebuilds from the start.
            Clear();

            Reset();

            Panel.ScaleConfig = GetParameterValue(ParameterType.ptIndicatorScale) as ScaleConfig;
            LineParams = _tdilineConfig;
            VisibleName = string.Format("{0}({1})", _label, _period); ;

            // The moving average is removed and inserted again so it picks up the newly read
            // parameters.
            RemoveMovingAverageIndicator();
            GetMovingAverageIndicatorParameters("UNREADABLE_1");
            InsertMovingAverageIndicator(1);
        }

        /// <summary>
        /// Resets the Indicator
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            ResetMovingAverageIndicator();
            // Zeroing both cursors makes the TDI and moving-average stages restart from their
            // first record on the next calculation.
            _mmIndex = 0;
            _minIndex = 0;
        }
        #endregion

        /// <summary>
        /// Filters the update requests in real time to recalculate.
        /// </summary>
        /// <returns>
        /// Flag indicating whether the recalculation should take place or not.
        /// </returns>
        protected override bool TrueAction()
        {
            // With no records on the chart, nothing is computed and the update is reported as not
            // needing a recalculation.
            return ChartX.RecordCount == 0 ? false : ProcessCalculation();
        }

        internal override void Clear()
        {
            base.Clear();
            if (_maxSeries != null)
                _maxSeries.ClearValues();

            if (_minSeries != null)
                _minSeries.ClearValues();
        }

        /// <summary>
        /// Registers the indicator Parameters.
        /// </summary>
        /// <param name="indicatorCLRType">Type of the indicator.</param>
        internal static void RegisterParams(System.Type indicatorCLRType)
        {
            List<IndicatorParameter> _indicatorParameters = new List<IndicatorParameter>();

            // The period defaults to 13 and is limited to the range 2 to 500.
            _indicatorParameters.Add(IndicatorParameterFactory.CreatePeriod(ParameterType.ptPeriods, 13, 2, 500));

            _indicatorParameters.Add(IndicatorParameterFactory.CreateLabel(CultureResource.DEMARKTDI_LABEL, null, null));

            LineConfig _demarkLinaConf = new LineConfig();
                _demarkLinaConf.IsFixedColorFromColorScheme = YesNoOption.Yes;

            IndicatorParameter _demarkLineChart = IndicatorParameterFactory.CreateOnlyLineChart(ParameterType.DeMarkTDILine, _demarkLinaConf, "UNREADABLE_2", null, "UNREADABLE_3");
                _demarkLineChart.Category = CultureResource.PROPERTY_CATEGORY_DRAWING;
                _indicatorParameters.Add(_demarkLineChart);

            _indicatorParameters.Add(MovingAverageParameterFactory.CreateAddictionalMovingAverage(
                                     MovingAverageType.None, 3, null,2, 500, LinePattern.Solid,
                                     "UNREADABLE_4", "UNREADABLE_5", null, null,
                                     MovingAverageParameterFactory.HiddenProperties.Shift, "UNREADABLE_6"));

            // The oscillator scale is fixed from 0 to 100, with reference lines at 30 and 70.
            object _scaleConfig = IndicatorParameterFactory.CreateScaleConfig();
            (_scaleConfig as ScaleConfig).Values = new List<double> { 30, 70 };
            (_scaleConfig as ScaleConfig).MinValue = 0;
            (_scaleConfig as ScaleConfig).MaxValue = 100;

            _indicatorParameters.Add(IndicatorParameterFactory.CreateScaleParameter(_scaleConfig as ScaleConfig ));

            StockChartX_IndicatorsParameters.RegisterIndicatorParameters(indicatorCLRType, CultureResource.MENU_STUDIES_DEMARKTDI, _indicatorParameters);
        }

        /// <summary>
        /// The order of steps matters: the helper series must be extended before the TDI sums them,
        /// and the TDI before its moving average reads it. The result is also stored in
        /// _calculateResult.
        /// </summary>
        private bool ProcessCalculation()
        {
            _highSourceSeries = GetSourceSeries(SeriesTypeOHLC.High);
            _lowSourceSeries = GetSourceSeries(SeriesTypeOHLC.Low);
            _closeSourceSeries = GetSourceSeries(SeriesTypeOHLC.Close);

            BuildMaxMinSeries();
            
            DrawTDISeries();
            DrawMovingAverage();

            return _calculateResult = PostCalculate();
        }

        private void BuildMaxMinSeries()
        {
            // With empty helper series, the first valued bar has no previous bar to compare with,
            // so it is skipped rather than recorded as a zero move.
            bool _first = _maxSeries.RecordCount == 0;

            while (MainIndex < _highSourceSeries.RecordCount)
            {
                if (_highSourceSeries.HasValue(MainIndex))
                {
                    if (_first)
                    {
                        _first = false;
                        MoveNext();
                        continue;
                    }

                    DateTime dt = _highSourceSeries.GetTimeStamp(MainIndex);
                    object m_periodId = _closeSourceSeries.GetPeriodID(dt);

                    double value = _highSourceSeries[MainIndex];

                    // The previous high is the first value returned for the index before
                    // MainIndex, and 0 when none is returned.
                    double prevValue = _highSourceSeries.GetValuesBeforeIndex(MainIndex - 1, 1, false).FirstOrDefault<double>();

                    // A bar with high 10 after a high of 9 records an upward move of 1; an equal
                    // or lower high records 0.
                    double maxValue = value.HasValue() && prevValue.HasValue() && value > prevValue ? value - prevValue : 0;

                    value = _lowSourceSeries[MainIndex];
                    prevValue = _lowSourceSeries.GetValuesBeforeIndex(MainIndex - 1, 1, false).FirstOrDefault<double>();

                    // A bar with low 8 after a low of 8.5 records a downward move of 0.5; an equal
                    // or higher low records 0.
                    double minValue = value.HasValue() && prevValue.HasValue() && value < prevValue ? prevValue - value : 0;

                    _maxSeries.AppendValue(dt, maxValue, m_periodId as string);
                    _minSeries.AppendValue(dt, minValue, m_periodId as string);
                }

                MoveNext();
            }

            // Stepping back one bar makes the next pass start again at the latest source record.
            if (MainIndex > 0)
                MainIndex -= 1;
        }

        private void DrawTDISeries()
        {
            // The first output needs a full window, so with a period of 13 the first TDI value is
            // produced at helper index 12.
            int lbPeriod = _period - 1 ;

            while (_minIndex < _maxSeries.RecordCount)
            {
                if (_minIndex >= lbPeriod)
                {
                    DateTime? dtOpt = _maxSeries.GetTimeStampByIndex(_minIndex);
                    DateTime dt = dtOpt.Value;

                    object m_periodId = _closeSourceSeries.GetPeriodID(dt);

                    // The last _period upward and downward moves up to _minIndex are summed
                    // separately.
                    double upsideValue = _maxSeries.GetValuesBeforeIndex(_minIndex, _period, false).Sum();
                    double downsideValue = _minSeries.GetValuesBeforeIndex(_minIndex, _period, false).Sum();

                    // An upward sum of 6 against a downward sum of 2 gives 6 / 8 * 100 = 75. When
                    // both sums are 0, the double division gives NaN.
                    double tdiValue = upsideValue / (upsideValue + downsideValue) * 100.0;
                    AppendValue(dt, tdiValue, false);
                }

                _minIndex++;
            }

            // Stepping back one place makes the next pass start again at the latest helper record.
            if (_minIndex > 0)
                _minIndex--;
        }

        private void DrawMovingAverage()
        {
            // When the moving average is hidden, _mmIndex stays where it is and no average values
            // are added.
            if (!MovingAverageIndicatorIsVisible)
                return;

            NotNullSeriesDataAccess dataAccess = new NotNullSeriesDataAccess(this);

            // The last argument is true once earlier average values exist, which separates an
            // incremental pass from a first full one.
            CalculateMovingAverageIndicator(Name, dataAccess.NotNullValues.ToList(), _mmIndex != 0);

            while (_mmIndex < dataAccess.RecordCount)
            {
                AppendMovingAverageValue(dataAccess, _mmIndex);
                _mmIndex++;
            }

            // Steps back as the TDI does, so the last average point is recomputed on the next
            // pass.
            if (_mmIndex > 0)
                _mmIndex--;
        }
    }
}
