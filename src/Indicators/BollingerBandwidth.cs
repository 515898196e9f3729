/*
 * Displays a Bollinger bandwidth study on a chart panel, with the arithmetic done by a separate
 * calculating object that this class feeds and reads back. OnConfigChanged copies the user's
 * parameters into that object and sets the panel's label, decimals and scale. TrueAction then
 * fills the series, either in full or, when nothing relevant changed, by recomputing only the
 * newest record. The source series recorded at the end of each TrueAction is compared on the next
 * call to choose between these two paths. RegisterParams declares the parameter list and defaults
 * that OnConfigChanged later reads by ParameterType.
 */
using System;
using System.Windows.Input;
using System.Collections.Generic;
using JalvaDor.Controls;
using JalvaDor.Indicators.Parameters;

namespace JalvaDor.Indicators
{
    [ShortCut(Key.Y, ModifierKeys.Alt | ModifierKeys.Control, "Ctrl+Alt+Y")]
    public class BollingerBandwidth : Indicator
    {
        #region Overriden properties

        public override string LabelForPanel
        {
            get
            {
                // With 9 periods and a multiplier of 2 the panel shows the label text followed by
                // "9, 2".
                return string.Format("{0} {1}, {2}", CultureResource.BOLLINGER_BANDWIDTH_LABEL, _bollingerBandwidth.Periods, _bollingerBandwidth.Multiplier);
            }
        }

        /// <summary>
        /// Incremental updating is allowed only if the source series (close, open and so on) is the
        /// one used in the last pass and the algorithm already holds results; otherwise TrueAction
        /// recalculates everything.
        /// </summary>
        public override bool CanUpdate
        {
            get
            {
                return (_previousSeriesTypeSource == _seriesTypeSource)
                    && _bollingerBandwidth.IsCalculated;
            }
        }

        #endregion

        #region Properties

        public PercentageOrAbsolute ValueType
        {
            get
            {
                return _valueType;
            }
            private set
            {
                // Re-applying the same value type on every config change would otherwise discard
                // the calculated results each time.
                if (_valueType == value)
                    return;

                _valueType = value;
                Reset();
            }
        }

        #endregion

        #region Fields
        /// <summary>
        /// Decimal places used for absolute values; percentage values use 2.
        /// </summary>
        private const int AbsoluteDecimalPrecisionDefault = 5;
        private SeriesTypeOHLC _seriesTypeSource;
        /// <summary>
        /// Set only at the end of a successful pass in TrueAction, so a source change is seen by
        /// CanUpdate on the next pass.
        /// </summary>
        private SeriesTypeOHLC _previousSeriesTypeSource;
        private PercentageOrAbsolute _valueType;
        private readonly CalculatingAlgorithms.Indicators.BollingerBandwidth _bollingerBandwidth;
        #endregion

        #region Constructors

        public BollingerBandwidth(string name, ChartPanel chartPanel)
            : base(name, chartPanel, CultureResource.MENU_STUDIES_BOLLINGER_BANDWIDTH)
        {
            _bollingerBandwidth = new CalculatingAlgorithms.Indicators.BollingerBandwidth();
            Init();
        }

        #endregion

        #region IIndicator Members

        public override void Reset()
        {
            _bollingerBandwidth.Reset();
            ResetMovingAverageIndicator();
        }

        public override void OnConfigChanged()
        {
            base.OnConfigChanged();

            _seriesTypeSource = GetParameterValue(ParameterType.ptSourceSeries).ToEnum<SeriesTypeOHLC>();
            _bollingerBandwidth.Multiplier = GetParameterValue(ParameterType.Multiplier).ToDouble();
            _bollingerBandwidth.MovingAverageType = (MovingAverageType)GetParameterValue(ParameterType.MovingAverage);
            _bollingerBandwidth.Periods = GetParameterValue(ParameterType.ptPeriods).ToInt32();
            // Set after the algorithm parameters, because a changed value type calls Reset, which
            // clears the algorithm and the additional moving average.
            ValueType = GetParameterValue(ParameterType.ptTypeCalcPercentageOrAbsolute).ToEnum<PercentageOrAbsolute>();

            // Percentage values are multiplied by 100 in TrueAction, so the panel shows a "%"
            // suffix and two decimals.
            if (ValueType == PercentageOrAbsolute.Percentage)
            {
                if (_chartPanel != null)
                    _chartPanel.AdditionalSymbolLabel = "%";
                ResetDecimalPrecision(2);
            }
            else
            {
                if (_chartPanel != null)
                    _chartPanel.AdditionalSymbolLabel = string.Empty;
                ResetDecimalPrecision(AbsoluteDecimalPrecisionDefault);
            }

            VisibleName = GetParameterValue(ParameterType.ptIndicatorLabel) as string;
            LineParams = GetParameterValue(ParameterType.ptIndicatorLine) as LineConfig;

            Panel.ScaleConfig = GetParameterValue(ParameterType.ptIndicatorScale) as ScaleConfig;

            ConfigurateMaxMinLines();
            ConfigurateAdictionalMovingAverage();
        }

