/*
 * Computes a Choppiness Index from the close, high and low series. The TrueRange object in
 * _calcState supplies per-bar true ranges, and each output point is 100 times log10 of the summed
 * true range over the period divided by the period's high-low span, divided by log10 of the
 * period. OnConfigChanged reads the parameters and discards stored results only when the period
 * changes. TrueAction runs ProcessCalculation, which appends values from MainIndex onward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using JalvaDor.CalculatingAlgorithms.Indicators;
using JalvaDor.Indicators.Parameters;
using JalvaDor.Indicators.ZigZag;

namespace JalvaDor.Indicators
{
    /// <summary>
    /// Choppiness Index 
    /// </summary>
    [ShortCut(Key.O, ModifierKeys.Control | ModifierKeys.Alt, "Ctrl+Alt+O")]
    public class ChoppinessIndex : Indicator
    {

        private int _period;
        private string _label;
        private LineConfig _ciLineConfig;
        /// <summary>
        /// Holds the last applied period (atd) and the TrueRange object (Ⴈ), which
        /// ProcessCalculation, Clear and Reset all use.
        /// </summary>
        private Constants.Ⴓ _calcState = new Constants.Ⴓ();


        #region Constructors

        public ChoppinessIndex(string name, ChartPanel chartPanel)
            : base(name, chartPanel, CultureResource.MENU_STUDIES_CHOPPINESS_INDEX)
        {
            // int.MinValue differs from any period in the registered range 2..500, so the first
            // OnConfigChanged clears, resets and records the period.
            _calcState.atd = int.MinValue;

            _calcState.Ⴈ = new JalvaDor.CalculatingAlgorithms.Indicators.TrueRange() as JalvaDor.CalculatingAlgorithms.Indicators.TrueRange;

            this.Init();

            this.ShowValueMarker = true;
            this.CanShowColorIndicatorOnLastValueMarker = true;
        }

        #endregion

        #region Event Handlers

        ///<summary>
        ///Invoke parameters re-configuration
        ///</summary>
        public override void OnConfigChanged()
        {
            base.OnConfigChanged();

            _period = Parse.ToInt32(GetParameterValue(ParameterType.ptPeriods));
            _ciLineConfig = GetParameterValue(ParameterType.ChoppinessIndexLine) as LineConfig;

            _label = ZigZagData.Ⴍ<object>(GetParameterValue(ParameterType.ptIndicatorLabel), 729, 757);

            // Only a period change discards stored values, and label, line or scale edits keep
            // them. Storing the new period afterwards stops the same period from triggering this
            // again.
            if (_calcState.atd != _period)
            {
                Clear();
                Reset();
                _calcState.atd = _period;
            }

            Panel.ScaleConfig = GetParameterValue(ParameterType.ptIndicatorScale) as ScaleConfig;
            LineParams = _ciLineConfig;

            VisibleName = string.Format(InternalUtils.Ⴃ('\u0092', null, 5, 1637810340), _label, _period);
        }

        public override void Reset()
        {
            base.Reset();
            // The held TrueRange is reset along with the base indicator state.
            _calcState.Ⴈ.Reset();
        }

        #endregion

        #region Actions

        protected override bool TrueAction()
        {
            // With no chart records nothing is calculated and false is returned.
            return (ChartX.RecordCount != 0) ? ProcessCalculation() : false;
        }

        internal override void Clear()
        {
            base.Clear();
            _calcState.Ⴈ.Clear();
        }
        #endregion

        #region Register Indicator

        internal static void RegisterParams(Type indicatorCLRType)
        {
            var _params = new List<IndicatorParameter>();

            // Default period 14, allowed from 2 to 500.
            _params.Add(IndicatorParameterFactory.CreatePeriod(ParameterType.ptPeriods, 14, 2, 500));
            _params.Add(IndicatorParameterFactory.CreateLabel(CultureResource.CHOPPINESS_INDEX_LABEL));
            var ciLineConfig = new LineConfig() { IsFixedColorFromColorScheme = YesNoOption.Yes };
            var param_LineParams = IndicatorParameterFactory.CreateOnlyLineChart(ParameterType.ChoppinessIndexLine, ciLineConfig);
            param_LineParams.Category = CultureResource.PROPERTY_CATEGORY_DRAWING;
            _params.Add(param_LineParams);

            var _scale = IndicatorParameterFactory.CreateScaleConfig();
            ScaleConfig scaleConfig = _scale;
            // Fixes the scale to 0..100 with reference lines at the listed values.
            scaleConfig.Values = new List<double>() { 38.2, 3, 61.8 };
            scaleConfig.MinValue = 0;
            scaleConfig.MaxValue = 100;

            _params.Add(IndicatorParameterFactory.CreateScaleParameter(_scale));
            StockChartX_IndicatorsParameters.RegisterIndicatorParameters(indicatorCLRType, CultureResource.MENU_STUDIES_CHOPPINESS_INDEX, _params);
        }
        #endregion

        #region Functions

        private bool ProcessCalculation()
        {
            MainSeries = GetSourceSeries(SeriesTypeOHLC.Close);
            var lowValueSeries = GetSourceSeries(SeriesTypeOHLC.Low);
            var highValueSeries = GetSourceSeries(SeriesTypeOHLC.High);
            _calcState.Ⴈ.SetSource(MainSeries);
            _calcState.Ⴈ.HighValueSource.SetSource(highValueSeries as ISeriesDataAccess);
            _calcState.Ⴈ.LowValueSource.SetSource(lowValueSeries as ISeriesDataAccess);

            // At MainIndex 0 the true ranges are computed from scratch with Int16.MaxValue as the
            // argument; later calls only update them.
            if (MainIndex == 0)
            {
                _calcState.Ⴈ.Calculate(Int16.MaxValue);
            }
            else
            {
                _calcState.Ⴈ.Update();
            }

            while (MainIndex < MainSeries.RecordCount)
            {
                // Bars before index _period produce no value, so output starts when MainIndex
                // equals _period.
                int start = MainIndex - _period;
                if (start >= 0)
                {
                    DateTime dt = MainSeries.GetTimeStamp(MainIndex);

                    // For example, with _period 14 at MainIndex 20, start is 6, so the true ranges
                    // at indices 6 through 19 are summed.
                    double _sumOfTR = ((IEnumerable<double>)_calcState.Ⴈ).Skip(start).Take(_period).Sum();

                    double _maxHighest = ((ISeriesDataAccess)highValueSeries).GetValuesBeforeIndex(MainIndex, _period, false).Max();
                    double _minLowest = ((lowValueSeries as ISeriesDataAccess).GetValuesBeforeIndex(MainIndex, _period, false).Min());

                    double _PeriodHLRange = _maxHighest - _minLowest;

                    double _log10 = Math.Log10(_sumOfTR / _PeriodHLRange);
                    // Worked value: a summed TR of 28, a span of 14 and a period of 14 give
                    // log10(2)/log10(14) ≈ 0.301/1.146 ≈ 0.263, so about 26.3 is appended.
                    AppendValue(dt, 100 * (_log10 / Math.Log10(_period)), false);
                }
                MoveNext();
            }

            // The loop exits only once MainIndex reaches RecordCount or more. Stepping back one
            // moves it toward the last record, where the next incremental call resumes.
            if (MainIndex > 0)
            {
                MainIndex -= 1;
            }

            // The PostCalculate result is stored in _calculateResult and also returned.
            return (_calculateResult = PostCalculate());
        }

        #endregion

    }
}
