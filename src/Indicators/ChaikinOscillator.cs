/*
 * Computes a Chaikin oscillator. Close, low and high feed a money flow multiplier, which with a
 * volume series chosen by instrument class feeds a money flow volume calculation. Those values are
 * summed into a running accumulation line series, and two moving averages of the same type but
 * different periods are run over it. Their difference is appended as the indicator value, and an
 * optional moving average of that output is drawn as an overlay. OnConfigChanged must run before
 * the first TrueAction because it creates the averages and picks the volume series, and each
 * calculation step runs a full Calculate while MainIndex is 0 and an incremental Update after
 * that.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using JalvaDor.CalculatingAlgorithms;
using JalvaDor.CalculatingAlgorithms.MovingAverages;
using JalvaDor.Indicators.Parameters;
using MoneyFlowMultiplier = JalvaDor.CalculatingAlgorithms.Indicators.ChaikinMoneyFlowMultiplier;

namespace JalvaDor.Indicators
{
    /// <summary>
    /// Chaikin Oscillator indicator.
    /// </summary>
    [ShortCut(Key.K, ModifierKeys.Alt | ModifierKeys.Control, "Ctrl+Alt+K")]
    public class ChaikinOscillator : Indicator
    {
        #region Fields

        /// <summary>
        /// Together with _previousLongMMPeriod, this holds the periods seen on the last
        /// OnConfigChanged, so a change in either one triggers Clear and Reset; both start at 0, so
        /// the first configuration always clears.
        /// </summary>
        int _shortMMperiod;
        int _previousShortMMPeriod;
        int _longMMperiod;
        int _previousLongMMPeriod;
        string _label;
        /// <summary>
        /// Next output record to feed to the moving average overlay; it is left one behind the end
        /// after each pass so the last record is sent again.
        /// </summary>
        int _mmIndex;
        /// <summary>
        /// Next record of the accumulation series to build; BuildADLSeries steps it back one after
        /// each pass so the last record is revisited.
        /// </summary>
        int _adlIndex;

        /// <summary>
        /// Volume source chosen in OnConfigChanged from the instrument class; when the class is
        /// neither equity nor commodity the type is Unknown and the indicator is in error.
        /// </summary>
        ISeriesDataAccess _volumeSeries;
        Series _adlSeries;
        SeriesTypeOHLC _volumeSerieType;

        MoneyFlowMultiplier _accDist;
        CalculatingAlgorithms.Indicators.ChaikinMoneyFlowVolume _chaikinMoneyFlowVolume;
        MovingAverageType _mmType;
        LineConfig _colineConfig;
        MovingAverageBase _maSource;
        MovingAverageBase _longMovingAverage;

        /// <summary>
        /// Set only by SetError and cleared only by ResetError; while it is true, TrueAction
        /// returns false and no calculation runs.
        /// </summary>
        bool _hasError;
        string _errorMessage;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The moving averages stay null here and are created by the first OnConfigChanged, so
        /// calculation depends on configuration having run.
        /// </summary>
        public ChaikinOscillator(string name, ChartPanel chartPanel)
            : base(name, chartPanel, CultureResource.MENU_STUDIES_CHAIKIN_OSCILLATOR)
        {
            _accDist = new MoneyFlowMultiplier();
            _chaikinMoneyFlowVolume = new CalculatingAlgorithms.Indicators.ChaikinMoneyFlowVolume();
            _adlSeries = new Series(name + "ADL", SeriesTypeEnum.stLineChart, SeriesTypeOHLC.Close);
            Init();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets boolean value indicating has this indicator error.
        /// </summary>
        public override bool HasError
        {
            get { return _hasError; }
        }

        /// <summary>
        /// Gets or sets <see cref="string"/> value indicating occurred error message.
        /// </summary>
        public override string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                // A non-empty message is accepted only while in error, and an empty one only while
                // not in error; other combinations are ignored, which is why SetError and
                // ResetError change the flag before the message.
                if (_hasError && !string.IsNullOrEmpty(value))
                {
                    _errorMessage = value;
                }
                else if (!_hasError && string.IsNullOrEmpty(value))
                {
                    _errorMessage = value;
                }
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Called after config properties of indicator are configured.
        /// </summary>
        public override void OnConfigChanged()
        {
            base.OnConfigChanged();

            // The short and long periods come from separate parameters and may be given in either
            // order; DrawChaikinOscillator handles either one being larger.
            _mmType = (MovingAverageType)GetParameterValue(ParameterType.MovingAverage1);
            _shortMMperiod = Parse.ToInt32(GetParameterValue(ParameterType.ptPeriods));
            _longMMperiod = Parse.ToInt32(GetParameterValue(ParameterType.ptPeriods1));
            _colineConfig = GetParameterValue(ParameterType.ChaikinOscillatorLine) as LineConfig;
            _label = GetParameterValue(ParameterType.ptIndicatorLabel).ToString();

            var vsType = GetMainInstrumentClass();

            // Equity and commodity instruments each read their own volume parameter and clear an
            // earlier error, while any other class sets Unknown and raises an error that hides the
            // indicator.
            switch (vsType)
            {
                case InstrumentClass.Equity:
                    _volumeSerieType = Parse.ToEnum<SeriesTypeOHLC>(GetParameterValue(ParameterType.ptSourceSerieVolumeForEquity));
                    if (_hasError)
                        ResetError();
                    break;

                case InstrumentClass.Commodity:
                    _volumeSerieType = Parse.ToEnum<SeriesTypeOHLC>(GetParameterValue(ParameterType.ptSourceSerieVolumeForCommodity));
                    if (_hasError)
                        ResetError();
                    break;

                default:
                    _volumeSerieType = SeriesTypeOHLC.Unknown;
                    SetError(CultureResource.INDICATOR_INVALID_SOURCE_VOLUME_SERIES);
                    break;
            }

            // A change of period makes earlier values invalid, so calculated data is cleared and
            // the incremental indices are restarted before the new periods are recorded.
            if (_previousShortMMPeriod != _shortMMperiod || _previousLongMMPeriod != _longMMperiod)
            {
                Clear();
                Reset();

                _previousShortMMPeriod = _shortMMperiod;
                _previousLongMMPeriod = _longMMperiod;
            }

            Panel.ScaleConfig = GetParameterValue(ParameterType.ptIndicatorScale) as ScaleConfig;
            LineParams = _colineConfig;
            VisibleName = string.Format("{0}_Chaikin_Oscillator_", _label);
            if (_volumeSerieType != SeriesTypeOHLC.Unknown)
                VisibleName = VisibleName + string.Format("{0}", _volumeSerieType.ToShortName());
            // The overlay is removed, its parameters are read again, and it is inserted again so
            // that overlay settings changes take effect.
            RemoveMovingAverageIndicator();
            GetMovingAverageIndicatorParameters("MovingAverage");
            InsertMovingAverageIndicator(1);

            // The averages are recreated only when missing or when the average type changed; they
            // are built with period 1 and get their real periods just below.
            if (_maSource == null || _maSource.Type != _mmType)
            {
                Clear();
                Reset();

                _maSource = MovingAverageFactory.Create(_mmType, 1, 0d);
                _longMovingAverage = MovingAverageFactory.Create(_mmType, 1, 0d);
            }

            // Periods are assigned on every call, so a period change reaches averages that were
            // kept.
            _maSource.Periods = _shortMMperiod;
            _longMovingAverage.Periods = _longMMperiod;
        }

        /// <summary>
        /// Vraca sve parametre na pocetnu vrijednost.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            // Indices go back to 0 so the next pass starts a full calculation from the first
            // record.
            ResetMovingAverageIndicator();
            _accDist.Reset();
            _chaikinMoneyFlowVolume.Reset();
            if (_maSource != null)
                _maSource.Reset();
            if (_longMovingAverage != null)
                _longMovingAverage.Reset();
            _mmIndex = 0;
            _adlIndex = 0;
        }

        /// <summary>
        /// Dodaje ili azurira indikator.
        /// </summary>
        /// <returns>True ako je dodavanje ili azuriranje vrijednosti u studiji bilo uspjesno, u suprotnom false.</returns>
        protected override bool TrueAction()
        {
            // Nothing is computed with no records or while the volume source is invalid.
            if (ChartX.RecordCount == 0)
                return false;

            if (HasError)
                return false;

            return ProcessCalculation();
        }

        /// <summary>
        /// Briše izračunate vrijednosti indikatora ali ostavlja parametrizaciju istim.
        /// </summary>
        internal override void Clear()
        {
            // Removes computed values, including the accumulation series, but leaves the indices;
            // OnConfigChanged follows each Clear with Reset.
            base.Clear();

            _accDist.Clear();
            _chaikinMoneyFlowVolume.Clear();
            _adlSeries.ClearValues();
            if (_maSource != null)
                _maSource.Clear();
            if (_longMovingAverage != null)
                _longMovingAverage.Clear();
        }

        /// <summary>
        /// Registers <see cref="ChaikinOscillator"/> indicator parameters in <see cref="StockChartX_IndicatorsParameters"/>.
        /// </summary>
        /// <param name="indicatorCLRType">Indicator type.</param>
        internal static void RegisterParams(Type indicatorCLRType)
        {
            var parameters = new List<IndicatorParameter>();

            // Created with Simple, but the default is then set to Exponential, so that is what a
            // new indicator uses.
            var mmPar = MovingAverageParameterFactory.CreateMovingAverage("MovingAverage", ParameterType.MovingAverage1, MovingAverageType.Simple, "MovingAverageProperties");
            mmPar.Text = CultureResource.CHAIKIN_OSCILLATOR_MOVING_AVERAGE_LABEL;
            mmPar.Description = CultureResource.CHAIKIN_OSCILLATOR_MOVING_AVERAGE_DESCRIPTION;
            mmPar.DefaultValue = MovingAverageType.Exponential;

            parameters.Add(mmPar);
            // Short period defaults to 3 and long to 10, each limited to 2 through 500.
            parameters.Add(IndicatorParameterFactory.CreatePeriod(ParameterType.ptPeriods, 3, 2, 500, CultureResource.CHAIKIN_OSCILLATOR_MOVING_AVERAGE_SHORT_PERIOD_LABEL, CultureResource.CHAIKIN_OSCILLATOR_MOVING_AVERAGE_SHORT_PERIOD_DESCRIPTION));
            parameters.Add(IndicatorParameterFactory.CreatePeriod(ParameterType.ptPeriods1, 10, 2, 500, CultureResource.CHAIKIN_OSCILLATOR_MOVING_AVERAGE_LONG_PERIOD_LABEL, CultureResource.CHAIKIN_OSCILLATOR_MOVING_AVERAGE_LONG_PERIOD_DESCRIPTION));
            parameters.Add(IndicatorParameterFactory.CreateVolumeForEquity());
            parameters.Add(IndicatorParameterFactory.CreateVolumeForCommodity());
            parameters.Add(IndicatorParameterFactory.CreateLabel(CultureResource.CHAIKIN_OSCILLATOR_LABEL));
            var lineConfig = new LineConfig() { IsFixedColorFromColorScheme = YesNoOption.Yes };
            var linePar = IndicatorParameterFactory.CreateLine(ParameterType.ChaikinOscillatorLine, lineConfig, CultureResource.COLORING, CultureResource.COLORING_DESC);
            linePar.Category = CultureResource.PROPERTY_CATEGORY_DRAWING;
            parameters.Add(linePar);
            // The overlay average defaults to None, so it is hidden until a type is chosen.
            parameters.Add(MovingAverageParameterFactory.CreateAddictionalMovingAverage(MovingAverageType.None, 3, null, 2, 500, LinePattern.Solid, CultureResource.LINE_PATTERN, CultureResource.LINE_PATTERN_DESC, null, null, MovingAverageParameterFactory.HiddenProperties.Shift, "MovingAverageProperties"));
            // A fixed, read-only scale value of 0 with min and max 0 marks the zero line the
            // oscillator crosses.
            var scalePar = new ScaleConfig();
            var scaleValues = new List<double>();
            scaleValues.Add(0);
            scalePar.Values = scaleValues;
            scalePar.ReadyOnlyValues = true;
            scalePar.MinValue = 0;
            scalePar.MaxValue = 0;
            parameters.Add(IndicatorParameterFactory.CreateScaleParameter(scalePar));

            StockChartX_IndicatorsParameters.RegisterIndicatorParameters(indicatorCLRType, CultureResource.MENU_STUDIES_CHAIKIN_OSCILLATOR, parameters);
        }

        /// <summary>
        /// Sets true to <see cref="HasError"/> and specified error message to <see cref="ErrorMessage"/> and removes table column.
        /// </summary>
        /// <param name="error">Error message.</param>
        private void SetError(string error)
        {
            // The flag must be set first, or the ErrorMessage setter ignores a non-empty message.
            _hasError = true;
            ErrorMessage = error;
            RemoveTableColumn();
            ShowHide(false);
        }

        /// <summary>
        /// Sets false to <see cref="HasError"/> and empty string to <see cref="ErrorMessage"/>.
        /// </summary>
        private void ResetError()
        {
            _hasError = false;
            ErrorMessage = string.Empty;
            // After an error clears, the indicator is shown again only when its stroke pattern is
            // not None.
            ShowHide(StrokePattern != LinePattern.None);
        }

        /// <summary>
        /// Removes table value column from chart.
        /// </summary>
        private void RemoveTableColumn()
        {
            // The indicator's own column is removed only when a panel exists, and the overlay
            // column only when the overlay is visible and present; labels and the chart are
            // refreshed in either case.
            if (_chartPanel != null)
                ChartX.RemoveTableValuesColumn(FullName);

            if (MovingAverageIndicatorIsVisible && MovingAverageIndicador != null)
                ChartX.RemoveTableValuesColumn(MovingAverageIndicador.FullName);

            ChartX.UpdatePanelLabels(_chartPanel);
            ChartX.Update(true);
        }

        /// <summary>
        /// Performs calculation algorithm of calculating Chaikin Oscillator indicator.
        /// </summary>
        /// <returns>Value indicator whether calculation process succeeded or not.</returns>
        private bool ProcessCalculation()
        {
            bool result;

            // Calculate
            MainSeries = GetSourceSeries(SeriesTypeOHLC.Close);
            // Read on every pass, so a changed volume type takes effect on the next calculation.
            _volumeSeries = GetSourceSeries(_volumeSerieType);

            _accDist.SetSource(MainSeries, GetSourceSeries(SeriesTypeOHLC.Low), GetSourceSeries(SeriesTypeOHLC.High));
            if (MainIndex == 0)
            {
                _accDist.Calculate(Int16.MaxValue);
            }
            else
            {
                _accDist.Update();
            }

            // Each stage reads the stage before it, so money flow volume must be updated before
            // the accumulation series is built.
            _chaikinMoneyFlowVolume.SetSource(_accDist, _volumeSeries);

            if (MainIndex == 0)
            {
                _chaikinMoneyFlowVolume.Calculate(Int16.MaxValue);
            }
            else
            {
                _chaikinMoneyFlowVolume.Update();
            }

            // Both moving averages read the accumulation series, so it has to be extended before
            // they calculate.
            BuildADLSeries();

            _maSource.Source.SetSource(_adlSeries);
            if (MainIndex == 0)
            {
                _maSource.Calculate(Int16.MaxValue);
            }
            else
            {
                _maSource.Update();
            }

            _longMovingAverage.Source.SetSource(_adlSeries);
            if (MainIndex == 0)
            {
                _longMovingAverage.Calculate(Int16.MaxValue);
            }
            else
            {
                _longMovingAverage.Update();
            }

            DrawChaikinOscillator();

            DrawMovingAverage();

            // The PostCalculate result is kept in _calculateResult as well as returned.
            _calculateResult = result = PostCalculate();

            return result;
        }

        /// <summary>
        /// Builds AD line series.
        /// </summary>
        private void BuildADLSeries()
        {
            // Running sum: each value is the record's money flow volume plus the previous total,
            // so volumes 5, -2 and 4 give 5, 3 and 7.
            while (_adlIndex < MainSeries.RecordCount)
            {
                var timestamp = MainSeries.GetTimeStamp(_adlIndex);
                object periodID = ChartX.MainSeries.GetPeriodID(timestamp);
                double cmfVolume = _chaikinMoneyFlowVolume[_adlIndex];
                double value;
                if (_adlIndex > 0)
                {
                    value = cmfVolume + _adlSeries.GetValueByIndex(_adlIndex - 1, false);
                }
                else
                {
                    value = cmfVolume;
                }

                _adlSeries.AppendValue(timestamp, value, periodID as string);
                _adlIndex++;
            }

            // Stepping back one lets the next call rebuild the last record from its updated money
            // flow volume and the unchanged previous total.
            if (_adlIndex > 0)
                _adlIndex--;
        }

        /// <summary>
        /// Draws values for Chaikin Oscillator indicator.
        /// </summary>
        private void DrawChaikinOscillator()
        {
            int startIndex = 0;
            // Output starts only once the longer average has a full window; with periods 3 and 10
            // the first value is at MainIndex 9.
            int maximalPeriods = Math.Max(_shortMMperiod, _longMMperiod);

            while (MainIndex < _adlSeries.RecordCount)
            {
                // Example with short 3 and long 10 at MainIndex 9: startIndex is 0, the short
                // average is read at 0 + 7 = 7 and the long at 0, so each index equals MainIndex
                // minus its own period plus one.
                startIndex = MainIndex - (maximalPeriods - 1);

                if (startIndex >= 0)
                {
                    var timestamp = MainSeries.GetTimeStamp(MainIndex);
                    double shortValue;
                    double longValue;

                    // The larger period reads at startIndex and the smaller one is shifted by the
                    // period difference; equal periods read both at startIndex.
                    if (_longMovingAverage.Periods > _maSource.Periods)
                    {
                        shortValue = _maSource[startIndex + (_longMovingAverage.Periods - _maSource.Periods)];
                        longValue = _longMovingAverage[startIndex];
                    }
                    else if (_maSource.Periods > _longMovingAverage.Periods)
                    {
                        shortValue = _maSource[startIndex];
                        longValue = _longMovingAverage[startIndex + (_maSource.Periods - _longMovingAverage.Periods)];
                    }
                    else
                    {
                        shortValue = _maSource[startIndex];
                        longValue = _longMovingAverage[startIndex];
                    }

                    AppendValue(timestamp, shortValue - longValue, false);
                }

                // MoveNext runs even when no value is appended, so records before a full window
                // are skipped.
                MoveNext();
            }

            // Leaves MainIndex on the last record so the next pass recomputes it.
            if (MainIndex > 0)
                MainIndex -= 1;
        }

        /// <summary>
        /// Draws values for moving average indicator.
        /// </summary>
        private void DrawMovingAverage()
        {
            if (!MovingAverageIndicatorIsVisible)
                return;

            // The overlay is calculated from the NotNullValues list of this indicator's data; its
            // last argument is false only on the first pass, when _mmIndex is 0.
            var source = new NotNullSeriesDataAccess(this);

            CalculateMovingAverageIndicator(Name, source.NotNullValues.ToList(), _mmIndex != 0);

            while (_mmIndex < source.RecordCount)
            {
                AppendMovingAverageValue(source, _mmIndex);
                _mmIndex++;
            }

            // Stepping back one makes the next pass send the last record to the overlay again.
            if (_mmIndex > 0)
                _mmIndex--;
        }

        #endregion Methods
    }
}
