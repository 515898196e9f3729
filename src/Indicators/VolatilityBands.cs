/*
 * Computes a pair of volatility bands around a centre line. The indicator's own series gets the
 * centre plus the multiplier times the standard deviation of the last period values of the source
 * series, and a twin indicator gets the centre minus that amount. The centre is a price field
 * picked by the ApplyOver setting or, when ApplyOver names a moving average kind, a moving average
 * with its own source and period. OnConfigChanged reads the parameters, rebuilds state when a
 * calculation input changes and re-inserts the moving average. TrueAction then runs one of two
 * loops that resume from MainIndex and inputIndex, which Reset zeroes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaDor.Extensions;
using JalvaDor.Indicators.Parameters;
using JalvaDor.Framework.Extensions;
using JalvaDor.Framework;
using JalvaDor.Properties;
using JalvaDor.PriceStyles;
using JalvaDor.LineStudies;
using JalvaDor.Interfaces;

namespace JalvaDor.Indicators
{
	/// <summary>
	/// The main series carries the centre plus the scaled deviation and the twin held in upper
	/// carries the centre minus it, so with a positive multiplier upper holds the lower band.
	/// </summary>
	[ShortCut(System.Windows.Input.Key.P, System.Windows.Input.ModifierKeys.Control | System.Windows.Input.ModifierKeys.Alt, "Ctrl+Alt+P")]
    public class VolatilityBands : Indicator
    {
        /// <summary>
        /// Window length for the standard deviation; it is also shown in the labels.
        /// </summary>
        private int _period;
        /// <summary>
        /// Moving average period, used both for the warm-up length and to pick the moving average
        /// index in ProcessMMCalculation.
        /// </summary>
        private int _mmCenterPeriod;
        private SeriesTypeOHLC _seriesSource;
        private ApplyOver _applyOver;

        // mm settings
        private SeriesTypeOHLC _mmSeriesSource;

        /// <summary>
        /// Derived from _applyOver in OnConfigChanged and used as the centre when no moving average
        /// is visible.
        /// </summary>
        private SeriesTypeOHLC _applyOverSeriesSource;

        private double _multiplier;
        /// <summary>
        /// Next record of the moving average source to feed; kept across calls and zeroed by Reset.
        /// </summary>
        private int inputIndex;
        private TwinIndicator upper;

        public VolatilityBands(string name, ChartPanel chartPanel) :
            base(name, chartPanel, CultureResource.MENU_STUDIES_VOLATILITY_BANDS)
        {
            // These sentinels lie outside the registered ranges (period 2 to 500, multiplier 0.01
            // to 10), so the first real configuration takes the rebuild branch in OnConfigChanged,
            // which is where the twin is created.
            _period = int.MinValue;
            _seriesSource = SeriesTypeOHLC.Unknown;
            _multiplier = double.MinValue;
            _applyOver = ApplyOver.Unknown;
            _mmSeriesSource = SeriesTypeOHLC.Unknown;
            _mmCenterPeriod = int.MinValue;
            _applyOverSeriesSource = SeriesTypeOHLC.Unknown;
            inputIndex = 0;

            DecimalPrecision = 3;
            // Drawing order is main band 0, moving average 1 (see InsertMovingAverageIndicator)
            // and twin 2.
            InternalOrder = 0;
            Init();
        }

        public override void OnConfigChanged()
        {
            base.OnConfigChanged();

            int period = Parse.ToInt32(GetParameterValue(ParameterType.ptPeriods));
            int mmPeriod = Parse.ToInt32(GetParameterValue(ParameterType.ptPeriodsMM));
            double mult = Parse.ToDouble(GetParameterValue(ParameterType.Multiplier));
            SeriesTypeOHLC priceSeries = Parse.ToEnum<SeriesTypeOHLC>(GetParameterValue(ParameterType.ptSourceSeries));
            SeriesTypeOHLC mmPriceSeries = Parse.ToEnum<SeriesTypeOHLC>(GetParameterValue(ParameterType.ptSource1));
            ApplyOver applyOver = Parse.ToEnum<ApplyOver>(GetParameterValue(ParameterType.ptApplyOver));
            IColorScheme lineConfig = GetParameterValue(ParameterType.VolatilityBands) as LineConfig;

            // The line config is left out of this test, so a colour or style edit does not throw
            // away computed values.
            if (period != _period
                || mmPeriod != _mmCenterPeriod
                || mult != _multiplier
                || priceSeries != _seriesSource
                || mmPriceSeries != _mmSeriesSource
                || applyOver != _applyOver)
            {
                // Clear then Reset discards the computed bands and rewinds the indices, so the
                // next TrueAction recomputes from the first record with the new settings.
                Clear();
                Reset();

                _period = period;
                _mmCenterPeriod = mmPeriod;
                _multiplier = mult;
                _seriesSource = priceSeries;
                _mmSeriesSource = mmPriceSeries;
                _applyOver = applyOver;
                // If the ApplyOver value's name matches a SeriesTypeOHLC member it becomes the
                // centre price; otherwise, as for a moving average choice, Close is used.
                if (!Enum.TryParse<SeriesTypeOHLC>(_applyOver.ToString(), out _applyOverSeriesSource))
                    _applyOverSeriesSource = SeriesTypeOHLC.Close;

                Panel.ScaleConfig = DefaultScaleConfig;

                // My label
                VisibleName = string.Format(CultureResource.VOLATILITY_BANDS_SHORT_LABEL, period, mult);

                // The twin is created once; later rebuilds reuse and relabel it.
                if (upper == null)
                {
                    var twin = CreateTwinIndicator(CultureResource.VOLATILITY_BANDS_SHORT_LABEL, lineConfig as LineConfig);
                    upper = twin;
                }
                upper.LabelVisible = false;

                upper.VisibleTableName = string.Format(CultureResource.VOLATILITY_BANDS_SHORT_LABEL, period, mult);
                upper.DecimalPrecision = 3;
                upper.InternalOrder = 2;
            }

            // Both bands take their line on every call, so a colour, width or pattern edit
            // reaches them.
            LineParams = lineConfig as LineConfig;
            upper.LineParams = lineConfig as LineConfig;

            MovingAverageType I_addMAtype;
            // The same name matching selects the moving average kind: a price field choice gives
            // None. The result goes into the hidden AdditionalMovingAverage parameter that the
            // moving average helpers read.
            if (!Enum.TryParse<MovingAverageType>(_applyOver.ToString(), out I_addMAtype))
            {
                I_addMAtype = MovingAverageType.None;
            }

            SetParameterValue(ParameterType.AdditionalMovingAverage, I_addMAtype);

            // remove previous MovingAverage indicator
            RemoveMovingAverageIndicator();
            // and add new
            GetMovingAverageIndicatorParameters(ParameterType.AdditionalMovingAverage);

            // The moving average is removed and re-inserted on every call, at order 1 between the
            // two bands.
            InsertMovingAverageIndicator(1);

            // My moving average
            if (MovingAverageIndicatorIsVisible)
            {
                MovingAverageIndicador.LabelVisible = false;
                // The table name joins the band label and the moving average name with a slash.
                MovingAverageIndicador.VisibleTableName = VisibleName + "/" + MovingAverageIndicador.VisibleName;
            }
        }

        public override void Reset()
        {
            base.Reset();

            ResetMovingAverageIndicator();

            if (upper != null)
                upper.Reset();

            // Zeroing inputIndex makes DrawMovingAverage feed the moving average again from the
            // first record.
            inputIndex = 0;
        }

        public override void ShowHide(bool visible)
        {
            base.ShowHide(visible);

            if (upper != null)
                upper.ShowHide(visible ? upper.LineParams.LineStyle != LinePattern.None : false);
        }

        protected override bool TrueAction()
        {
            // With no records nothing is calculated and false is returned.
            if (ChartX.RecordCount == 0)
                return false;

            if (!HasError)
            {
                return ProcessCalculation();
            }

            return false;
        }

        internal override void Clear()
        {
            base.Clear();

            if (upper != null)
                upper.Clear();
        }

        internal static void RegisterParams(Type indicatorCLRType)
        {
            List<IndicatorParameter> parameters = new List<IndicatorParameter>();

            // Period defaults to 5 within 2 to 500; the multiplier defaults to 2.0 within 0.01 to
            // 10.
            parameters.Add(IndicatorParameterFactory.CreatePeriod(ParameterType.ptPeriods, 5, 2, 500, null, null, double.NaN));
            parameters.Add(IndicatorParameterFactory.CreateSourceSeries(
                SeriesTypeOHLC.Close, ParameterType.ptSourceSeries, null));
            parameters.Add(IndicatorParameterFactory.CreateMultiplier(ParameterType.Multiplier, 2.0, 0.01, 10.0));

            // One static callback is shared by all dependent parameters; it returns true only for
            // the five moving average kinds, so the moving average period, source and line are
            // visible only then.
            if (validCallback == null)
                validCallback = (config, parameter) =>
                    {
                        var applyOver = (ApplyOver)config[parameter];

                        switch (applyOver)
                        {
                            case ApplyOver.Simple:
                            case ApplyOver.Weighted:
                            case ApplyOver.Damped:
                            case ApplyOver.Exponential:
                            case ApplyOver.Triangular: return true;

                            default: return false;
                        }
                    };

            // second settings
            var periodMMParam = IndicatorParameterFactory.CreatePeriod(ParameterType.ptPeriodsMM, 10, 3, 300, null, null, double.NaN);
            // Moving average period defaults to 10 within 3 to 300.
            periodMMParam.IsVisible = validCallback;

            var mmParam = IndicatorParameterFactory.CreateSourceSeries(
                    SeriesTypeOHLC.Close,
                    ParameterType.ptSource1, 
										CultureResource.INDICATOR_PARAMETER_MM_SOURCE_SERIES_DESCRIPTION);

            mmParam.Text = CultureResource.INDICATOR_PARAMETER_MM_SOURCE_SERIES_LABEL;
            mmParam.IsVisible = validCallback;

            // moving average parameters
            var halfParam = MovingAverageParameterFactory.CreateLineConfig(ParameterType.MovingAverageLine, LinePattern.None, false);
            halfParam.TwinParameter = true;
            halfParam.IsVisible = validCallback;

            var maParam = MovingAverageParameterFactory.CreateMovingAverage(ParameterType.AdditionalMovingAverage, MovingAverageType.None);
            // Hidden from the user; OnConfigChanged sets it from ApplyOver.
            maParam.IsVisible = ValidationRuleFactory.SetBoolean(false);

            var maShiftParam = MovingAverageParameterFactory.CreateShift(ParameterType.ptShiftMM);
            maShiftParam.IsVisible = ValidationRuleFactory.SetBoolean(false);

            parameters.Add(maParam);
            parameters.Add(maShiftParam);

            var applyOverParams = new List<IndicatorParameter>();
            applyOverParams.Add(periodMMParam);
            applyOverParams.Add(mmParam);
            applyOverParams.Add(halfParam);

            var applyOverParam = IndicatorParameterFactory.CreateApplyOver();
            // These parameters are grouped under ApplyOver and gated by validCallback.
            applyOverParam.DependentParams = applyOverParams;

            parameters.Add(applyOverParam);

            var lineConfig = new LineConfig();
            lineConfig.IsFixedColorFromColorScheme = YesNoOption.Yes;

            var oscillatorParam = IndicatorParameterFactory.CreateOnlyLineChart(
                                                                    ParameterType.VolatilityBands,
                                                                    lineConfig,
                                                                    string.Empty, null,
                                                                    CultureResource.INDICATOR_PARAMETER_VOLATILITY_BANDS_OSCILLATOR_DESCRIPTION);
            oscillatorParam.Category = CultureResource.PROPERTY_CATEGORY_DRAWING;
            parameters.Add(oscillatorParam);

            StockChartX_IndicatorsParameters.RegisterIndicatorParameters(
                indicatorCLRType,
                CultureResource.MENU_STUDIES_VOLATILITY_BANDS, parameters);
        }

        #region protected/private methods

        private bool ProcessCalculation()
        {
            bool calculateResult;

            // MainSeries supplies both the timestamps and the values for the standard deviation.
            MainSeries = GetSourceSeries(_seriesSource);

            if (!MovingAverageIndicatorIsVisible)
            {
                ProcessSeriesCalculation();
            }
            else
            {
                ProcessMMCalculation();
            }

            calculateResult = PostCalculate();
            // The result is also kept in _calculateResult.
            _calculateResult = calculateResult;

            return calculateResult;
        }

        private void ProcessSeriesCalculation()
        {
            int startIndex;

            DateTime timestamp = default(DateTime);

            double stDev;
            double value;
            double diff;

            while (MainIndex < MainSeries.RecordCount)
            {
                // With _period 5, MainIndex 3 gives startIndex -1 and is skipped; MainIndex 4
                // gives 0, the first full window over records 0 to 4.
                startIndex = MainIndex - (_period - 1);

                if (startIndex >= 0)
                {
                    // get standard deviation
                    timestamp = MainSeries.GetTimeStamp(MainIndex);
                    // Standard deviation of the _period values ending at MainIndex.
                    stDev = MainSeries.Values.Skip(startIndex).Take(_period).StdDevP();

                    // append first value
                    value = GetSourceSeries(_applyOverSeriesSource)[MainIndex];
                    diff = stDev * _multiplier;

                    // With centre 100, deviation 1.5 and multiplier 2, diff is 3: the main series
                    // gets 103 and the twin 97.
                    AppendValue(timestamp, value + diff);

                    if (upper != null)
                        upper.AppendValue(timestamp, value - diff);
                }

                base.MoveNext();
            }

            // MainIndex is left on the last record rather than one past it, so the next call
            // starts by revisiting that record.
            if (MainIndex > 0)
                MainIndex -= 1;
        }

        private void ProcessMMCalculation()
        {
            DateTime timestamp = default(DateTime);

            // The moving average is brought up to date first, because the loop below reads it by
            // index.
            DrawMovingAverage();

            // Output starts only once both the deviation window and the moving average window are
            // full.
            int length = Math.Max(_period, _mmCenterPeriod);

            while (MainIndex < MainSeries.RecordCount)
            {
                int startIndex = MainIndex - (length - 1);

                if (startIndex >= 0)
                {
                    timestamp = MainSeries.GetTimeStamp(MainIndex);

                    double mean;
                    double standardDev;

                    // get average && standard deviation
                    if (_mmCenterPeriod > _period)
                    {
                        standardDev = MainSeries.Values.Skip(startIndex + (_mmCenterPeriod - _period)).Take(_period).StdDevP();

                        mean = MovingAverageIndicador[startIndex];
                    }
                    else if (_period > _mmCenterPeriod)
                    {
                        standardDev = MainSeries.Values.Skip(startIndex).Take(_period).StdDevP();

                        mean = MovingAverageIndicador[startIndex + (_period - _mmCenterPeriod)];
                    }
                    else
                    {
                        standardDev = MainSeries.Values.Skip(startIndex).Take(_period).StdDevP();

                        mean = MovingAverageIndicador[startIndex];
                    }

                    // append first value
                    double value = mean;
                    double diff = standardDev * _multiplier;
                    AppendValue(timestamp, value + diff);

                    if (upper != null)
                        upper.AppendValue(timestamp, value - diff);
                }

                base.MoveNext();
            }

            if (MainIndex > 0)
                MainIndex -= 1;
        }

        private void DrawMovingAverage()
        {
            if (!MovingAverageIndicatorIsVisible)
                return;

            ISeriesDataAccess series;

            series = GetSourceSeries(_mmSeriesSource);

            // The last argument tells the moving average calculation whether input was already
            // consumed in an earlier call.
            CalculateMovingAverageIndicator(this.Name, series.Values as List<double>, inputIndex != 0);

            while (inputIndex < series.RecordCount)
            {
                AppendMovingAverageValue(series, inputIndex);
                inputIndex++;
            }

            // As with MainIndex, inputIndex steps back one, so the last source record is appended
            // again on the next call.
            if (inputIndex > 0)
                inputIndex--;
        }
        #endregion

        #region delegate implementation
        /// <summary>
        /// Built once in RegisterParams and shared across all instances.
        /// </summary>
        private static ValidationCallback validCallback;
        #endregion

        public override string LabelForTable
        {
            get
            {
                // The label shows the band period and multiplier; the moving average period is not
                // shown.
                return string.Format(CultureResource.VOLATILITY_BANDS_SHORT_LABEL, _period, _multiplier);
            }
        }
    }
}
