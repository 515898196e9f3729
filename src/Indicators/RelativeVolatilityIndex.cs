/*
 * Computes a relative volatility index by running the high and the low series through the same
 * steps and averaging the two results. For each series, a 10-bar simple standard deviation is
 * worked out. Each deviation counts as upward or downward volatility depending on whether that
 * bar's value rose or fell. The upward and downward amounts are each smoothed over the user
 * period, and the index is 100 × up / (up + down). TrueAction fetches the series and calls
 * ProcessCalculation, which either rebuilds every merged value or replaces or adds only the newest
 * one. OnConfigChanged must run first, because it sets the period and the deviation settings those
 * calculations read.
 */
using System;
using System.Windows.Input;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows;
using JalvaDor.Indicators.Parameters;

namespace JalvaDor.Indicators
{
    /// <summary>
    /// Indicator that defines a trading instrument strength in practice to 
    /// the acceleration of price action in a certain direction.
    /// </summary>
    [ShortCut(Key.O, ModifierKeys.Control, "Ctrl+O")]
    public class RelativeVolatilityIndex : Indicator
    {
        #region Constants

        /// <summary>
        /// Default period pattern
        /// </summary>
        private const int _RVI_period = 10;

        /// <summary>
        /// RVI backward index.
        /// </summary>
        private const int _RVI_back_index = 8;
        #endregion

        #region Fields

        /// <summary>
        /// Indicator period value
        /// </summary>
        private int _periods;

        /// <summary>
        /// Count value on the CalculateInternal last iteration.
        /// </summary>
        private int _lastCountValue;

        /// <summary>
        /// A set of indicator parameters (source high/low values and calculated series)
        /// </summary>
        private IndicatorParamsSet _paramsSet = new IndicatorParamsSet();

        /// <summary>
        /// Standard deviations of the high values.
        /// </summary>
        private CalculatingAlgorithms.Indicators.StandardDeviation _standardDeviationSeriesH = new CalculatingAlgorithms.Indicators.StandardDeviation();

        /// <summary>
        /// Line settings from the last OnConfigChanged; when present they are also copied to
        /// LineParams.
        /// </summary>
        private LineConfig _lineConfig;

        /// <summary>
        /// Scale settings from the last OnConfigChanged; when present they are also pushed to the
        /// panel.
        /// </summary>
        private ScaleConfig _scaleConfig;
        #endregion

        #region Nested types

        /// <summary>
        /// Hidden nested type: the high and low values the study is calculated from, the standard
        /// deviations of the lows, the merged RVI values and the label.
        /// </summary>
        private sealed class IndicatorParamsSet
        {
            /// <summary>
            /// Kept in the parameter set behind the _maxSeriesLast property; no calculation shown
            /// here reads or writes it.
            /// </summary>
            public double _maximumSeriesLastValue;
            public double _minimumSeriesLastValue;
            /// <summary>
            /// User label from the parameters; OnConfigChanged puts it into the displayed name
            /// together with the period.
            /// </summary>
            public string VisibleName;
            /// <summary>
            /// Despite the name, these are the High series values, assigned on every TrueAction
            /// call.
            /// </summary>
            public IList<double> MaximumCloseValues;
            /// <summary>
            /// Despite the name, these are the Low series values, assigned on every TrueAction
            /// call.
            /// </summary>
            public IList<double> MinimumCloseValues;
            /// <summary>
            /// Low-series deviation, kept separate from _standardDeviationSeriesH so the high and
            /// low states never mix.
            /// </summary>
            public CalculatingAlgorithms.Indicators.StandardDeviation StandardDeviationSeriesL = new CalculatingAlgorithms.Indicators.StandardDeviation();
            /// <summary>
            /// One merged (high RVI + low RVI) / 2 value per bar; it is also the input to the
            /// moving-average overlay.
            /// </summary>
            public List<double> _mergedValues = new List<double>();
        }
        #endregion

