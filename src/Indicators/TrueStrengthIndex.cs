/*
 * Computes and plots a true strength index from the close series, with an optional signal moving
 * average drawn over the result. RegisterParams declares the averaging type, two smoothing
 * periods, line, signal and scale settings. OnConfigChanged reads these settings back and rebuilds
 * the two moving-average objects only when their type or period changed. TrueAction validates the
 * close series and hands it with both averages to the calculating algorithm. It then appends
 * either just the newest value or the whole result, each value placed after a warm-up margin of
 * source bars.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using JalvaDor.CalculatingAlgorithms;
using JalvaDor.CalculatingAlgorithms.Indicators;
using JalvaDor.CalculatingAlgorithms.MovingAverages;
using JalvaDor.Indicators.Parameters;
using JalvaDor.Resources;
using TrueStrengthIndexAlgorithm = JalvaDor.CalculatingAlgorithms.Indicators.TrueStrengthIndex;
namespace JalvaDor.Indicators
{
    [ShortCut(Key.B, ModifierKeys.Control | ModifierKeys.Shift, "Ctrl+Shift+B")]
    public class TrueStrengthIndex : Indicator
    {
        private TrueStrengthIndexAlgorithm _calculateAlgoritm;
        /// <summary>
        /// First smoothing average, built from Period1; the second one is kept in the buffer beside
        /// its settings.
        /// </summary>
        private MovingAverageBase _firstMovingAverage;
        private int _periodMM2;
        /// <summary>
        /// Offset from a calculated value's index to its source bar, Period1 + Period2 - 1; with
        /// the defaults 25 + 13 - 1 = 37.
        /// </summary>
        private int _periodMargin;
        /// <summary>
        /// Builds the parameter list with its defaults: exponential averaging, periods 25 and 13
        /// each bounded to 2..300, and a signal line of period 3. It then registers the list under
        /// the indicator's menu name.
        /// </summary>
        internal static void RegisterParams(Type indicatorCLRType)
        {
            var parameters = new List<IndicatorParameter>
                                 {
                                     MovingAverageParameterFactory.CreateMovingAverage(CultureResource.TRUE_STRENGTH_INDEX_MOVING_AVERAGE_PERIOD_LABEL, ParameterType.MovingAverage, MovingAverageType.Exponential, CultureResource.TRUE_STRENGTH_INDEX_MOVING_AVERAGE_PERIOD_DESCRIPTION),                                    
                                     IndicatorParameterFactory.CreatePeriod(ParameterType.ptPeriods1, 25, 2, 300, CultureResource.PERIODS_MM_1, CultureResource.TRUE_STRENGTH_INDEX_PERIOD_MM1_DESCRIPTION),
                                     IndicatorParameterFactory.CreatePeriod(ParameterType.ptPeriods2, 13, 2, 300, CultureResource.PERIODS_MM_2, CultureResource.TRUE_STRENGTH_INDEX_PERIOD_MM2_DESCRIPTION),                                     
                                     IndicatorParameterFactory.CreateLabel(CultureResource.TRUE_STRENGTH_INDEX_LABEL),
                                     IndicatorParameterFactory.CreateOnlyLineChart(ParameterType.ptIndicatorLine, null, " " + CultureResource.MENU_STUDIES_TRUE_STRENGTH_INDEX),
                                     MovingAverageParameterFactory.CreateAddictionalMovingAverage(MovingAverageType.Exponential, 3, null, 2, 300, LinePattern.Solid, CultureResource.SIGNAL_LINE, CultureResource.TRUE_STRENGTH_INDEX_SIGNAL_LINE_DESCRIPTION, CultureResource.TRUE_STRENGTH_INDEX_PERIOD_SIGNAL_LINE_LABEL, CultureResource.TRUE_STRENGTH_INDEX_PERIOD_SIGNAL_LINE_DESCRIPTION, MovingAverageParameterFactory.HiddenProperties.Shift, CultureResource.SIGNAL_LINE),
                                 };

            // Fixes the scale to -100..100 with a visible grid and reference values at -25 and 25.
            var scaleConfig = new ScaleConfig {MinValue = -100, MaxValue = 100};
            scaleConfig.MaxElements = 10;
            scaleConfig.ReadyOnlyValues = false;
            scaleConfig.GridVisible = YesNoOption.Yes;
            scaleConfig.Values = new List<double> { -25, 25 };
            parameters.Add(IndicatorParameterFactory.CreateScaleParameter(scaleConfig));

            StockChartX_IndicatorsParameters.RegisterIndicatorParameters(indicatorCLRType, CultureResource.MENU_STUDIES_TRUE_STRENGTH_INDEX, parameters);
        }

        public TrueStrengthIndex(string name, ChartPanel chartPanel)
            : base(name, chartPanel, CultureResource.MENU_STUDIES_TRUE_STRENGTH_INDEX)
        {
            _calculateAlgoritm = new TrueStrengthIndexAlgorithm();
            // Runs before Init so the buffer's source list is an empty list rather than null from
            // construction on.
            ResetSeries();
            DecimalPrecision = 4;
            ShowValueMarker = true;
            CanShowColorIndicatorOnLastValueMarker = true;
            Init();
        }

        private ConfigBuffer _buffer = new ConfigBuffer();

        /// <summary>
        /// The type and both periods are read before _configIsChanged is checked, because that
        /// property compares them with the existing averages. Series are cleared and averages
        /// recreated only on a mismatch, so unchanged settings keep the averages' accumulated
        /// state.
        /// </summary>
        public override void OnConfigChanged()
        {
            base.OnConfigChanged();

            _buffer.MovingAverageType = (MovingAverageType)GetParameterValue(ParameterType.MovingAverage);
            _buffer.Period1 = Parse.ToInt32(GetParameterValue(ParameterType.ptPeriods1));
            _periodMM2 = Parse.ToInt32(GetParameterValue(ParameterType.ptPeriods2));

            if (_configIsChanged)
            {
                Clear();
                Reset();
                _firstMovingAverage = MovingAverageFactory.Create(_buffer.MovingAverageType, _buffer.Period1, 0);
                _buffer.SecondMovingAverage = MovingAverageFactory.Create(_buffer.MovingAverageType, _periodMM2, 0);
            }
            // Recomputed on every config change, even when the averages are kept.
            _periodMargin = _buffer.Period1 + _periodMM2 - 1;
            
            var indicatorName = GetParameterValue(ParameterType.ptIndicatorLabel) as string;
            LineParams = GetParameterValue(ParameterType.ptIndicatorLine) as LineConfig;
            Panel.ScaleConfig = GetParameterValue(ParameterType.ptIndicatorScale) as ScaleConfig;

            // For a label "TSI" and the defaults this yields "TSI 25," followed by the separator
            // and "13".
            VisibleName = indicatorName + " " + _buffer.Period1 + "," + Constants.PARAMETERS_SEPARATOR + _periodMM2;

            if (MovingAverageIndicador != null)
                MovingAverageIndicador.VisibleTableName = indicatorName;

            // With a signal indicator present, its name gets the signal prefix; otherwise any old
            // one is removed and a new one is built from parameters and inserted.
            if (MovingAverageIndicador != null)
                MovingAverageIndicador.VisibleName = CultureResource.SIGNAL + " " + MovingAverageIndicador.VisibleName;
            else
            {
                RemoveMovingAverageIndicator();
                GetMovingAverageIndicatorParameters(44881);
                InsertMovingAverageIndicator(0);
            }
        }
        
        /// <summary>
        /// True on the first call, since both averages start null, and whenever either average's
        /// type or period differs from the buffered settings.
        /// </summary>
        private bool _configIsChanged
        {
            get
            {
                return _firstMovingAverage == null ||
                    _buffer.SecondMovingAverage == null ||
                    _buffer.MovingAverageType != _firstMovingAverage.Type ||
                    _buffer.SecondMovingAverage.Type != _buffer.MovingAverageType ||
                    _firstMovingAverage.Periods != _buffer.Period1 ||
                    _buffer.SecondMovingAverage.Periods != _periodMM2;
            }
        }

        /// <summary>
        /// Returns false without calculating when the close series is missing or empty.
        /// </summary>
        protected override bool TrueAction()
        {
            if (!PreValidate())
                return false;

            // Incremental mode survives only if CanUpdate is set and the source count equals the
            // count stored by the previous run. Any change in count forces a full recalculation
            // and stores the new count.
            bool sequenceRebuilded = CanUpdate;
            if (_buffer.CalculatedElementsCount != _buffer.SourceList.Count)
            {
                sequenceRebuilded = false;
                _buffer.CalculatedElementsCount = _buffer.SourceList.Count;
            }

            var calculatedValues = _calculateAlgoritm.CalculateTSI(sequenceRebuilded, _buffer.SourceList, _buffer.Period1, _periodMM2, _firstMovingAverage, _buffer.SecondMovingAverage);

            if (sequenceRebuilded) // добавлены новые элементы
            {
                // Incremental mode appends only the newest value, at the source's last valid
                // timestamp.
                AppendValue(MainSeries.LastValidTimeStamp, calculatedValues.LastValue());
            }
            else
            {
                for (var i = 0; i < calculatedValues.Count; i++)
                {
                    // Value i belongs to source bar i + margin, so with the defaults the first
                    // value lands on bar 37.
                    AppendValue(MainSeries.GetTimeStamp(i + _periodMargin), calculatedValues[i]);
                }
            }
            // The signal average is recomputed from the TSI values. In incremental mode only the
            // last margin-sized stretch of records is re-appended; otherwise every record is.
            if (MovingAverageIndicatorIsVisible)
            {
                var seriesAccess = new NotNullSeriesDataAccess(this);
                CalculateMovingAverageIndicator(Name, calculatedValues.ToList(), sequenceRebuilded);

                var startPosition = sequenceRebuilded
                    ? seriesAccess.RecordCount - _periodMargin
                    : 0;
                for (var currentPosition = startPosition; currentPosition < seriesAccess.RecordCount; currentPosition++)
                    AppendMovingAverageValue(seriesAccess, currentPosition);
            }
            return _calculateResult = PostCalculate();
        }

        /// <summary>
        /// Takes the close series as source. A missing series reports an error, while an empty one
        /// just returns false.
        /// </summary>
        private bool PreValidate()
        {
            MainSeries = GetSourceSeries(SeriesTypeOHLC.Close);
            if (MainSeries == null)
            {
                ProcessError(string.Format("Source series for {0} not found.", FullName), Indicator.IndicatorErrorType.ShowErrorMessage);
                return false;
            }

            if (MainSeries.RecordCount <= 0)
                return false;

            // The buffer refers to the series' own value list, not a separate list.
            _buffer.SourceList = MainSeries.Values;
            return _buffer.SourceList.Count > 0;
        }
        
        private void ResetSeries()
        {
            _buffer.SourceList = new List<double>();
        }

        /// <summary>
        /// Holds settings and state compared between runs; CalculatedElementsCount is the source
        /// count seen at the last calculation.
        /// </summary>
        private class ConfigBuffer
        {
            public int CalculatedElementsCount { get; set; }
            public MovingAverageType MovingAverageType { get; set; }
            public int Period1 { get; set; }
            public IList<double> SourceList { get; set; }
            public MovingAverageBase SecondMovingAverage { get; set; }
        }
    }
}
