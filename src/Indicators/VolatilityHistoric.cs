/*
 * Computes a historic volatility line from closing prices: the standard deviation of returns over
 * a configurable window, scaled to percent and optionally annualized by bar period.
 * OnConfigChanged reads the parameters and clears and resets stored state when the window or the
 * annualize option changes, so the next calculation starts over. TrueAction calls
 * ProcessCalculation. It feeds the close series to a return algorithm, in full when MainIndex is 0
 * and incrementally otherwise. It then appends one value per bar once enough returns exist, and
 * finally draws an optional moving average over the non-null values.
 */
using JalvaDor.CalculatingAlgorithms.Indicators;
using JalvaDor.Framework.Extensions;
using JalvaDor.Indicators.Parameters;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
namespace JalvaDor.Indicators
{
    [ShortCut(Key.S, ModifierKeys.Control, "Ctrl+S")]
    public class VolatilityHistoric : Indicator
    {
        /// <summary>
        /// The previous window and annualize values are compared with the current ones to detect a
        /// change that makes the computed values stale.
        /// </summary>
        private bool _previousAnnualize;
        private bool _annualize;
        private LineConfig _vhilineConfig;
        /// <summary>
        /// Holds the next non-null value index for the moving average, kept across calls so that
        /// only new points are appended.
        /// </summary>
        private int _mmIndex;
        private ReturnCalculationAlgorithm _returnCalculationAlgorithm;
        private int _previousPeriods;
        private int _periods;
        private string _indicatorLabel;

        public VolatilityHistoric(string name, ChartPanel chartPanel)
          : base(name, chartPanel, CultureResource.MENU_STUDIES_VOLATILITY_HISTORIC)
        {
            _mmIndex = 0;
            // The int.MinValue sentinel can never equal a parsed window, so the first
            // OnConfigChanged always clears and resets.
            _previousPeriods = int.MinValue;
            _previousAnnualize = false;
            _returnCalculationAlgorithm = new ReturnCalculationAlgorithm();
            ShowValueMarker = CanShowColorIndicatorOnLastValueMarker = true;
            if (chartPanel != null)
                chartPanel.AdditionalSymbolLabel = string.Format(CultureInfo.InvariantCulture, CultureResource.VOLATILITY_HISTORIC_ADDICTIONAL_LABEL, "Ctrl+S");
            Init();
        }

        public override void OnConfigChanged()
        {
            base.OnConfigChanged();
            _periods = Parse.ToInt32(GetParameterValue(ParameterType.ptPeriods));
            _annualize = Parse.ToEnum<YesNoOption>(GetParameterValue(ParameterType.ptAnnualize)) == YesNoOption.Yes;
            _indicatorLabel = GetParameterValue(ParameterType.ptIndicatorLabel) as string;
            _vhilineConfig = GetParameterValue(ParameterType.VolatilityHistoric) as LineConfig;
            // Only the window or the annualize option invalidates the values; a label or line
            // style change just updates the display.
            if (_previousPeriods != _periods || _previousAnnualize != _annualize)
            {
                Clear();
                Reset();
                _previousPeriods = _periods;
                _previousAnnualize = _annualize;
            }
            Panel.ScaleConfig = DefaultScaleConfig;
            Panel.ScaleConfig.LabelMode = LabelMode.MaxMin;
            LineParams = _vhilineConfig;
            VisibleName = _annualize
                ? string.Format(CultureResource.INDICATOR_NOT_FROM_ANOTHER_SYMBOL, _indicatorLabel, EnumExtender.ToShortName(ParameterType.ptAnnualize), _periods)
                : string.Format(CultureResource.INDICATOR_NOT_FROM_ANOTHER_SYMBOL, _indicatorLabel, _periods);
            // The moving average indicator is removed and inserted again so that it picks up its
            // current parameters.
            RemoveMovingAverageIndicator();
            GetMovingAverageIndicatorParameters(CultureResource.MOVING_AVERAGE_INDICATOR_PRIMARY_NAME);
            InsertMovingAverageIndicator(1);
        }

        public override void Reset()
        {
            base.Reset();
            _mmIndex = 0;
            _returnCalculationAlgorithm.Reset();
        }

        protected override bool TrueAction()
        {
            if (ChartX.RecordCount == 0)
                return false;
            if (HasError)
                return false;
            return ProcessCalculation();
        }

        internal override void Clear()
        {
            base.Clear();
            _returnCalculationAlgorithm.Clear();
        }

