/*
 * Computes a directional movement study from a chart's high, low and close series, with ADX as the
 * main line and two twin indicators carrying +DI and -DI. TrueAction fetches the source series and
 * runs ProcessCalculation, which walks bars from MainIndex onward. For each bar, SetDMValues
 * derives +DM and -DM, and the first Period-1 bars are summed as seeds. CalculateDI then smooths
 * those values into DI percentages, whose spread gives DX, and a damped moving average of DX gives
 * ADX. Three derived indexes tie the lists together: true range and DM lag MainIndex by one,
 * smoothed values lag a further Period-1, and ADX lags a further PeriodADX-1.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using JalvaDor;
using JalvaDor.CalculatingAlgorithms.Indicators;
using JalvaDor.CalculatingAlgorithms.MovingAverages;
using JalvaDor.Indicators;
using JalvaDor.Indicators.Parameters;

namespace JalvaDor.Indicators
{
    [ShortCut(Key.D, ModifierKeys.Control, "Ctrl+D")]
    public partial class DirectionalMoviment : Indicator
    {
        private int _period;
        private List<double> _minusDMValues;
        private List<double> _plusDMValues;
        private ISeriesDataAccess _highSeries;
        /// <summary>
        /// _trAccumulated, _plusDIAccumulated and _minusDIAccumulated sum raw true range, +DM and
        /// -DM over the bars before the first full period. They are read only when PeriodIndex is
        /// 0, to seed the smoothed lists.
        /// </summary>
        private double _trAccumulated;
        /// <summary>
        /// Bundles the TrueRange series fed from low, high and close, the -DI twin indicator, the
        /// panel label and PlusDIValues, which holds the smoothed +DM totals.
        /// </summary>
        private NotNullSeriesDataAccess.DirectMovToken _directMovToken;
        private int _periodADX;
        private ISeriesDataAccess _lowSeries;
        private double _plusDIAccumulated;
        private double _minusDIAccumulated;
        /// <summary>
        /// Smoothed true range and smoothed -DM are stored per PeriodIndex, and each DI value is a
        /// ratio of entries at the same index.
        /// </summary>
        private List<double> _trueRangePeriodValues;
        private List<double> _minusDMPeriodValues;
        /// <summary>
        /// DX values are stored per PeriodIndex, and the damped moving average reads this whole
        /// list to produce ADX.
        /// </summary>
        private List<double> _dxValues;
        private DampedMovingAverage _dampedMovingAverage;
        private TwinIndicator _plusDIIndicator;

        /// <summary>
        /// Both twins are created after Init with resource names, and OnConfigChanged replaces them
        /// with period-specific names when CanUpdate is false.
        /// </summary>
        public DirectionalMoviment(string name, ChartPanel chartPanel)
            : base(name, chartPanel, CultureResource.MENU_STUDIES_DIRECTIONAL_MOVIMENT)
        {
            _minusDMValues = new List<double>();
            _plusDMValues = new List<double>();
            _trueRangePeriodValues = new List<double>();
            _minusDMPeriodValues = new List<double>();
            _dxValues = new List<double>();
            _dampedMovingAverage = new DampedMovingAverage();
            _directMovToken = new NotNullSeriesDataAccess.DirectMovToken { MainSeries = new TrueRange(), PlusDIValues = new List<double>() };
            Init();
            _plusDIIndicator = CreateTwinIndicator(CultureResource.INDICATOR_DIRECTIONAL_MOVIMENT_PLUS_DI, null);
            _directMovToken.MinusDI = CreateTwinIndicator(CultureResource.INDICATOR_DIRECTIONAL_MOVIMENT_MINUS_DI, null);
        }

        /// <summary>
        /// Gives the position in the smoothed lists. With Period 14, MainIndex 14 gives
        /// TrueRangeIndex 13 and PeriodIndex 0, the first bar that gets DI values.
        /// </summary>
        private int PeriodIndex
        {
            get { return TrueRangeIndex - (Period - 1); }
        }

        /// <summary>
        /// Gives the position in the damped average's output. With PeriodADX 3, PeriodIndex 2 maps
        /// to 0, the first ADX value.
        /// </summary>
        private int ADXIndex
        {
            get
            {
                int periodIndex = PeriodIndex;
                int periodADX = PeriodADX - 1;
                return periodIndex - periodADX;
            }
        }

        /// <summary>
        /// True range and DM need the previous bar, so their lists run one behind MainIndex.
        /// MainIndex 0 gives -1, and nothing is stored for that bar.
        /// </summary>
        private int TrueRangeIndex
        {
            get { return MainIndex - 1; }
        }

        /// <summary>
        /// A changed period triggers Reset, which clears every list and sum, because all stored
        /// smoothed values depend on the period.
        /// </summary>
        public int Period
        {
            get { return _period; }
            set
            {
                if (_period != value)
                {
                    _period = value;
                    Reset();
                }
            }
        }

        /// <summary>
        /// The new value is also handed to the damped moving average that turns DX into ADX.
        /// </summary>
        public int PeriodADX
        {
            get
            {
                return _periodADX;
            }
            set
            {
                if (_periodADX != value)
                {
                    _periodADX = value;
                    _dampedMovingAverage.Periods = value;
                    Reset();
                }
            }
        }

        public override string LabelForPanel
        {
            get { return string.Format("{0} ({1})", _directMovToken.Label, Period); }
        }

        public override string LabelForTable
        {
            get { return string.Format("DM {0}", Period); }
        }

        /// <summary>
        /// Decimal precision is read first, defaulting to 2 when unset, and a change drops the
        /// table column and resets. Periods, label and line styles follow.
        /// </summary>
        public override void OnConfigChanged()
        {
            base.OnConfigChanged();
            int tDecimalPrecision = DecimalPrecision ?? 2;
            DecimalPrecision = Parse.ToInt32(GetParameterValue(ParameterType.ptPeriods4));

            if (DecimalPrecision != tDecimalPrecision)
            {
                ChartX.RemoveTableValuesColumn(FullName);
                Reset();
            }

            Period = Parse.ToInt32(GetParameterValue(ParameterType.ptPeriods));
            PeriodADX = Parse.ToInt32(GetParameterValue(ParameterType.ptPeriods1));
            _directMovToken.Label = GetParameterValue(ParameterType.ptIndicatorLabel) as string;

            LineParams = GetParameterValue(ParameterType.ptIndicatorLine) as LineConfig;
            Panel.ScaleConfig = GetParameterValue(ParameterType.ptIndicatorScale) as ScaleConfig;

            LineConfig plusDiLc = GetParameterValue(ParameterType.AdditionalLine1) as LineConfig;
            LineConfig minusDiLc = GetParameterValue(ParameterType.AdditionalLine2) as LineConfig;
            // When CanUpdate is set, only the twin line styles change. Otherwise both twins are
            // removed and rebuilt with names built from FullName and Period, table order 1 for +DI
            // and 2 for -DI, and the current precision.
            if (CanUpdate)
            {
                _plusDIIndicator.LineParams = plusDiLc;
                _directMovToken.MinusDI.LineParams = minusDiLc;
                return;
            }

            RemoveTwinIndicador(_plusDIIndicator);
            RemoveTwinIndicador(_directMovToken.MinusDI);

            _plusDIIndicator = CreateTwinIndicator(string.Format("{0}{1}{2}", FullName, Indicator.TwinIndicatorNameSeparator, Period), plusDiLc);
            _plusDIIndicator.VisibleName = CultureResource.INDICATOR_DIRECTIONAL_MOVIMENT_PLUS_DI;
            _plusDIIndicator.VisibleTableName = string.Format("{0} ({1})", CultureResource.INDICATOR_DIRECTIONAL_MOVIMENT_PLUS_DI, Period);
            _plusDIIndicator.InternalOrder = 1;
            _plusDIIndicator.DecimalPrecision = DecimalPrecision;

            _directMovToken.MinusDI = CreateTwinIndicator(string.Format("{0}{1}{2}", FullName, Indicator.TwinIndicatorNameSeparator, Period),
                minusDiLc);
            _directMovToken.MinusDI.VisibleName = CultureResource.INDICATOR_DIRECTIONAL_MOVIMENT_MINUS_DI;
            _directMovToken.MinusDI.VisibleTableName = string.Format("{0} ({1})", CultureResource.INDICATOR_DIRECTIONAL_MOVIMENT_MINUS_DI, Period);
            _directMovToken.MinusDI.InternalOrder = 2;
            _directMovToken.MinusDI.DecimalPrecision = DecimalPrecision;
        }

        /// <summary>
        /// Returns the calculation to its starting state, while the twin series themselves are
        /// emptied by Clear.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            _directMovToken.MainSeries.Reset();
            _dampedMovingAverage.Reset();
            _minusDMValues.Clear();
            _plusDMValues.Clear();
            _trueRangePeriodValues.Clear();
            _minusDMPeriodValues.Clear();
            _directMovToken.PlusDIValues.Clear();
            _dxValues.Clear();
            _trAccumulated = 0;
            _plusDIAccumulated = 0;
            _minusDIAccumulated = 0;
        }

        /// <summary>
        /// Returns false when the chart has no records, and fetches the close, high and low sources
        /// again on each call.
        /// </summary>
        protected override bool TrueAction()
        {
            if (_chartPanel.Chart.RecordCount == 0) return false;

            MainSeries = GetSourceSeries(SeriesTypeOHLC.Close);
            _highSeries = GetSourceSeries(SeriesTypeOHLC.High);
            _lowSeries = GetSourceSeries(SeriesTypeOHLC.Low);

            // Without CanUpdate, MainIndex is set to the last record, and Clear empties this
            // series and both twin series before calculating.
            if (!CanUpdate)
            {
                MainIndex = MainSeries.RecordCount - 1;
                Clear();
            }

            ProcessCalculation();
            return PostCalculate();
        }

        internal override void Clear()
        {
            base.Clear();
            _plusDIIndicator.Clear();
            _directMovToken.MinusDI.Clear();
        }

        /// <summary>
        /// Registers these defaults: Period 14 and ADX period 3 (each 2 to 500), decimal places 2
        /// (0 to 2), and a 0 to 100 scale with values 20 and 40. It also registers lines for ADX,
        /// +DI in green and -DI in red.
        /// </summary>
        internal static void RegisterParams(Type indicatorCLRType)
        {
            object iScaleConfig = IndicatorParameterFactory.CreateScaleConfig();

            ScaleConfig scaleConfig = (ScaleConfig)iScaleConfig;
            scaleConfig.Values = new List<double> { 20, 40 };
            scaleConfig.MinValue = 0;
            scaleConfig.MaxValue = 100;

            List<IndicatorParameter> parameters = new List<IndicatorParameter>();
            parameters.Add(IndicatorParameterFactory.CreatePeriod(ParameterType.ptPeriods, 14, 2, 500,
                CultureResource.INDICATOR_PARAMETER_PERIODS_PLUS_MINUS, CultureResource.INDICATOR_DIRECTIONAL_MOVIMENT_PERIOD_DESCRIPTION, double.NaN));
            parameters.Add(IndicatorParameterFactory.CreatePeriod(ParameterType.ptPeriods1, 3, 2, 500,
                CultureResource.INDICATOR_PARAMETER_PERIODS_ADX, CultureResource.INDICATOR_DIRECTIONAL_MOVIMENT_PERIOD_ADX_DESCRIPTION, double.NaN));
            parameters.Add(IndicatorParameterFactory.CreatePeriod(ParameterType.ptPeriods4, 2, 0, 2,
                CultureResource.INDICATOR_PARAMETER_DECIMAL_PLACES_DMI, CultureResource.INDICATOR_DIRECTIONAL_MOVIMENT_DECIMAL_PLACES_DESCRIPTION, 1));

            parameters.Add(IndicatorParameterFactory.CreateLabel(EnumExtender.ToShortName(IndicatorType.DirectionalMoviment)));

            parameters.Add(IndicatorParameterFactory.CreateOnlyLineChart(ParameterType.ptIndicatorLine, null, CultureResource.INDICATOR_DIRECTIONAL_MOVIMENT_ADX, Color.FromRgb(0, 162, 232)));
            parameters.Add(IndicatorParameterFactory.CreateOnlyLineChart(ParameterType.AdditionalLine1, null, CultureResource.INDICATOR_DIRECTIONAL_MOVIMENT_PLUS_DI, Color.FromRgb(0, 128, 0)));
            parameters.Add(IndicatorParameterFactory.CreateOnlyLineChart(ParameterType.AdditionalLine2, null, CultureResource.INDICATOR_DIRECTIONAL_MOVIMENT_MINUS_DI, Color.FromRgb(255, 0, 0)));

            parameters.Add(IndicatorParameterFactory.CreateScaleParameter(scaleConfig));

            StockChartX_IndicatorsParameters.RegisterIndicatorParameters(indicatorCLRType, CultureResource.MENU_STUDIES_DIRECTIONAL_MOVIMENT, parameters);
        }

        /// <summary>
        /// What each bar contributes depends on its distance from the start. Bars with PeriodIndex
        /// below 0 only add to the seed sums, later bars append +DI and -DI, and once enough DX
        /// values exist they also append ADX.
        /// </summary>
        private void ProcessCalculation()
        {
            double DX = 0;

            _directMovToken.MainSeries.LowValueSource.SetSource(_lowSeries);
            _directMovToken.MainSeries.HighValueSource.SetSource(_highSeries);
            // TrueRange is pointed at its three sources and recomputed before the loop, so its
            // value at each TrueRangeIndex is there to read.
            _directMovToken.MainSeries.SetSource(MainSeries);
            _directMovToken.MainSeries.Update();

            while (MainIndex < MainSeries.RecordCount)
            {
                SetDMValues();

                if (PeriodIndex >= 0)
                {
                    double minusDI, plusDI;
                    CalculateDI(out minusDI, out plusDI);

                    _plusDIIndicator.AppendValue(MainSeries.GetTimeStamp(MainIndex), plusDI);
                    _directMovToken.MinusDI.AppendValue(MainSeries.GetTimeStamp(MainIndex), minusDI);

                    //Calculating DX
                    DX = 100 * (Math.Abs(plusDI - minusDI) / (plusDI + minusDI));
                    // Example: +DI 20 and -DI 10 give DX = 100 * 10 / 30 = 33.33, which is kept at
                    // PeriodIndex in _dxValues.
                    Ex.Update(_dxValues, PeriodIndex, DX);

                    // The damped average is recomputed over the whole DX list, and its entry at
                    // ADXIndex becomes this bar's ADX. With Period 14 and PeriodADX 3, ADXIndex
                    // first reaches 0 at MainIndex 16.
                    if (_dxValues.Count >= PeriodADX)
                    {
                        _dampedMovingAverage.SetSource(_dxValues);
                        _dampedMovingAverage.Update();
                        AppendValue(MainSeries.GetTimeStamp(MainIndex), _dampedMovingAverage[ADXIndex]);
                    }
                }
                else if (TrueRangeIndex >= 0)
                {
                    // Only TrueRangeIndex 0 to Period-2 reach this branch, so the seed sums hold
                    // Period-1 values, which is 13 bars for Period 14.
                    _trAccumulated += _directMovToken.MainSeries[TrueRangeIndex];
                    _plusDIAccumulated += _plusDMValues[TrueRangeIndex];
                    _minusDIAccumulated += _minusDMValues[TrueRangeIndex];
                }

                MoveNext();
            }

            // Step back one bar so the next call processes the last bar again, since live data can
            // still change it; not before the first period's sums are seeded, as those add each
            // bar once.
            if (PeriodIndex > 1)
            {
                MainIndex -= 1;
            }
        }

        /// <summary>
        /// Keeps the prior total minus one Period share and adds the new value. Example: prior 140,
        /// Period 14 and new 12 give 140 - 10 + 12 = 142.
        /// </summary>
        private double GetDMPeriodValue(double variableValue, double currentValue)
        {
            return variableValue - (variableValue / Period) + currentValue;
        }

        /// <summary>
        /// At PeriodIndex 0 the seed sums are smoothed with the current bar and added as first
        /// entries. Later bars smooth from the entry at PeriodIndex - 1, so the lists must be
        /// filled in bar order.
        /// </summary>
        private void CalculateDI(out double minusDI, out double plusDI)
        {
            minusDI = 0;
            plusDI = 0;
            if (PeriodIndex == 0)
            {
                _directMovToken.PlusDIValues.Add(GetDMPeriodValue(_plusDIAccumulated, _plusDMValues[TrueRangeIndex]));
                _minusDMPeriodValues.Add(GetDMPeriodValue(_minusDIAccumulated, _minusDMValues[TrueRangeIndex]));
                _trueRangePeriodValues.Add(GetDMPeriodValue(_trAccumulated, _directMovToken.MainSeries[TrueRangeIndex]));
            }
            else
            {
                Ex.Update(_trueRangePeriodValues, PeriodIndex,
                    GetDMPeriodValue(_trueRangePeriodValues[PeriodIndex - 1], _directMovToken.MainSeries[TrueRangeIndex]));
                Ex.Update(_minusDMPeriodValues, PeriodIndex,
                    GetDMPeriodValue(_minusDMPeriodValues[PeriodIndex - 1], _minusDMValues[TrueRangeIndex]));
                Ex.Update(_directMovToken.PlusDIValues, PeriodIndex,
                    GetDMPeriodValue(_directMovToken.PlusDIValues[PeriodIndex - 1], _plusDMValues[TrueRangeIndex]));
            }

            // Each DI is the smoothed DM as a percentage of smoothed true range, so 28 over 140
            // gives 20.
            minusDI = 100 * (_minusDMPeriodValues[PeriodIndex] / _trueRangePeriodValues[PeriodIndex]);
            plusDI = 100 * (_directMovToken.PlusDIValues[PeriodIndex] / _trueRangePeriodValues[PeriodIndex]);
        }

        /// <summary>
        /// At MainIndex 0 there is no previous bar, so nothing is stored.
        /// </summary>
        private void SetDMValues()
        {
            if (TrueRangeIndex >= 0)
            {
                // Example: a high of 105 after 102 gives +DM 3, and a low of 98 after 99 gives -DM
                // 1. +DM is larger, so 3 and 0 are stored.
                var plusDM = _highSeries[MainIndex] - _highSeries[MainIndex - 1];
                var minusDM = _lowSeries[MainIndex - 1] - _lowSeries[MainIndex];

                // Only the larger move counts and is clamped to zero when negative, while the
                // other side gets 0.
                if (plusDM > minusDM)
                {
                    Ex.Update(_plusDMValues, TrueRangeIndex, Math.Max(plusDM, 0));
                    Ex.Update(_minusDMValues, TrueRangeIndex, 0);
                    return;
                }

                if (plusDM < minusDM)
                {
                    Ex.Update(_minusDMValues, TrueRangeIndex, Math.Max(minusDM, 0));
                    Ex.Update(_plusDMValues, TrueRangeIndex, 0);
                    return;
                }
                // Equal moves leave both sides at 0.
                Ex.Update(_minusDMValues, TrueRangeIndex, 0);
                Ex.Update(_plusDMValues, TrueRangeIndex, 0);
            }
        }

    }
}