        #region Constructors

        public RelativeVolatilityIndex(string name, ChartPanel chartPanel)
            : base(name, chartPanel, CultureResource.MENU_STUDIES_RELATIVE_VOLATILITY_INDEX)
        {
            Init();
        }
        #endregion

        #region Properties

        #region Private 

        /// <summary>
        /// Maximum calculated series last value.
        /// </summary>
        private double _maxSeriesLast
        {
            get { return _paramsSet._maximumSeriesLastValue; }
            set { _paramsSet._maximumSeriesLastValue = value; }
        }

        /// <summary>
        /// Minimum calculated series last value.
        /// </summary>
        private double _minSeriesLast
        {
            get { return _paramsSet._minimumSeriesLastValue; }
            set { _paramsSet._minimumSeriesLastValue = value; }
        }

        /// <summary>
        /// Count value on the CalculateInternal last iteration.
        /// </summary>
        private int _lastCount
        {
            get { return _lastCountValue; }
            set { _lastCountValue = value; }
        }
        #endregion
        #endregion

        #region Methods

        #region Overrided

        /// <summary>
        /// Indicator configuration changed.
        /// </summary>
        public override void OnConfigChanged()
        {
            int period;

            base.OnConfigChanged();

            _lineConfig = GetParameterValue(ParameterType.ptIndicatorLine) as LineConfig;

            if (_lineConfig != null)
            {
                LineParams = _lineConfig;
            }

            _scaleConfig = GetParameterValue(ParameterType.ptIndicatorScale) as ScaleConfig;

            if (_scaleConfig != null)
            {
                Panel.ScaleConfig = _scaleConfig;
            }

            _paramsSet.VisibleName = GetParameterValue(ParameterType.ptIndicatorLabel) as string;

            period = Parse.ToInt32(GetParameterValue(ParameterType.ptPeriods));

            // Only a real period change clears the plotted data, because every stored value
            // depends on the period.
            if (period != _periods)
            {
                _periods = period;

                Clear();
            }

            // The moving-average overlay is removed and inserted again on every configuration
            // change, so its current parameters take effect.
            RemoveMovingAverageIndicator();
            GetMovingAverageIndicatorParameters(ParameterType.ptIndicatorAverageB);
            InsertMovingAverageIndicator(0);

            VisibleName = String.Format(CultureResource.MENU_STUDIES_RELATIVE_VOLATILITY_INDEX + " ({0},{1})", _paramsSet.VisibleName, _periods);

            // Both deviations always use a fixed 10-bar simple average; the user period only
            // affects the later smoothing in GetRVI.
            _standardDeviationSeriesH.MovingAverageType = MovingAverageType.Simple;
            _standardDeviationSeriesH.Periods = _RVI_period;
            _paramsSet.StandardDeviationSeriesL.MovingAverageType = MovingAverageType.Simple;
            _paramsSet.StandardDeviationSeriesL.Periods = _RVI_period;
        }

        /// <summary>
        /// Calculates an indicator value.
        /// </summary>
        /// <returns>Calculation result.</returns>
        protected override bool TrueAction()
        {
            bool calculationResult;

            // The indicator's own main series is the Open series, while the values come from High
            // and Low.
            MainSeries = GetSourceSeries(SeriesTypeOHLC.Open);

            _paramsSet.MaximumCloseValues = GetSourceSeries(SeriesTypeOHLC.High).Values;
            _paramsSet.MinimumCloseValues = GetSourceSeries(SeriesTypeOHLC.Low).Values;

            // A missing High or Low series stops the calculation with an error message before any
            // state is touched.
            if (_paramsSet.MaximumCloseValues == null)
            {
                ProcessError("RelativeVolatilityIndex: Close series values" + FullName, Indicator.IndicatorErrorType.ShowErrorMessage);
                return false;
            }

            if (_paramsSet.MinimumCloseValues == null)
            {
                ProcessError("RelativeVolatilityIndex: Close series values" + FullName, Indicator.IndicatorErrorType.ShowErrorMessage);
                return false;
            }

            // CanUpdate selects between replacing or adding only the newest value and a full
            // rebuild.
            ProcessCalculation(CanUpdate);
            // The PostCalculate result is both stored in _calculateResult and returned.
            _calculateResult = calculationResult = PostCalculate();
            return calculationResult;
        }