        protected override bool TrueAction()
        {
            Panel.Chart.GetMainPanel();

            // An empty chart returns false without clearing or appending anything.
            if (_chartPanel.Chart.RecordCount == 0)
                return false;

            ISeriesDataAccess source = GetSourceSeries(_seriesTypeSource);
            _bollingerBandwidth.SetSource(source);

            int i = 0;

            // Full path: clear the series, recalculate the whole source and start appending from
            // record 0. Update path: recompute only the last record and re-append just that one.
            if (!CanUpdate)
            {
                Clear();

                _bollingerBandwidth.Calculate(Int16.MaxValue);
            }
            else
            {
                i = source.RecordCount - 1;
                _bollingerBandwidth.Update();
            }

            for (; i < source.RecordCount; i++)
            {
                // The algorithm's output is indexed from the first complete window. With Periods =
                // 9, record 8 reads output 0, and records 0 to 7 are skipped because they have no
                // full window.
                int startIndex = i - (_bollingerBandwidth.Periods - 1);

                if (startIndex < 0)
                    continue;

                DateTime timeStamp = source.GetTimeStamp(i);

                double value = _bollingerBandwidth[startIndex];

                // A fraction such as 0.0432 is shown as 4.32 in percentage mode.
                if (ValueType == PercentageOrAbsolute.Percentage)
                    value *= 100.0;

                AppendValue(timeStamp, value, false);

                // The max/min lines are updated with the same output index and timestamp as the
                // appended value.
                CalculateMaxMinLines(startIndex, timeStamp);
            }

            // Runs after the main series is filled, because the additional moving average is
            // derived from these values.
            UpdateAdditionalMovingAverage();

            // Records which source series this pass used, so the next CanUpdate check can detect a
            // change.
            _previousSeriesTypeSource = _seriesTypeSource;
            // The post-calculation result is both cached in _calculateResult and returned to the
            // caller.
            return (_calculateResult = PostCalculate());
        }

        internal static void RegisterParams(Type indicatorCLRType)
        {
            // Absolute is the default value type, so the percentage scaling and "%" suffix apply
            // only when the user chooses it.
            IndicatorParameter p1 = IndicatorParameterFactory.CreateTypeCalcPercentageOrAbsolute(PercentageOrAbsolute.Absolute);
            p1.Description = string.Format(CultureResource.VALUE_PERCENTAGE_ABSOLUTE_DESCRIPTION, CultureResource.MENU_STUDIES_BOLLINGER_BANDWIDTH);

            IndicatorParameter lineParam = IndicatorParameterFactory.CreateOnlyLineChart(
                ParameterType.ptIndicatorLine,
                null,
                CultureResource.MENU_STUDIES_BOLLINGER_BANDWIDTH,
                        null);
            lineParam.ParameterType = ParameterType.ptIndicatorLine;

            IndicatorParameter pp = IndicatorParameterFactory.CreatePeriod(ParameterType.ptPeriods, 9, 2, 500, null, null, double.NaN);
            // Puts the period in the indicator label, in line with LabelForPanel, which prints
            // Periods.
            pp.ShowInLabel = true;

            // Registers these parameters for the indicator type; OnConfigChanged reads each of
            // them back by its ParameterType.
            StockChartX_IndicatorsParameters.RegisterIndicatorParameters(
                indicatorCLRType,
                CultureResource.MENU_STUDIES_BOLLINGER_BANDWIDTH,
                new List<IndicatorParameter>
                {
                    MovingAverageParameterFactory.CreateMovingAverage(null, ParameterType.MovingAverage, MovingAverageType.Simple),

                    pp,

                    IndicatorParameterFactory.CreateSourceSeries(SeriesTypeOHLC.Close,ParameterType.ptSourceSeries, null),

                    IndicatorParameterFactory.CreateMultiplier(CultureResource.DEVIATION, 2, 0.01, 10),

                    p1,

                    IndicatorParameterFactory.CreateLabel(CultureResource.BOLLINGER_BANDWIDTH_LABEL, null, null),

                    lineParam,

                    MovingAverageParameterFactory.CreateAddictionalMovingAverage(
                            MovingAverageType.None,
                            14,
                            null,
                            2,
                            500,
                            LinePattern.Solid,
                            null,
                            null,
                            null,
                            null,
                            MovingAverageParameterFactory.HiddenProperties.Shift,
                            null),

                    IndicatorParameterFactory.CreateMaxMinLines(152, 2, 500),
                    IndicatorParameterFactory.CreateMaxMinScale(ValidationRuleFactory.EnumListFiltered(LabelMode.Auto, LabelMode.MaxMin))
                });
        }

        #endregion

        #region Privates

        /// <summary>
        /// Removes and reinserts the additional moving average, so a change to its type or period
        /// takes effect instead of leaving the old one attached.
        /// </summary>
        private void ConfigurateAdictionalMovingAverage()
        {
            RemoveMovingAverageIndicator();
            GetMovingAverageIndicatorParameters(ParameterType.ptSourceSeries);
            InsertMovingAverageIndicator(1);
        }

        #endregion
    }
}
