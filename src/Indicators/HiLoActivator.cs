/*
 * Charts a Hi-Lo activator as two stepped lines: this indicator holds the upper values and a twin
 * indicator holds the lower ones. OnConfigChanged reads the period, the real-time flag and the
 * line style, creates the twin once, and rebuilds the two simple moving averages when the period
 * changes. TrueAction fetches the High and Low source series and passes them, with the averages,
 * to the calculating algorithm, which returns one list for each line. An update appends the
 * returned values to the end of both series, while a full pass clears and rebuilds them from the
 * first bar.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using JalvaDor.CalculatingAlgorithms.Indicators;
using JalvaDor.CalculatingAlgorithms.MovingAverages;
using JalvaDor.Indicators;
using JalvaDor.Indicators.Parameters;
using HiLoActivatorAlgorithm = JalvaDor.CalculatingAlgorithms.Indicators.HiLoActivator;

namespace JalvaDor.Indicators
{
    [ShortCut(System.Windows.Input.Key.X, System.Windows.Input.ModifierKeys.Control | System.Windows.Input.ModifierKeys.Shift, "Ctrl+Shift+X")]
    public class HiLoActivator : Indicator
    {
        /// <summary>
        /// One algorithm instance is kept and reused for every calculation of this indicator.
        /// </summary>
        private HiLoActivatorAlgorithm _calculateAlgoritm;
        /// <summary>
        /// Starting at 0 makes the first OnConfigChanged count as a period change, so the averages
        /// are created and the values reset.
        /// </summary>
        private Int32 _period = 0;
        private ISeriesDataAccess _maxSeries = null;
        private MovingAverageBase _minSeriesMovingAverage;
        private ISeriesDataAccess _minSeries = null;
        private MovingAverageBase _maxSeriesMovingAverage;
        /// <summary>
        /// Twin indicator that carries the lower stair line, parented to this one.
        /// </summary>
        private TwinIndicator _lowValues;
        private Boolean _isRealTime;
        /// <summary>
        /// Only set in ResetValues from the main symbol, then passed to the algorithm.
        /// </summary>
        private Int32 _decimalPlaces;
        private DateTime _lastDate;

        public override String LabelForTable
        {
            get { return this.VisibleTableName; }
        }

        public HiLoActivator(String name, ChartPanel chartPanel)
            : base(name, chartPanel, CultureResource.MENU_STUDIES_HI_LO_ACTIVATOR)
        {
            _calculateAlgoritm = new HiLoActivatorAlgorithm();
            Init();
        }

        public override void OnConfigChanged()
        {
            base.OnConfigChanged();
            Int32 period = Parse.ToInt32(this.GetParameterValue(ParameterType.ptPeriods));
            // Real time is on only when the parameter equals YesNoOption.Yes.
            Boolean isRealTime = Equals(this.GetParameterValue(ParameterType.ptRealTime), YesNoOption.Yes);

            this.LineParams = this.GetParameterValue(ParameterType.ptIndicatorLine) as LineConfig;
            // This line is drawn in the upper stair colour; the twin gets the lower one below.
            this.StrokeColor = new SolidColorBrush(this.LineParams.StairColorUpper);

            if (this._lowValues == null)
            {
                this._lowValues = CreateTwinIndicator(CultureResource.MENU_STYLE_STAIRS_LOWER_UPPER, null);
                this._lowValues._seriesType = this._seriesType;
                // The twin follows the frozen state: it is ready to calculate when not frozen and
                // already marked calculated when frozen.
                this._lowValues.CalculationReady = !this.IsFrozen;
                this._lowValues.Calculated = this.IsFrozen;
                this._lowValues.Painted = false;
                this._lowValues.LabelVisible = true;
                this._lowValues.IndicatorParent = this;
                this._lowValues.ForceLabelVisible = true;
                this._lowValues.LineParams = (LineConfig)LineParams.DeepCopy();
                this._lowValues.StrokeColor = new SolidColorBrush(this.LineParams.StairColorLower);
            }

            // The averages are recreated only when the period changes, since their window length
            // is fixed at creation.
            if (this._period != period)
            {
                this._maxSeriesMovingAverage = MovingAverageFactory.Create(MovingAverageType.Simple, period);
                this._minSeriesMovingAverage = MovingAverageFactory.Create(MovingAverageType.Simple, period);
            }

            // A new period or real-time setting invalidates the stored averages and twin values,
            // so they are cleared.
            if (this._period != period || this._isRealTime != isRealTime)
                ResetValues();

            this._period = period;
            this._isRealTime = isRealTime;
            VisibleName = CultureResource.DESCRIPTION_STUDIES_HI;
            // With period 3 the table name is the HILO_HI resource followed by "3".
            VisibleTableName = CultureResource.DESCRIPTION_STUDIES_HILO_HI + period;

            this._lowValues.VisibleName = CultureResource.DESCRIPTION_STUDIES_LO + this._period;
            this._lowValues.VisibleTableName = CultureResource.DESCRIPTION_STUDIES_HILO_LO + period;
        }

        protected override Boolean TrueAction()
        {
            this._maxSeries = GetSourceSeries(SeriesTypeOHLC.High);
            this._minSeries = GetSourceSeries(SeriesTypeOHLC.Low);

            if (this._maxSeries == null || this._minSeries == null)
            {
                ProcessError(CultureResource.INDICATOR_ERROR_INSUFFICIENT_DATA_COULD_NOT_BE_PROCCESED + this.FullName, IndicatorErrorType.ShowErrorMessage);
                return false;
            }

            // CanUpdate chooses between appending new bars and a full recalculation.
            CalculateHiLoActivator(this.CanUpdate);
            _calculateResult = PostCalculate();
            return _calculateResult;
        }

        internal static void RegisterParams(Type indicatorCLRType)
        {
            List<IndicatorParameter> parameters = new List<IndicatorParameter>();
            parameters.Add(IndicatorParameterFactory.CreatePeriod(ParameterType.ptPeriods, 3, 2, 500, null, CultureResource.DESCRIPTION_INDICATOR_PERIODS));
            parameters.Add(IndicatorParameterFactory.CreateRealTime(YesNoOption.Yes));
            parameters.Add(new IndicatorParameter()
            {
                Name = CultureResource.MENU_STUDIES_HI_LO_ACTIVATOR,
                ParameterType = ParameterType.ptIndicatorLine,
                DefaultValue = new LineConfig() { LineColor = IndicatorParameterFactory.GetDefaultColor(ParameterType.ptIndicatorLine, IndicatorType.HiLoActivator) },
                ValueType = typeof(LineConfig),
                OwnerName = String.Empty,
                TwinParameter = false,
                LineConfigDrawingValidator = ValidationRuleFactory.EnumList(SeriesTypeEnum.stStairLowerUp),
            });

            StockChartX_IndicatorsParameters.RegisterIndicatorParameters(indicatorCLRType, CultureResource.MENU_STUDIES_HI_LO_ACTIVATOR, parameters);
        }

        private void ResetValues()
        {
            this._maxSeriesMovingAverage.Clear();
            this._minSeriesMovingAverage.Clear();
            this._lowValues.Clear();

            // Each link is checked in turn before the two table columns are cleared.
            if (this.ChartX != null)
            {
                if (this.ChartX.ShowTableValues)
                {
                    if (this.ChartX._tableValuesControl != null)
                    {
                        if (this.ChartX._tableValuesControl.ObservableSortedValues != null)
                        {
                            this.ChartX._tableValuesControl.ObservableSortedValues.ClearColumn(this.FullName);
                            this.ChartX._tableValuesControl.ObservableSortedValues.ClearColumn(this._lowValues.FullName);
                        }
                    }
                }
                // Decimal places are refreshed only when a main symbol exists; otherwise the
                // previous value stays.
                if (ChartX.MainSymbol != null)
                    this._decimalPlaces = this.ChartX.MainSymbol.DecimalPlaces;
            }
        }

        private void CalculateHiLoActivator(Boolean isUpdate)
        {
            DateTime lastDate = DateTime.MinValue;
            IList<Double> hiloActivatorValues;
            IList<Double> loHiloActivatorValues;
            _calculateAlgoritm.CalculateHiLo(isUpdate, this._isRealTime, this._period, this._maxSeries, this._minSeries, this._maxSeriesMovingAverage, this._minSeriesMovingAverage, this._decimalPlaces, out hiloActivatorValues, out loHiloActivatorValues);

            if (isUpdate)
            {
                Double value, lowValue;
                Int32 count = hiloActivatorValues.Count;

                // count runs down from the list length while j runs up, so entry j maps to bar
                // RecordCount - count; with 2 values and 100 records, j=0 goes to bar 98 and j=1
                // to bar 99.
                for (Int32 j = 0; count > 0; j++, count--)
                {
                    lastDate = this._maxSeries.GetTimeStamp(this._maxSeries.RecordCount - count);
                    value = hiloActivatorValues[j];
                    lowValue = loHiloActivatorValues[j];

                    // On updates, NaN values are appended too, unlike the full pass below.
                    this.AppendValue(lastDate, value, false);
                    this._lowValues.AppendValue(lastDate, lowValue, false);

                    // Only the last two appended bars refresh the value table, and only when their
                    // value is a number.
                    if (count <= 2)
                        if (!Double.IsNaN(value))
                           ChartX.FillTableRowIndicatorsValues(this, lastDate, false, true, true);

                    if (count <= 2)
                        if (!Double.IsNaN(lowValue))
                            ChartX.FillTableRowIndicatorsValues(this._lowValues, lastDate, false, true, true);
                }
                this._lastDate = lastDate;
            }
            else
            {
                // A full pass empties both series first and then skips NaN entries, so the series
                // hold only bars that have a value.
                this._lowValues.ClearValues();
                this.ClearValues();
                for (Int32 i = 0; i < hiloActivatorValues.Count; i++)
                {
                    lastDate = this._maxSeries.GetTimeStamp(i);
                    if (!Double.IsNaN(hiloActivatorValues[i]))
                        AppendValue(lastDate, hiloActivatorValues[i], false);

                    if (!Double.IsNaN(loHiloActivatorValues[i]))
                        this._lowValues.AppendValue(lastDate, loHiloActivatorValues[i], false);
                }
            }
            // When neither line got any values, an insufficient-data error is raised and the
            // previous error is not cleared.
            if (this.RecordCount == 0 && this._lowValues.RecordCount == 0)
            {
                ProcessError(CultureResource.INDICATOR_ERROR_INSUFICCIENT_DATA, IndicatorErrorType.ShowErrorMessage);
                return;
            }

            ClearError();
        }
    }
}
