/*
 * Momentum indicator that compares each value of a chosen price series with the value a fixed
 * number of bars earlier, as a difference, a ratio scaled to 100 (ROC) or a percentage change.
 * Parameters are registered once in RegisterParams and read back in OnConfigChanged, which stores
 * the method, source series and period in fields and rebuilds the smoothing moving average. On
 * each update TrueAction picks the source series, sets the starting index or clears the output,
 * runs ProcessCalculation to append momentum points and then CalculateMovingAverage to smooth
 * them. The panel and table labels are built from the same method and period fields.
 */
namespace JalvaDor.Indicators
{
    using JalvaDor;
    using JalvaDor.Indicators.Parameters;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;


    /// <summary>
    /// Registers Ctrl+G as the keyboard shortcut for adding this indicator.
    /// </summary>
    [ShortCut(Key.G, ModifierKeys.Control, "Ctrl+G")]
    public class Momentum : Indicator
    {
        private int _periods;
        /// <summary>
        /// Which OHLC-derived series TrueAction reads as MainSeries.
        /// </summary>
        private SeriesTypeOHLC _seriesTypeSource;
        /// <summary>
        /// Only CalculateMovingAverage reads or writes this; it is clamped there to one past the
        /// chart's last valid index.
        /// </summary>
        private int _currentIndex;
        /// <summary>
        /// Selects the formula in CalculateMomentum, the base line and the label text; set only in
        /// OnConfigChanged.
        /// </summary>
        private MomentumExibitionMethod _momentumExibitionMethod;

        public Momentum(string name, ChartPanel chartPanel) : base(name, chartPanel, CultureResource.MENU_STUDIES_MOMENTUM)
        {
            // The display flags and precision are assigned before base.Init() is called.
            base.ShowValueMarker = true;
            base.CanShowColorIndicatorOnLastValueMarker = true;
            base.DecimalPrecision = 2;
            base.Init();
        }

        public override void OnConfigChanged()
        {
            base.OnConfigChanged();
            // The line parameter is used only if it really is a LineConfig; otherwise the current
            // LineParams stay in place.
            object lineparam = base.GetParameterValue(ParameterType.ptIndicatorLine);
            if (lineparam is LineConfig)
            {
                base.LineParams = (LineConfig)lineparam;
            }
            // The smoothing average is removed, its parameters read again and then reinserted, so
            // a changed smoothing configuration takes effect.
            base.RemoveMovingAverageIndicator();
            base.GetMovingAverageIndicatorParameters("");
            base.InsertMovingAverageIndicator(0);
            this._momentumExibitionMethod = Parse.ToEnum<MomentumExibitionMethod>(base.GetParameterValue(ParameterType.ptTypeCalc));
            object parameterValue = base.GetParameterValue(ParameterType.ptIndicatorScale);
            // The base line matches the neutral value of each method: a ROC of 100 means no
            // change, while difference and percentage are neutral at 0.
            this.BaseLine = (this._momentumExibitionMethod == MomentumExibitionMethod.ROC) ? 100 : 0;
            if (base._chartPanel != null)
            {
                // Percentage mode adds a "Δ" marker to the panel's symbol label; the other modes
                // clear it.
                base._chartPanel.AdditionalSymbolLabel = (this._momentumExibitionMethod == MomentumExibitionMethod.Percentage)
                    ? "Δ" : string.Empty;
            }
            // The as-cast leaves ScaleConfig null if the stored value is not a ScaleConfig.
            base.Panel.ScaleConfig = parameterValue as ScaleConfig;
            this._seriesTypeSource = Parse.ToEnum<SeriesTypeOHLC>(base.GetParameterValue(ParameterType.ptSourceSeries));
            // Going through the Period setter means a changed period also triggers Reset.
            this.Period = Parse.ToInt32(base.GetParameterValue(ParameterType.ptPeriods));
            this.VisibleName = base.GetParameterValue(ParameterType.ptIndicatorLabel).ToString();
        }

        /// <summary>
        /// Resets the smoothing moving average together with the base indicator state.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            base.ResetMovingAverageIndicator();
        }

        protected override bool TrueAction()
        {
            // The source series is fetched again on every update, so a changed source takes effect
            // on the next pass.
            base.MainSeries = base.GetSourceSeries(this._seriesTypeSource);
            // When an update is allowed, only the last record is recalculated; otherwise the
            // output is cleared before ProcessCalculation runs.
            if (base.CanUpdate)
            {
                base.MainIndex = base.MainSeries.RecordCount - 1;
            }
            else
            {
                base.Clear();
            }
            this.ProcessCalculation();
            this.CalculateMovingAverage();
            return base.PostCalculate();
        }

