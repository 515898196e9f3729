/*
 * Plots a moving average of one price series taken from the chart's OHLC data, with each value
 * offset by a configurable shift. OnConfigChanged copies the parameter values into fields and into
 * the shared average object, creating a new one only when the average type changes. TrueAction
 * then either updates the average and appends just the newest point, or recalculates everything
 * and replots. CanUpdate chooses between these by comparing the state recorded at the last
 * calculation with the current settings. RegisterParams declares the parameters and defaults that
 * OnConfigChanged reads back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using JalvaDor.CalculatingAlgorithms;
using JalvaDor.CalculatingAlgorithms.MovingAverages;
using JalvaDor.Commands;
using JalvaDor.Indicators.Parameters;
using JalvaDor.PaintObjects;
using JalvaDor.Resources;

namespace JalvaDor.Indicators
{
    [ShortCut(Key.M, ModifierKeys.Control, "Ctrl+M")]
    public class MovingAverage : Indicator
    {
        #region Private Fields

        private SeriesTypeOHLC _seriesTypeSource;
        /// <summary>
        /// Holds the average object together with the source series type and shift used at the last
        /// calculation, so CanUpdate can detect changed settings.
        /// </summary>
        private AsyncExtensions.MovingAverageState _state;
        private double _shift;

        #endregion

        public MovingAverage(string name, ChartPanel chartPanel)
            : base(name, chartPanel, CultureResource.MENU_STUDIES_MOVING_AVERAGE)
        {
            Init();
        }

        #region Public Properties

        public override bool CanUpdate
        {
            get {
                // Incremental updating needs an average that already has values, has finished
                // calculating, and was last run with the same source series and shift; any other
                // case forces a full recalculation.
                if (_state.Average.Count > 0)
                {
                    if (_state.Average.IsCalculated)
                    {
                        if (_state.SourceSeriesType == _seriesTypeSource)
                        {
                            return _state.Shift == _shift;
                        }
                    }
                }

                return false;
            }
        }

        #endregion

        #region Public Methods and Operators

        public override void Reset()
        {
            _state.Average.Reset();
        }
        
        public override void OnConfigChanged()
        {
            base.OnConfigChanged();

            MovingAverageType maType = (MovingAverageType)GetParameterValue(ParameterType.MovingAverage);
            _seriesTypeSource = Parse.ToEnum<SeriesTypeOHLC>(GetParameterValue(ParameterType.ptSourceSeries));
            LineParams = GetParameterValue(ParameterType.MovingAverageLine) as LineConfig;

            // The existing average is kept unless its type changed, so a change of periods alone
            // reuses the same object.
            if (_state.Average == null || _state.Average.Type != maType) _state.Average = MovingAverageFactory.Create(maType);

            _state.Average.Periods = Parse.ToInt32(GetParameterValue(ParameterType.ptPeriodsMM));
            _shift = Parse.ToDouble(GetParameterValue(ParameterType.ptShiftMM));
            _state.Average.Shift = _shift;
            VisibleName = _state.Average.Label;

            // Both marker flags follow the same setting, so a Hidden scale marker turns off the
            // color indicator and the value marker together.
            CanShowColorIndicatorOnLastValueMarker = LineParams.ShowScaleMarker != ShowScaleMarkerStyle.Hidden;
            ShowValueMarker = LineParams.ShowScaleMarker != ShowScaleMarkerStyle.Hidden;
        }

        protected override void OnDispose()
        {
            base.OnDispose();

            if (_state.Average != null)
                _state.Average.Dispose();
        }

        protected override bool TrueAction()
        {
            var sds = GetSourceSeries(_seriesTypeSource);

            // Falls back to a simple average if no average was created by configuration before the
            // first calculation.
            if (_state.Average == null)
                _state.Average = MovingAverageFactory.Create(MovingAverageType.Simple);
            
            _state.Average.SetSource(sds);

            var sdsIndex = 0;

            if (CanUpdate)
            {
                // Starting at the last record makes the loop below append only the newest point.
                sdsIndex = (sds as ISeriesDataAccess).RecordCount - 1;
                _state.Average.Update();
            }
            else
            {
                _state.Average.Calculate();
                // The full path removes all plotted values so the loop can re-append them from the
                // first record.
                Clear();
            }

            for (; sdsIndex < (sds as ISeriesDataAccess).RecordCount; sdsIndex++)
            {
                // The average has no value for the first Periods-1 records; with Periods 14,
                // record 13 maps to average index 0 and records 0 to 12 are skipped.
                var maIndex = sdsIndex - (_state.Average.Periods - 1);

                if (maIndex >= 0)
                    AppendValue((sds as ISeriesDataAccess).GetTimeStamp(sdsIndex), CalculatingAlgorithmsUtils.Shift(_state.Average[maIndex], _shift));
            }

            // Recording the settings used here lets the next CanUpdate check detect a changed
            // shift or source.
            _state.Shift = _shift;
            _state.SourceSeriesType = _seriesTypeSource;

            _calculateResult = PostCalculate();

            return _calculateResult;
        }

       
        #endregion

        #region Methods

        internal static void RegisterParams(Type indicatorCLRType)
        {
            var description = CultureResource.MENU_STUDIES_MOVING_AVERAGE;

            var parms = new List<IndicatorParameter>
            {
                MovingAverageParameterFactory.CreateMovingAverage(string.Empty, ParameterType.MovingAverage, MovingAverageType.Simple),
                IndicatorParameterFactory.CreatePeriod(ParameterType.ptPeriodsMM, 14, 2, 500),
                new IndicatorParameter
                {
                    Name = CultureResource.INDICATOR_PARAMETER_SOURCE_SERIES,
                    ParameterType = ParameterType.ptSourceSeries,
                    DefaultValue = SeriesTypeOHLC.Close,
                    ValueType = typeof(SeriesTypeOHLC),
                    OwnerName = string.Empty,
                    EnumValidator = ValidationRuleFactory.EnumList(
                        SeriesTypeOHLC.Close,
                        SeriesTypeOHLC.TypicalPrice,
                        SeriesTypeOHLC.WeightedClose,
                        SeriesTypeOHLC.Open,
                        SeriesTypeOHLC.High,
                        SeriesTypeOHLC.Low
                    )
                },
                MovingAverageParameterFactory.CreateShift(ParameterType.ptShiftMM),
                MovingAverageParameterFactory.CreateLineConfig(ParameterType.MovingAverageLine, LinePattern.Solid, true)                
            };

            // Registers these parameters under the given indicator type with the moving-average
            // menu text as description.
            StockChartX_IndicatorsParameters.RegisterIndicatorParameters(indicatorCLRType, description, parms);
        }

        #endregion
    }
}
