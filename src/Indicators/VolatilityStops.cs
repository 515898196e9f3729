/*
 * Builds a volatility-stop line from a chart's close, high and low series. GetVolatilityValues
 * turns the price series into a per-bar range, and ProcessCalculation smooths that range with a
 * simple moving average. BuildTopBottomSeries shifts windowed close extremes by the smoothed range
 * times the multiplier, giving a top and a bottom series. DrawVolatilityStop then picks one of the
 * two for each bar as the indicator's value. Both cursors step back one bar after each pass, so
 * the latest bar is recomputed on the next call. OnConfigChanged must run before the first
 * calculation because it creates the moving average that ProcessCalculation uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using JalvaDor.CalculatingAlgorithms;
using JalvaDor.CalculatingAlgorithms.Indicators;
using JalvaDor.CalculatingAlgorithms.MovingAverages;
using JalvaDor.Extensions;
using JalvaDor.Indicators.Parameters;
using JalvaDor.Resources;
namespace JalvaDor.Indicators
{
    [ShortCut(Key.S, ModifierKeys.Control | ModifierKeys.Alt, "Ctrl+Alt+S")]
    public class VolatilityStops : Indicator
    {
        private int _previousPeriod;
        private Volatility _previousVolatility;
        private MovingAverageBase _movingAverageSeries;
        /// <summary>
        /// Holds only the parsed Periods and Multiplier settings; the smoothing itself is done by
        /// _movingAverageSeries.
        /// </summary>
        private SimpleMovingAverage _movingAverageConfig = new SimpleMovingAverage();
        /// <summary>
        /// Next MainSeries bar to turn into top and bottom values; it persists between calls so
        /// later passes extend the series instead of rebuilding them.
        /// </summary>
        private int _topBottomIndex;
        private double _previousMultiplier;
        private Volatility _volatility;
        private LineConfig _vslineConfig;
        private TrueRange _trueRange;
        private PriceRange _tradingRange;
        private Series _topSeries;
        private Series _bottomSeries;
        public VolatilityStops(string name, ChartPanel chartPanel)
            : base(name, chartPanel, CultureResource.MENU_STUDIES_VOLATILITYSTOPS)
        {

            _topBottomIndex = 0;
            // Sentinel values that no parsed setting matches (periods are registered in the 2..500
            // range), so the first OnConfigChanged always clears and resets.
            _previousPeriod = int.MinValue;
            _previousVolatility = Volatility.Unknown;
            _previousMultiplier = double.MinValue;
            _trueRange = new TrueRange();
            _tradingRange = new PriceRange();
            _topSeries = new Series("PlotLineColor", SeriesTypeEnum.stLineChart, SeriesTypeOHLC.Close, null);
            _bottomSeries = new Series("VolatilityStopsDownLineColor", SeriesTypeEnum.stLineChart, SeriesTypeOHLC.Close, null);
            DecimalPrecision = 3;
            Init();
        }
        public override void OnConfigChanged()
        {
            base.OnConfigChanged();
            _volatility = Parse.ToEnum<Volatility>(GetParameterValue(ParameterType.ptVolatility));
            _movingAverageConfig.Periods = Parse.ToInt32(GetParameterValue(ParameterType.ptPeriods));
            _movingAverageConfig.Multiplier = Parse.ToDouble(GetParameterValue(ParameterType.Multiplier));
            _vslineConfig = GetParameterValue(ParameterType.VolatilityStops) as LineConfig;
            // Only a change in a calculation input discards the computed values; a line-style-only
            // change keeps them and just updates the drawing parameters below.
            if (_previousPeriod != _movingAverageConfig.Periods
                || _previousVolatility != _volatility
                || _previousMultiplier != _movingAverageConfig.Multiplier)
            {
                Clear();
                Reset();
                _previousPeriod = _movingAverageConfig.Periods;
                _previousVolatility = _volatility;
                _previousMultiplier = _movingAverageConfig.Multiplier;
            }
            LineParams = _vslineConfig;
            VisibleName = string.Format(CultureResource.VOLATILITYSTOPS_LABEL, _movingAverageConfig.Periods, _movingAverageConfig.Multiplier);
            // Created here rather than in the constructor, so ProcessCalculation depends on
            // OnConfigChanged having run first; Reset and Clear guard against the null case.
            if (_movingAverageSeries == null)
            {
                _movingAverageSeries = MovingAverageFactory.Create(MovingAverageType.Simple, 1, 0d);
            }
            _movingAverageSeries.Periods = _movingAverageConfig.Periods;
        }

        public override void Reset()
        {
            base.Reset();
            _trueRange.Reset();
            _tradingRange.Reset();
            if (_movingAverageSeries != null)
            {
                _movingAverageSeries.Reset();
            }
            // Clear does not rewind this cursor, so a full recalculation needs Reset as well, as
            // OnConfigChanged does.
            _topBottomIndex = 0;

        }
        protected override bool TrueAction()
        {
            // Returning false with no records or an error state skips the calculation entirely.
            if (ChartX.RecordCount == 0)
            {
                return false;
            }
            if (HasError)
            {
                return false;
            }
            return ProcessCalculation();
        }
        internal override void Clear()
        {
            base.Clear();
            _trueRange.Clear();
            _tradingRange.Clear();
            if (_movingAverageSeries != null)
            {
                _movingAverageSeries.Clear();
            }
            if (_bottomSeries != null)
            {
                _bottomSeries.ClearValues();
            }
            if (_topSeries != null)
            {
                _topSeries.ClearValues();
            }
        }
        internal static void RegisterParams(Type indicatorCLRType)
        {
            var prmList = new List<IndicatorParameter>();
            prmList.Add(IndicatorParameterFactory.CreateVolatility());
            prmList.Add(IndicatorParameterFactory.CreatePeriod(ParameterType.ptPeriods, 5, 2, 500));
            var prmMultiplier = IndicatorParameterFactory.CreateMultiplier("3.0", 1, 0.01, 5);
            prmMultiplier.Description = CultureResource.VOLATILITYSTOPS_MULTIPLIER_DESCRIPTION;
            prmList.Add(prmMultiplier);
            LineConfig lineConfig = new LineConfig();
            lineConfig.IsFixedColorFromColorScheme = YesNoOption.Yes;
            var prmVolatilityStops = IndicatorParameterFactory.CreateOnlyLineChart(ParameterType.VolatilityStops, lineConfig, "VolatilityStopsUpLineColor");
            prmVolatilityStops.LineConfigDrawingValidator = ValidationRuleFactory.EnumList(SeriesTypeEnum.stDash, SeriesTypeEnum.stCross);
            prmVolatilityStops.Category = CultureResource.PROPERTY_CATEGORY_DRAWING;
            prmList.Add(prmVolatilityStops);
            StockChartX_IndicatorsParameters.RegisterIndicatorParameters(indicatorCLRType, CultureResource.MENU_STUDIES_VOLATILITYSTOPS, prmList);
        }
        private bool ProcessCalculation()
        {
            bool result;
            // Also assigns MainSeries to the close series, which BuildTopBottomSeries reads next,
            // so this call must come first.
            var source = GetVolatilityValues();
            _movingAverageSeries.SetSource(source);
            // MainIndex 0 means nothing has been drawn yet, so a full Calculate runs; otherwise
            // Update only extends the existing averages.
            if (MainIndex == 0)
            {
                _movingAverageSeries.Calculate();
            }
            else
            {
                _movingAverageSeries.Update();
            }
            BuildTopBottomSeries();
            DrawVolatilityStop();
            _calculateResult = result = PostCalculate();
            return result;
        }
        private void DrawVolatilityStop()
        {

            var high = GetSourceSeries(SeriesTypeOHLC.High);
            var low = GetSourceSeries(SeriesTypeOHLC.Low);
            // MainIndex indexes _topSeries directly, while the high and low values are looked up
            // by that bar's timestamp because the two series start at different bars.
            while (MainIndex < _topSeries.RecordCount)
            {
                var date = _topSeries.GetTimeStamp(MainIndex);
                var top = _topSeries[MainIndex];
                var bottom = _bottomSeries[MainIndex];
                var topDistance = top - (high as ISeriesDataAccess).GetValue(date);
                var bottomDistance = (low as ISeriesDataAccess).GetValue(date) - bottom;
                double value;
                // Example: top 105 and high 102 give a distance of 3, low 98 and bottom 96 give 2;
                // since 3 is greater, the stop takes the top value 105.
                if (topDistance > bottomDistance)
                {
                    value = top;
                }
                else if (topDistance < bottomDistance)
                {
                    value = bottom;
                }
                else if (this.GetValuesBeforeIndex(MainIndex - 1, 1).FirstOrDefault() == _topSeries.GetValuesBeforeIndex(MainIndex - 1, 1).FirstOrDefault())
                {
                    value = top;
                }
                else
                {
                    value = bottom;
                }
                AppendValue(date, value);
                MoveNext();
            }
            // Stepping back one bar makes the next call redraw the last bar, which may still be
            // changing.
            if (MainIndex > 0)
            {
                MainIndex -= 1;
            }
        }
        private void BuildTopBottomSeries()
        {
            int lowhIndex;
            double top;
            double bottom;
            DateTime date;
            for (; _topBottomIndex < MainSeries.RecordCount; _topBottomIndex++)
            {
                // Offset between the price bar and the smoothed-range index. With Periods 5, true
                // range maps bar 5 to average index 0, so bars 0 to 4 are skipped. Trading range
                // maps bar 4 to index 0, skipping bars 0 to 3.
                lowhIndex = _topBottomIndex - (_movingAverageConfig.Periods - (_volatility == Volatility.TradingRange ? 1 : 0));
                if (lowhIndex < 0)
                {
                    continue;
                }
                date = MainSeries.GetTimeStamp(_topBottomIndex);
                // The top is built from the minimum and the bottom from the maximum of the same
                // window of Periods close values.
                top = MainSeries.GetValuesBeforeIndex(_topBottomIndex, _movingAverageConfig.Periods).Min();
                bottom = MainSeries.GetValuesBeforeIndex(_topBottomIndex, _movingAverageConfig.Periods).Max();
                var volatilityValues = _movingAverageSeries[lowhIndex] * _movingAverageConfig.Multiplier;
                // The period ID from the chart's main series is stored with each point so the top
                // and bottom series align with the chart's bars.
                var ph = ChartX.MainSeries.GetPeriodID(date);
                _topSeries.AppendValue(date, top + volatilityValues, ph);
                _bottomSeries.AppendValue(date, bottom - volatilityValues, ph);
            }
            // Rewinds one bar so the last, possibly incomplete bar is recomputed on the next pass.
            if (_topBottomIndex > 0)
            {
                _topBottomIndex--;
            }
        }
        private IList<double> GetVolatilityValues()
        {
            object result = null;
            MainSeries = GetSourceSeries(SeriesTypeOHLC.Close);
            var low = GetSourceSeries(SeriesTypeOHLC.Low);
            var high = GetSourceSeries(SeriesTypeOHLC.High);
            // True range takes close as its main source plus the high and low series; any other
            // setting uses the high and low range only.
            if (_volatility == Volatility.TrueRange)
            {
                _trueRange.SetSource(MainSeries);
                _trueRange.HighValueSource.SetSource(high);
                _trueRange.LowValueSource.SetSource(low);
                result = _trueRange;
            }
            else
            {
                _tradingRange.SetSource(high, low);
                result = _tradingRange;
            }
            // The choice between Calculate and Update follows the same rule as the moving average
            // in ProcessCalculation. The algorithm object is itself returned as the list of range
            // values.
            if (MainIndex == 0)
            {
                (result as CalculatingAlgorithmBase).Calculate();
                return result as CalculatingAlgorithmBase;
            }
            else
            {
                (result as CalculatingAlgorithmBase).Update();
                return result as CalculatingAlgorithmBase;
            }

        }
    }
}