        /// <summary>
        /// Performs calculations on given data.
        /// </summary>
        /// <param name="isUpdate">is update sign value.</param>
        protected void ProcessCalculation(bool isUpdate)
        {
            object maxUiValues;
            object minUiValues;

            // Calculating of the last RVI values of The maximum Serias and The minimum Serias.
            maxUiValues = GetRVI(_paramsSet.MaximumCloseValues, isUpdate, false);
            // Both GetRVI calls update their deviation state before the open-series check below,
            // so that state advances even when this method returns early.
            minUiValues = GetRVI(_paramsSet.MinimumCloseValues, isUpdate, true);

            Series openSeries = ChartX.GetSeries(ChartX.MainSymbol, SeriesTypeOHLC.Open);

            if (openSeries == null)
            {
                return;
            }
        
            // Only non-null timestamps are kept, so each position lines up with the merged values
            // through the offset used below.
            List<DateTime> timeStamps = openSeries
                .TimeStampsNotNullOnly.ToList();

            // The first merged value belongs to bar _periods + 8; with the default period of 14
            // that is non-null bar 22.
            MainIndex = _periods + _RVI_back_index;

            if (isUpdate)
            {
                // On an update, both RVI lists must hold at least one value; otherwise nothing is
                // appended.
                if (!(maxUiValues as IList<double>).Count.Equals(0) && !(minUiValues as IList<double>).Count.Equals(0))
                {
                    double maxLastValue;
                    double minLastValue;
                    double mergedLeftValues;

                    maxLastValue = ExtendObject.LastValue(maxUiValues as IList<double>, Double.NaN);
                    minLastValue = ExtendObject.LastValue(minUiValues as IList<double>, Double.NaN);

                    // A NaN last value is skipped, for example when up + down is 0 and the
                    // division gives 0/0.
                    if (!Double.IsNaN(maxLastValue)
                        && !Double.IsNaN(minLastValue))
                    {
                        mergedLeftValues = (maxLastValue + minLastValue) / 2;
                        // One merged value per bar: a tick on the same bar replaces its value.
                        if (_paramsSet._mergedValues.Count == (maxUiValues as IList<double>).Count)
                            _paramsSet._mergedValues.RemoveAt(_paramsSet._mergedValues.Count - 1);
                        _paramsSet._mergedValues.Add(mergedLeftValues);

                        // The value is placed at the latest valid timestamp of the Open series,
                        // not through the offset table.
                        AppendValue(MainSeries.LastValidTimeStamp,
                                mergedLeftValues, false);

                        if (MovingAverageIndicatorIsVisible)
                        {
                            // The overlay is recalculated over the whole merged list, and then
                            // only its last record is written.
                            CalculateMovingAverageIndicator(Name,
                               _paramsSet._mergedValues, true);

                            NotNullSeriesDataAccess
                                dataAccess = new NotNullSeriesDataAccess(this);

                            MainIndex = dataAccess.RecordCount - 1;

                            UpdateMovingAverageValue(dataAccess, MainIndex, true);
                        }
                    }
                }
            }
            else
            {
                // A full calculation discards the earlier merged values, so a rebuild never leaves
                // stale entries.
                _paramsSet._mergedValues = new List<double>();

                for (int iteration = 0;
                    iteration < (maxUiValues as IList<double>).Count;
                    iteration++)
                {
                    // Entries are paired by position, so the low RVI list must be at least as long
                    // as the high list.
                    _paramsSet._mergedValues.Add(((maxUiValues as IList<double>)[iteration] +
                        (minUiValues as IList<double>)[iteration]) / 2);
                }

                for (int iteration = 0;
                    iteration < _paramsSet._mergedValues.Count;
                    iteration++)
                {
                    // Offset example: with _periods = 14, merged value 0 goes to timestamp 22,
                    // value 1 to timestamp 23, and so on.
                    AppendValue(timeStamps[iteration + _periods + _RVI_back_index], _paramsSet._mergedValues[iteration], false);

                    if (MovingAverageIndicatorIsVisible)
                    {
                        // While the overlay is visible, it is recalculated over the full list for
                        // every point, and MoveNext advances only in that case.
                        CalculateMovingAverageIndicator(Name, _paramsSet._mergedValues, false);
                        UpdateMovingAverageValue(new NotNullSeriesDataAccess(this), iteration, false);

                        MoveNext();
                    }
                }
            }
        }