        internal static void RegisterParams(Type indicatorCLRType)
        {
            var parameters = new List<IndicatorParameter> {
              new IndicatorParameter {
                Name = Indicator.GetParamName(ParameterType.ptTypeCalc),
                Description = CultureResource.INDICATOR_MOMENTUM_CALC_METHOD,
                ParameterType = ParameterType.ptTypeCalc,
                DefaultValue = MomentumExibitionMethod.Diference,
                ShowInLabel = true,
                ValueType = typeof(MomentumExibitionMethod),
                DependentParams = new List<IndicatorParameter>() {
                  new IndicatorParameter {
                    // Two scale parameters exist: this one, with a grid value at 0, is visible for
                    // difference and percentage; the next, with a grid value at 100 and aliased to
                    // ptIndicatorScale, is visible for ROC, matching the base line set in
                    // OnConfigChanged.
                    Name = CultureResource.INDICATOR_PARAMETER_SCALE,
                    ParameterType = ParameterType.ptIndicatorScale,
                    DefaultValue = new ScaleConfig {
                      MinValue = 0,
                      MaxValue = 100,
                      MaxElements = 10,
                      ReadyOnlyValues = false,
                      Values = new List<double> { 0 },
                      GridVisible = YesNoOption.Yes
                    },
                    ValueType = typeof(ScaleConfig),
                    OwnerName = string.Empty,
                    TwinParameter = false,
                    IsVisible = ValidationRuleFactory.Equality(new object[] { MomentumExibitionMethod.Diference, MomentumExibitionMethod.Percentage }),
                    InsertAfter = ParameterType.ptIndicatorLine
                  },
                  new IndicatorParameter {
                    Name = CultureResource.INDICATOR_PARAMETER_SCALE,
                    ParameterType = ParameterType.ptIndicatorScale1,
                    AliasParameterType = ParameterType.ptIndicatorScale,
                    DefaultValue = new ScaleConfig {
                      MinValue = 0,
                      MaxValue = 100,
                      MaxElements = 10,
                      ReadyOnlyValues = false,
                      Values = new List<double> { 100 },
                      GridVisible = YesNoOption.Yes
                    },
                    ValueType = typeof(ScaleConfig),
                    OwnerName = string.Empty,
                    TwinParameter = false,
                    IsVisible = ValidationRuleFactory.Equality(MomentumExibitionMethod.ROC),
                    InsertAfter = ParameterType.ptIndicatorLine
                  }
                }
              },
              new IndicatorParameter {
                Name = CultureResource.INDICATOR_PARAMETER_LABEL,
                ParameterType = ParameterType.ptIndicatorLabel,
                DefaultValue = CultureResource.MENU_STUDIES_MOMENTUM,
                ValueType = typeof(string),
                BeginEditProcessor = EditProcessorFactory.MaxStringLength(12)
              },
              IndicatorParameterFactory.CreatePeriod(ParameterType.ptPeriods, 14, 2, 500, CultureResource.INDICATOR_PARAMETER_PERIODS, CultureResource.INDICATOR_MOMENTUM_PERIODS, double.NaN),
              new IndicatorParameter() {
                Name = CultureResource.INDICATOR_PARAMETER_SOURCE_SERIES,
                ParameterType = ParameterType.ptSourceSeries,
                DefaultValue = SeriesTypeOHLC.Close,
                ValueType = typeof(SeriesTypeOHLC),
                OwnerName = string.Empty,
                EnumValidator = ValidationRuleFactory.EnumList(new object[] { 
            SeriesTypeOHLC.Close, 
            SeriesTypeOHLC.TypicalPrice, 
            SeriesTypeOHLC.WeightedClose, 
            SeriesTypeOHLC.Open, 
            SeriesTypeOHLC.High, 
            SeriesTypeOHLC.Low }) 
              },
              new IndicatorParameter() {
                Name = CultureResource.MENU_STUDIES_MOMENTUM,
                ParameterType = ParameterType.ptIndicatorLine,
                DefaultValue = new LineConfig() { LineColor = IndicatorParameterFactory.GetDefaultColor(ParameterType.ptIndicatorLine, JalvaDor.IndicatorType.Momentum) },
                ValueType = typeof(LineConfig),
                OwnerName = string.Empty,
                TwinParameter = false,
                LineConfigDrawingValidator = ValidationRuleFactory.EnumList(new object[] {
            SeriesTypeEnum.stLineChart,
            SeriesTypeEnum.stHistogram,
            SeriesTypeEnum.stHistogramUpDown })
              },
              MovingAverageParameterFactory.CreateAddictionalMovingAverage(MovingAverageType.Simple, 14, null, 2, 500, LinePattern.Dash, 
              StockChartX_IndicatorsStringConstants.SMOOTHING_PARAMETERS_GROUP, 
              SR.SmoothingMethodDescription, null, null, 
              MovingAverageParameterFactory.HiddenProperties.Shift, StockChartX_IndicatorsStringConstants.SMOOTHING_MOVING_AVERAGE) 
            };
            StockChartX_IndicatorsParameters.RegisterIndicatorParameters(indicatorCLRType, CultureResource.MENU_STUDIES_MOMENTUM, parameters);
        }

