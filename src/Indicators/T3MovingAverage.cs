/*
 * Implements the T3 moving average chart indicator and its signal line. OnConfigChanged reads the
 * periods, volume factor, smoothing method, source series and line style into a
 * T3MovingAverageAlgorithm, then rebuilds the attached signal moving average. Each calculation
 * pass feeds the chosen OHLC series to the algorithm and appends values from the warm-up index
 * onward. It then recomputes the signal line over the indicator's own non-null values.
 * _currentIndex carries progress between passes, so later passes append only new bars or recompute
 * the last one. RegisterParams declares the parameters, defaults and ranges that OnConfigChanged
 * later reads by ParameterType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaDor.CalculatingAlgorithms.Indicators;
using JalvaDor.Indicators.Parameters;
using JalvaDor.Data;

namespace JalvaDor.Indicators
{
	[ShortCut(System.Windows.Input.Key.V, System.Windows.Input.ModifierKeys.Control | System.Windows.Input.ModifierKeys.Alt, "Ctrl+Alt+V")]
    public partial class T3MovingAverage : Indicator
    {
        private MovingAverageType _methodType;
        /// <summary>
        /// Last source index handled by the previous pass. Reset sets it to -1, so the next pass
        /// starts again from index 0.
        /// </summary>
        private int _currentIndex;
        private SeriesTypeOHLC _sourceSeries;
        private double _vFactor;
        /// <summary>
        /// Created with periods 3 and the Exponential method, the same defaults RegisterParams
        /// declares. OnConfigChanged overwrites these settings.
        /// </summary>
        private T3MovingAverageAlgorithm _movingAverageT3;

        public T3MovingAverage(string name, ChartPanel chartPanel)
            : base(name, chartPanel, CultureResource.MENU_STUDIES_T3_MOVING_AVERAGE)
        {
            _movingAverageT3 = new T3MovingAverageAlgorithm(3, MovingAverageType.Exponential);
            Init();
        }

        public override string LabelForPanel
        {
            get
	        {
                return StockChartX_IndicatorsShortcuts_Resources.LABEL_FOR_PANEL_SHORCUT +
                    IndicatorUtils.FormatLabelPeriodic(this, par => par.ParameterType == ParameterType.ptPeriods)
                    + " T3 Factor " + _vFactor;
	        }
        }

        public override void Reset()
        {
            base.Reset();

            _movingAverageT3.Reset();
            ResetMovingAverageIndicator();

            // -1 so that the increment at the start of ProcessCalculation yields 0, which selects
            // a full Calculate instead of an incremental Update.
            _currentIndex = -1;
        }

        public override void OnConfigChanged()
        {
            base.OnConfigChanged();

            // The T3 line gets order 0 and the signal line below gets order 1.
            InternalOrder = 0;
            object line = GetParameterValue(ParameterType.ptIndicatorLine);

            // The line style is applied only when the stored value is a LineConfig; otherwise the
            // previous LineParams stay in effect.
            if (line is LineConfig)
            {
                LineParams = (LineConfig)line;
            }

            // The signal average is removed and reinserted so that it picks up any changed
            // MovingAverageLine settings.
            RemoveMovingAverageIndicator();
            GetMovingAverageIndicatorParameters(ParameterType.MovingAverageLine);
            InsertMovingAverageIndicator(0);
            
            if (MovingAverageIndicador != null)
            {
                MovingAverageIndicador.InternalOrder = 1;
				MovingAverageIndicador.LabelParamsEnabled = false;
                MovingAverageIndicador.VisibleName = StockChartX_IndicatorsToolTipTexts_Resources.INDICATOR_T3_TOOLTIP_SIGNAL;
                MovingAverageIndicador.ForceLabelVisible = true;
            }

            // The method, factor and periods are pushed into the algorithm here, so the next
            // calculation pass uses them.
            _methodType = Parse.ToEnum<MovingAverageType>(GetParameterValue(ParameterType.ptTypeCalc));
            _movingAverageT3.CalculationMethod = _methodType;

            SeriesTypeOHLC sourceSeries = Parse.ToEnum<SeriesTypeOHLC>(GetParameterValue(ParameterType.ptSourceSeries));
            _sourceSeries = sourceSeries;

            _vFactor = Parse.ToDouble(GetParameterValue(ParameterType.VFactor));
            _movingAverageT3.FactorV = _vFactor;

            int periods = Parse.ToInt32(GetParameterValue(ParameterType.ptPeriods));
            _movingAverageT3.Periods = periods;
        }

        protected override bool TrueAction()
        {
            // With no records, the pass reports false and nothing is calculated.
            if (ChartX.RecordCount == 0)
            {
                return false;
            }

            return ProcessCalculation();
        }

        internal static void RegisterParams(Type indicatorCLRType)
        {
            IndicatorParameter sourceSeriesParameter = new IndicatorParameter();
            sourceSeriesParameter.Name = CultureResource.INDICATOR_PARAMETER_SOURCE_SERIES;
            sourceSeriesParameter.ParameterType = ParameterType.ptSourceSeries;
            sourceSeriesParameter.DefaultValue = SeriesTypeOHLC.Close;
            sourceSeriesParameter.ValueType = typeof(SeriesTypeOHLC);
            sourceSeriesParameter.OwnerName = string.Empty;
            sourceSeriesParameter.EnumValidator = ValidationRuleFactory.EnumList(SeriesTypeOHLC.Close, SeriesTypeOHLC.TypicalPrice, SeriesTypeOHLC.WeightedClose, SeriesTypeOHLC.Open, SeriesTypeOHLC.High, SeriesTypeOHLC.Low);

            IndicatorParameter t3MethodParameter = new IndicatorParameter();
            t3MethodParameter.Name = CultureResource.INDICATOR_T3_METHOD_PARAMETER;
            t3MethodParameter.Description = CultureResource.MASS_INDEX_MOVING_AVERAGE_DESCRIPTION;
            t3MethodParameter.ParameterType = ParameterType.ptTypeCalc;
            t3MethodParameter.DefaultValue = MovingAverageType.Exponential;
            t3MethodParameter.ValueType = typeof(MovingAverageType);
            t3MethodParameter.EnumValidator = ValidationRuleFactory.EnumList(MovingAverageType.Simple, MovingAverageType.Damped, MovingAverageType.Exponential, MovingAverageType.Triangular, MovingAverageType.Weighted);

            IndicatorParameter vFactorOfT3MA = new IndicatorParameter();
            vFactorOfT3MA.Name = CultureResource.INDICATOR_T3_V_FACTOR_PARAMETER;
            vFactorOfT3MA.Description = CultureResource.INDICATOR_T3_V_FACTOR_PARAMETER_DESCRIPTION;
            vFactorOfT3MA.ParameterType = ParameterType.VFactor;
            vFactorOfT3MA.DefaultValue = 0.7;
            // The volume factor is limited to 0 to 1 in steps of 0.1, with a default of 0.7.
            vFactorOfT3MA.Range = new NumericalRange(0, 1, 0.1);
            vFactorOfT3MA.ValueType = typeof(double);

            IndicatorParameter indicatorLineParameter = new IndicatorParameter();
            indicatorLineParameter.Name = CultureResource.MENU_STUDIES_T3_MOVING_AVERAGE;
            indicatorLineParameter.ParameterType = ParameterType.ptIndicatorLine;
            indicatorLineParameter.DefaultValue = new LineConfig
                {
                    LineColor = IndicatorParameterFactory.GetDefaultColor(ParameterType.ptIndicatorLine, IndicatorType.ElderForceIndex)
                };
            indicatorLineParameter.ValueType = typeof(LineConfig);
            indicatorLineParameter.OwnerName = string.Empty;
            indicatorLineParameter.TwinParameter = false;
            indicatorLineParameter.LineConfigDrawingValidator = ValidationRuleFactory.EnumList(SeriesTypeEnum.stLineChart);

            object additionalMovingAverage = CreateSignalLineParameter();

            // Periods default to 3 and are bounded to 2 through 300.
            StockChartX_IndicatorsParameters.RegisterIndicatorParameters(indicatorCLRType, CultureResource.MENU_STUDIES_T3_MOVING_AVERAGE, new List<IndicatorParameter>{
                IndicatorParameterFactory.CreatePeriod(ParameterType.ptPeriods, 3, 2, 300, CultureResource.INDICATOR_PARAMETER_PERIODS, CultureResource.DESCRIPTION_INDICATOR_PERIODS),
                vFactorOfT3MA,
                sourceSeriesParameter,
                t3MethodParameter,
                indicatorLineParameter,
                (IndicatorParameter) additionalMovingAverage});
        }


		private bool ProcessCalculation()
		{
			ISeriesDataAccess source = GetSourceSeries(_sourceSeries);
			_movingAverageT3.SetSourceT3(source);
			// First index that gets a value is (periods - 1) * 6. With periods 3 that is 12, so
			// indices 0 to 11 are left without output.
			int startT3Index = (_movingAverageT3.Periods - 1) * 6;
			int sourceRecordCount = source.RecordCount;

			_currentIndex++;

			// If the incremented index is past the end, no new bar has arrived and the last bar is
			// recomputed. Example: 100 records and a previous index of 99 give 100, which is
			// stepped back to 99.
			bool updateLastBar = _currentIndex >= sourceRecordCount && sourceRecordCount > 0;
			if (updateLastBar)
			{
				_currentIndex = sourceRecordCount - 1;
			}

			// Index 0 means a fresh start, so the algorithm runs a full Calculate. Any other index
			// uses Update to extend the existing results.
			if (_currentIndex == 0)
			{
				_movingAverageT3.Calculate(short.MaxValue);
			}
			else
			{
				_movingAverageT3.Update();
			}

			while (_currentIndex < sourceRecordCount)
			{
				// Warm-up bars are skipped, but the index still advances past them.
				if (_currentIndex >= startT3Index && _currentIndex < source.RecordCount)
				{
					DateTime timeStamp = source.GetTimeStamp(_currentIndex);
					double indicatorValue = _movingAverageT3.GetValueByMainSeriesIndex(_currentIndex);

					AppendValue(timeStamp, indicatorValue);
				}

				_currentIndex++;
			}


			// The loop exits at sourceRecordCount, so stepping back one leaves _currentIndex on
			// the last processed bar. The next pass's increment then lands on the first new bar.
			_currentIndex--;
			CalculateMovingAverage(updateLastBar);

			// The outcome of PostCalculate is kept in _calculateResult and also returned.
			return _calculateResult = PostCalculate();
		}

        /// <summary>
        /// Computes the signal line from this indicator's output, skipping all work while the
        /// signal line is hidden.
        /// </summary>
        private void CalculateMovingAverage(bool updateLastBar)
        {
            if (!MovingAverageIndicatorIsVisible)
            {
                return;
            }

            // The signal average is fed only the non-null indicator values, so the warm-up bars
            // without values do not enter it.
            NotNullSeriesDataAccess notNullSource = new NotNullSeriesDataAccess(this);
            CalculateMovingAverageIndicator(Name, notNullSource.NotNullValues.ToList(), updateLastBar);

            int i = 0;

            // When only the last bar changed, just that record is appended again. Otherwise every
            // record from 0 is appended.
            if (updateLastBar)
            {
                i = RecordCount - 1;
            }

			while (i < RecordCount)
			{
				AppendMovingAverageValue(this, i);

				i++;
			}
        }

        /// <summary>
        /// Builds the signal-line parameter as a Simple moving average with a dashed yellow line
        /// and the shift property hidden. It then relabels the parameter and its period and line
        /// sub-parameters with T3-specific names and descriptions.
        /// </summary>
        private static IndicatorParameter CreateSignalLineParameter()
        {
            JalvaDor.Indicators.Parameters.MovingAverageParameterFactory.HiddenProperties hiddenProperties = JalvaDor.Indicators.Parameters.MovingAverageParameterFactory.HiddenProperties.Shift;
            object ma = JalvaDor.Indicators.Parameters.MovingAverageParameterFactory.CreateAddictionalMovingAverage(MovingAverageType.Simple, 3, null, 2, 300, LinePattern.Dash, "Yellow", string.Empty, null, null, hiddenProperties, "Yellow");

            (ma as IndicatorParameter).Name = CultureResource.SIGNAL_LINE;
            (ma as IndicatorParameter).Description = CultureResource.INDICATOR_T3_SIGNAL_LINE_PARAMETER_DESCRIPTION;

            // Only the ptPeriodsMM and MovingAverageLine sub-parameters are renamed; any others
            // keep their factory texts.
            foreach (var param in (ma as IndicatorParameter).DependentParams)
            {
                if (param.ParameterType == ParameterType.ptPeriodsMM)
                {
                    param.Name = CultureResource.INDICATOR_T3_SIGNAL_LINE_PERIODS_PARAMETER;
                    param.Description = CultureResource.INDICATOR_T3_SIGNAL_LINE_PERIODS_PARAMETER_DESCRIPTION;
                }
                else if (param.ParameterType == ParameterType.MovingAverageLine)
                {
                    param.Name = CultureResource.SIGNAL_LINE;
                    param.Description = CultureResource.INDICATOR_T3_SIGNAL_LINE_LINE_PARAMETER_DESCRIPTION;
                }
            }

            return ma as IndicatorParameter;
        }
    }

}