        /// <summary>
        /// Registers the indicator parameters.
        /// </summary>
        /// <param name="indicatorCLRType">Indicator type.</param>
        internal static void RegisterParams(Type indicatorCLRType)
        {
            // Default scale is 0 to 100 with grid lines at 70 and 30.
            ScaleConfig scaleConfig = new ScaleConfig();
            scaleConfig.MinValue = 0;
            scaleConfig.MaxValue = 100;
            scaleConfig.MaxElements = 10;
            scaleConfig.GridVisible = YesNoOption.Yes;
            scaleConfig.ReadyOnlyValues = false;

            List<double> scaleValues = new List<double>();
            scaleValues.Add(70);
            scaleValues.Add(30);
            scaleConfig.Values = scaleValues;

            List<IndicatorParameter> parameters = new List<IndicatorParameter>();

            // The period defaults to 14 and is limited to the range 2 to 500.
            parameters.Add(IndicatorParameterFactory.CreatePeriod(ParameterType.ptPeriods, 14, 2, 500, null,
                CultureResource.DESCRIPTION_INDICATOR_PERIODS_IVR, double.NaN));

            parameters.Add(IndicatorParameterFactory.CreateLabel(CultureResource.MENU_STUDIES_RELATIVE_VOLATILITY_INDEX_LABEL, null, null));

            LineConfig lineConfig = new LineConfig();
            lineConfig.LineColor = IndicatorParameterFactory.GetDefaultColor(ParameterType.ptIndicatorLine, IndicatorType.RelativeVolatilityIndex);
            parameters.Add(IndicatorParameterFactory.CreateLine(ParameterType.ptIndicatorLine, lineConfig,
                CultureResource.MENU_STUDIES_RELATIVE_VOLATILITY_INDEX_LABEL, ""));

            LineConfig averageLineConfig = new LineConfig();
            averageLineConfig.LineColor = Color.FromRgb(255, 0, 0);
            averageLineConfig.LineStyle = LinePattern.Dash;
            // The overlay defaults to a red, dashed, 3-bar simple moving average with a period
            // range of 2 to 500 and its shift setting hidden.
            parameters.Add(MovingAverageParameterFactory.CreateAddictionalMovingAverage(MovingAverageType.Simple, 3, averageLineConfig,
                2, 500, LinePattern.Dash, "", "", null, null,
                MovingAverageParameterFactory.HiddenProperties.Shift, ""));

            parameters.Add(IndicatorParameterFactory.CreateScaleParameter(scaleConfig, null));

            StockChartX_IndicatorsParameters.RegisterIndicatorParameters(indicatorCLRType,
                CultureResource.MENU_STUDIES_RELATIVE_VOLATILITY_INDEX, parameters);
        }