        internal static void RegisterParams(Type indicatorCLRType)
        {
            List<IndicatorParameter> parameters = new List<IndicatorParameter>();
            // The window defaults to 30 bars and ranges from 2 to 500.
            parameters.Add(IndicatorParameterFactory.CreatePeriod(ParameterType.ptPeriods, 30, 2.0, 500.0));
            parameters.Add(IndicatorParameterFactory.CreateYesNoOption(ParameterType.ptAnnualize, YesNoOption.No));
            parameters.Add(IndicatorParameterFactory.CreateLabel(CultureResource.VOLATILITY_HISTORIC_LABEL));
            LineConfig lineConfig = new LineConfig();
            lineConfig.IsFixedColorFromColorScheme = YesNoOption.Yes;
            IndicatorParameter lineParameter = IndicatorParameterFactory.CreateLine(ParameterType.VolatilityHistoric, lineConfig, Colors.Gray, Colors.Blue);
            lineParameter.Category = CultureResource.PROPERTY_CATEGORY_DRAWING;
            parameters.Add(lineParameter);
            parameters.Add(MovingAverageParameterFactory.CreateAddictionalMovingAverage(MovingAverageType.None, 3, null, 2.0, 300.0, LinePattern.Solid, null, null, null, null, MovingAverageParameterFactory.HiddenProperties.Shift));
            StockChartX_IndicatorsParameters.RegisterIndicatorParameters(indicatorCLRType, CultureResource.MENU_STUDIES_VOLATILITY_HISTORIC, parameters);
        }

        private bool ProcessCalculation()
        {
            MainSeries = GetSourceSeries(SeriesTypeOHLC.Close);
            int ticks = ChartX.GetAvailableTicks();
            _returnCalculationAlgorithm.Source.SetSource(MainSeries);
            // MainIndex 0 means nothing has been computed yet, so all returns are calculated;
            // otherwise Update adds only the new ones.
            if (MainIndex == 0)
                _returnCalculationAlgorithm.Calculate(short.MaxValue);
            else
                _returnCalculationAlgorithm.Update();

            while (MainIndex < MainSeries.RecordCount)
            {
                // No value is produced until MainIndex reaches the window. With a window of 30,
                // the first value comes at MainIndex 30 and uses return positions 0 to 29.
                int start = MainIndex - _periods;
                if (start >= 0)
                {
                    double standardDeviation = LinqExtensions.StdDev(_returnCalculationAlgorithm.Skip<double>(start).Take<double>(_periods));
                    // Scales the deviation to percent, so 0.012 becomes 1.2.
                    double d = standardDeviation * 100.0;
                    Annualize(ref d, ticks);
                    AppendValue(MainSeries.GetTimeStamp(MainIndex), d, false);
                }
                MoveNext();
            }

            // Steps back one bar so the next call processes the last bar again.
            if (MainIndex > 0)
                MainIndex--;
            DrawMovingAverage();
            bool result = PostCalculate();
            _calculateResult = result;
            return result;
        }

        /// <summary>
        /// Multiplies the value by the square root of the bar periods in a year. Daily bars give
        /// sqrt(252) ≈ 15.87, so 1.2 becomes about 19.05. Types without a case, and any call with
        /// annualizing off, leave the value unchanged.
        /// </summary>
        private void Annualize(ref double value, int factor)
        {
            if (!_annualize)
                return;
            switch (ChartX.PeriodType)
            {
                case PeriodType.OneMinute:
                case PeriodType.FiveMinutes:
                case PeriodType.TenMinutes:
                case PeriodType.FifteenMinutes:
                case PeriodType.TwentyMinutes:
                case PeriodType.ThirtyMinutes:
                case PeriodType.OneHour:
                case PeriodType.TwoHours:
                    // Intraday bars use 252 trading days times the tick count from
                    // ChartX.GetAvailableTicks. For example, 8 ticks give sqrt(2016) ≈ 44.9.
                    value *= Math.Sqrt(252 * factor);
                    return;
                case PeriodType.Daily:
                    value *= Math.Sqrt(252.0);
                    return;
                case PeriodType.Weekly:
                    value *= Math.Sqrt(52.0);
                    return;
                case PeriodType.Monthly:
                    value *= Math.Sqrt(12.0);
                    return;
                default:
                    return;
            }
        }

        private void DrawMovingAverage()
        {
            if (!MovingAverageIndicatorIsVisible)
                return;
            NotNullSeriesDataAccess notNullSeriesDataAccess = new NotNullSeriesDataAccess(this);
            // The last argument tells the calculation whether earlier moving average points were
            // already appended.
            CalculateMovingAverageIndicator(Name, notNullSeriesDataAccess.NotNullValues.ToList<double>(), _mmIndex != 0);
            while (_mmIndex < notNullSeriesDataAccess.RecordCount)
            {
                AppendMovingAverageValue(notNullSeriesDataAccess, _mmIndex);
                _mmIndex++;
            }
            // Steps back like the main index, so the last moving average point is appended again
            // on the next call.
            if (_mmIndex > 0)
                _mmIndex--;
        }
    }
}