        /// <summary>
        /// The loop ends only once MoveNext has carried MainIndex to RecordCount. Points are
        /// appended only when PeriodIndex is not negative, so the first Period bars produce no
        /// value; with Period 14, output starts at MainIndex 14.
        /// </summary>
        private void ProcessCalculation()
        {
            while (this.MainIndex < this.MainSeries.RecordCount)
            {
                if (this.PeriodIndex >= 0)
                {
                    base.AppendValue(new DateTime?(this.MainSeries.GetTimeStamp(this.MainIndex)), this.CalculateMomentum(), false);
                }
                base.MoveNext();
            }
        }

        private void CalculateMovingAverage()
        {
            if (!this.MovingAverageIndicatorIsVisible)
                return;

            // lastIndex counts the chart's valid points; _currentIndex is never allowed past it.
            int lastIndex = this.ChartX.LastValidIndex + 1;
            if (this._currentIndex > lastIndex)
            {
                this._currentIndex = lastIndex;
            }
            // When true, only the newest smoothed point is recalculated and appended; when false
            // the whole average is rebuilt from index 0.
            bool updateLastOnly = this._currentIndex >= lastIndex && lastIndex > 0;

            // The average is calculated over the indicator's non-null values only, so the bars
            // skipped while PeriodIndex was negative are not included.
            var usedData = new NotNullSeriesDataAccess(this);
            this.CalculateMovingAverageIndicator(Name, usedData.NotNullValues.ToList(), updateLastOnly);
            int start = updateLastOnly ? usedData.RecordCount - 1 : 0;
            for (int i = start; i < usedData.RecordCount; i++)
            {
                this.AppendMovingAverageValue(usedData, i);
            }
        }

        /// <summary>
        /// Example with a current value of 110 and a value of 100 Period bars earlier: ROC gives
        /// 110, Percentage gives 10 and Difference gives 10.
        /// </summary>
        private double CalculateMomentum()
        {
            switch (this._momentumExibitionMethod)
            {
                case MomentumExibitionMethod.ROC:
                    // With a zero earlier value, ROC falls back to its neutral 100 instead of
                    // dividing by zero.
                    if (MainSeries[PeriodIndex] != 0)
                        return 100d * (MainSeries[MainIndex] / MainSeries[PeriodIndex]);
                    return 100d;
                case MomentumExibitionMethod.Percentage:
                    // With a zero earlier value, Percentage falls back to 0.
                    if (MainSeries[PeriodIndex] != 0)
                        return 100d * ((MainSeries[MainIndex] - MainSeries[PeriodIndex]) / MainSeries[PeriodIndex]);
                    return 0d;
                default:
                    // Any method other than ROC and Percentage uses the plain difference.
                    return MainSeries[MainIndex] - MainSeries[PeriodIndex];
            }
        }

        private string GetPanelExhibitionMethod()
        {
            switch (this._momentumExibitionMethod)
            {
                case MomentumExibitionMethod.Percentage:
                    return CultureResource.MOMENTUM_PANEL_EXHIBITION_PERCENT;

                case MomentumExibitionMethod.Diference:
                    return CultureResource.MOMENTUM_PANEL_EXHIBITION_DIFERENCE;

                case MomentumExibitionMethod.ROC:
                    return CultureResource.MOMENTUM_PANEL_EXHIBITION_ROC;
            }
            // Any other method value produces an empty label part.
            return string.Empty;
        }

        /// <summary>
        /// Equals MainIndex minus Period: with Period 14 and MainIndex 20 this gives 6, the bar
        /// exactly 14 positions back; it is negative while fewer than Period earlier bars exist.
        /// </summary>
        private int PeriodIndex
        {
            get
            {
                return (this.MainIndex - (this.Period - 1)) - 1;
            }
        }

        public int Period
        {
            get
            {
                return this._periods;
            }
            set
            {
                // Assigning the same value does nothing, so Reset runs only on a real change.
                if (this._periods != value)
                {
                    this._periods = value;
                    this.Reset();
                }
            }
        }

        public override string LabelForPanel
        {
            get
            {
                // Combines the user-editable visible name, the method text and the period, e.g.
                // name "Mom" with period 14 gives "Mom" followed by the method text and "(14)".
                return string.Format("{0} {1}({2})", this.VisibleName, this.GetPanelExhibitionMethod(), this.Period);
            }
        }

        public override string LabelForTable
        {
            get
            {
                // Uses the fixed short name rather than the editable label, so table entries stay
                // the same when the user renames the indicator.
                return string.Format("{0} {1}({2})", CultureResource.MOMENTUM_SHORT_NAME, this.GetPanelExhibitionMethod(), this.Period);
            }
        }
    }
}