        /// <summary>
        /// Gets a RVI value.
        /// </summary>
        /// <param name="nfs">The source values.</param>
        /// <param name="isUpdate">is update sign value.</param>
        /// <param name="isLow">is low sign value.</param>
        /// <returns>A RVI value.</returns>
        private List<double> GetRVI(IList<double> nfs, bool isUpdate, bool isLow)
        {
            List<double> lf = new List<double>();
            double lastCloseValue;
            double previousCloseValue;
            IList<double> input = nfs;
            int count;

            // An initialization The list for closing Values
            List<double> closeValues = new List<double>();

            // An initialization The source.
            if (isLow)
            {
                // The deviation is fed the raw series; an update only advances it, while a full
                // pass recalculates it with short.MaxValue as the argument.
                _paramsSet.StandardDeviationSeriesL.Source.SetSource(nfs);

                if (isUpdate)
                {
                    _paramsSet.StandardDeviationSeriesL.Update();
                }
                else
                {
                    _paramsSet.StandardDeviationSeriesL.Calculate(short.MaxValue);
                }
            }
            else
            {
                _standardDeviationSeriesH.Source.SetSource(nfs);

                if (isUpdate)
                {
                    _standardDeviationSeriesH.Update();
                }
                else
                {
                    _standardDeviationSeriesH.Calculate(short.MaxValue);
                }
            }

            // The number of deviation values, not the input length, bounds the loop below.
            if (isLow)
            {
                count = _paramsSet.StandardDeviationSeriesL.Count;
            }
            else
            {
                count = _standardDeviationSeriesH.Count;
            }


            for (int iteration = 0; iteration < count; iteration++)
            {
                // Deviation i is paired with the change from input[i + 8] to input[i + 9], so the
                // input needs at least count + 9 values. A rise puts the deviation into lf (upward
                // volatility) and 0 into closeValues. A fall puts it into closeValues (downward
                // volatility) and 0 into lf. An unchanged value gives 0 to both.
                lastCloseValue = input[iteration + _RVI_back_index + 1];
                previousCloseValue = input[iteration + _RVI_back_index];

                if (lastCloseValue > previousCloseValue)
                {
                    lf.Add(isLow ? _paramsSet.StandardDeviationSeriesL[iteration] : _standardDeviationSeriesH[iteration]);
                }
                else
                {
                    lf.Add(0);
                }

                if (lastCloseValue < previousCloseValue)
                {
                    closeValues.Add(isLow ? _paramsSet.StandardDeviationSeriesL[iteration] : _standardDeviationSeriesH[iteration]);
                }
                else
                {
                    closeValues.Add(0);
                }
            }

            List<double> bu_VALUES = new List<double>(),
                el_VALUES = new List<double>(),
                result_VALUES = new List<double>();

            // With N deviations, the loop yields N − _periods + 1 results, and none when N <
            // _periods. For example, N = 20 and _periods = 14 gives 7 results.
            for (int iteration = _periods; iteration <= closeValues.Count; iteration++)
            {
                if (iteration == _periods)
                {
                    // The first smoothed value is a plain average of the first _periods entries of
                    // each list.
                    bu_VALUES.Add(closeValues.Take(_periods).Sum() / _periods);
                    el_VALUES.Add(lf.Take(_periods).Sum() / _periods);
                }
                else
                {
                    // Each later value is (previous × (n − 1) + newest) / n. With n = 14, a
                    // previous value of 2.0 and a new entry of 0, the result is 26/14 ≈ 1.857.
                    bu_VALUES.Add((bu_VALUES[iteration - _periods - 1] * (_periods - 1) + closeValues[iteration - 1]) / _periods);
                    el_VALUES.Add((el_VALUES[iteration - _periods - 1] * (_periods - 1) + lf[iteration - 1]) / _periods);
                }
                // The result is the upward share scaled to 0–100. For example, up 3 and down 1
                // give 75, and both 0 gives NaN.
                result_VALUES.Add(100 * (el_VALUES[iteration - _periods] / (el_VALUES[iteration - _periods] + bu_VALUES[iteration - _periods])));
            }
            return result_VALUES;
        }
        #endregion
        #endregion
    }
}
