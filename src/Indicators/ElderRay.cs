/*
 * Computes Elder Ray bull and bear power from the chart's high, low and close series. The
 * arithmetic is delegated to a calculation engine; bull values are appended to this indicator and
 * bear values to a nested twin indicator on the same panel. The twin is assigned only in
 * OnConfigChanged, and Reset and TrueAction dereference it, so OnConfigChanged has to have run
 * first. TrueAction either recalculates everything or refreshes only the last point, depending on
 * whether the engine already holds a finished calculation. RegisterParams declares the period,
 * label and two line parameters that OnConfigChanged later reads back by parameter type.
 */
using System;

using System.Collections.Generic;
using System.Windows.Input;
using JalvaDor.Framework;
using JalvaDor.Indicators.Parameters;
using JalvaDor.PaintObjects;

namespace JalvaDor.Indicators
{
    [ShortCut(Key.Y, ModifierKeys.Control, "Ctrl+Y")]
    public partial class ElderRay : Indicator
    {
        #region Private Fields

        /// <summary>
        /// Holds the bear power series; created once and reused on later configuration changes.
        /// </summary>
        private ElderRay.BearPowerIndicator _bearPowerIndicator;

        /// <summary>
        /// Taken from DefaultScaleConfig at construction and pushed to the panel on every
        /// configuration change.
        /// </summary>
        private ScaleConfig _scaleConfig;

        /// <summary>
        /// Owns the period, the source arrays, the bull and bear results and the IsCalculated
        /// state.
        /// </summary>
        private readonly CalculatingAlgorithms.Indicators.ElderRay _elderRayCalculation;
        #endregion

        #region Constructors
        public ElderRay(string name, ChartPanel chartPanel)
            : base(name, chartPanel, CultureResource.MENU_STUDIES_ELDER_RAY)
        {
            _elderRayCalculation = new CalculatingAlgorithms.Indicators.ElderRay();
            _scaleConfig = DefaultScaleConfig;
            DecimalPrecision = 3;
            ShowValueMarker = true;
            CanShowColorIndicatorOnLastValueMarker = true;
            Init();
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Stored in the engine rather than in a field, so a new value governs the next
        /// calculation.
        /// </summary>
        public int Periods
        {
            get
            {
                return _elderRayCalculation.Periods;
            }
            set
            {
                _elderRayCalculation.Periods = value;
            }
        }

        /// <summary>
        /// True once the engine has a finished calculation; TrueAction then appends only the last
        /// point instead of rebuilding the series.
        /// </summary>
        public override bool CanUpdate
        {
            get
            {
                return _elderRayCalculation.IsCalculated;
            }
        }

        public override string LabelForTable { get { return (CultureResource.MENU_STUDIES_ELDER_RAY_BULL_POWER).Format2("(", Periods.ToString()); } }

        public override string LabelForPanel
        {
            get
            {
                // With VisibleName "ER" and Periods 13 this yields "ER(13)(" followed by the short
                // bull power text.
                return string.Concat(new object[]
				{
					VisibleName,
					"(",
					Periods,
					")(",
					CultureResource.ELDER_RAY_BULL_POWER_SHORT
				});
            }
        }
        #endregion

        #region Public Methods
        public override void OnConfigChanged()
        {
            object bearLineConfig = null;
            {
                base.OnConfigChanged();
                this.Panel.ScaleConfig = this._scaleConfig;
                this.VisibleName = (this.GetParameterValue(ParameterType.ptIndicatorLabel) as string);
                // A direct cast unboxes, so the stored period value must be a boxed int.
                this.Periods = (int)this.GetParameterValue(ParameterType.ptPeriods);
                this.LineParams = (this.GetParameterValue(ParameterType.ptIndicatorLine) as LineConfig);
                bearLineConfig = (this.GetParameterValue(ParameterType.AdditionalLine1) as LineConfig);
                // Only the first call builds the twin; later calls keep it and refresh just the
                // properties set after this block.
                if (this._bearPowerIndicator == null)
                {
                    // A frozen parent starts the twin as already calculated and not ready for
                    // calculation.
                    this._bearPowerIndicator = new ElderRay.BearPowerIndicator(this.CreateTwinName(), this.Panel)
                    {
                        _seriesType = this._seriesType,
                        CalculationReady = !this.IsFrozen,
                        Calculated = this.IsFrozen,
                        Painted = false,
                        LabelVisible = true,
                        IndicatorParent = this,
                        InternalOrder = 1,
                        VisibleName = CultureResource.ELDER_RAY_BEAR_POWER_SHORT
                    };
                }
                // Reapplied on every call so the twin's precision, marker, period and line style
                // follow the parent's current parameters.
                this._bearPowerIndicator.DecimalPrecision = new int?(3);
                this._bearPowerIndicator.CanShowColorIndicatorOnLastValueMarker = true;
                this._bearPowerIndicator.ShowValueMarker = true;
                this._bearPowerIndicator.Periods = this.Periods;
                this._bearPowerIndicator.LineParams = (bearLineConfig as LineConfig);
            }
        }

        /// <summary>
        /// Clears the base series, the engine and the twin together, so the two series stay the
        /// same length.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            this._elderRayCalculation.Reset();
            this._bearPowerIndicator.Reset();
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Values are appended first, then PostCalculate runs, then both indicators apply the last
        /// close so their value markers show the newest points.
        /// </summary>
        protected override bool TrueAction()
        {
            this.CalculateElderRay(this.CanUpdate);
            this._calculateResult = this.PostCalculate();
            this.ApplyLastClose();
            this._bearPowerIndicator.ApplyLastClose();
            return this._calculateResult;
        }
        #endregion

        #region Static Methods
        internal static void RegisterParams(Type indicatorCLRType)
        {
            System.Collections.Generic.List<IndicatorParameter> parameters = new System.Collections.Generic.List<IndicatorParameter>
			{
				IndicatorParameterFactory.CreatePeriod(ParameterType.ptPeriods, 13, 2.0, 500.0, null, null, double.NaN),
				new IndicatorParameter
				{
					Name = CultureResource.INDICATOR_PARAMETER_LABEL,
					DefaultValue = CultureResource.MENU_STUDIES_ELDER_RAY,
					ParameterType = ParameterType.ptIndicatorLabel,
					ValueType = typeof(string),
					BeginEditProcessor = EditProcessorFactory.MaxStringLength(12)
				}
			};
            // Index 0 is the period, because the initializer adds it before the label.
            parameters[0].ShowInLabel = true;
            // The bull line uses ptIndicatorLine and the bear line uses AdditionalLine1, which are
            // the types OnConfigChanged reads.
            parameters.Add(IndicatorParameterFactory.CreateOnlyLineChart(ParameterType.ptIndicatorLine, null, CultureResource.MENU_STUDIES_ELDER_RAY_BULL_POWER));
            parameters.Add(IndicatorParameterFactory.CreateOnlyLineChart(ParameterType.AdditionalLine1, null, CultureResource.MENU_STUDIES_ELDER_RAY_BEAR_POWER));
            StockChartX_IndicatorsParameters.RegisterIndicatorParameters(indicatorCLRType, CultureResource.MENU_STUDIES_ELDER_RAY,
                parameters);
        }
        #endregion

        #region Implementation
        private void CalculateElderRay(bool isUpdate)
        {
            Series highSeries = this.GetSourceSeries(SeriesTypeOHLC.High);
            Series lowSeries = this.GetSourceSeries(SeriesTypeOHLC.Low);
            Series closeSeries = this.GetSourceSeries(SeriesTypeOHLC.Close);
            // Sources are rebound on every pass so the engine reads the series' current arrays.
            this._elderRayCalculation.SetSources(((ISeriesDataAccess)closeSeries).Values, ((ISeriesDataAccess)highSeries).Values, ((ISeriesDataAccess)lowSeries).Values);
            int startIndex = 0;
            if (isUpdate)
            {
                this._elderRayCalculation.Update();
                // Only the last result is re-appended: with Count 100, the loop runs once, for i =
                // 99.
                startIndex = this._elderRayCalculation.Count - 1;
            }
            else
            {
                this._elderRayCalculation.Calculate(short.MaxValue);
                // A full pass appends every result from the first onward.
                startIndex = 0;
            }
            for (int i = startIndex; i < this._elderRayCalculation.Count; i++)
            {
                // Result indices do not line up with source bars, so each one is mapped back to
                // its close bar to take that bar's time stamp.
                DateTime? timeStamp = ((ISeriesDataAccess)closeSeries).GetTimeStamp(this._elderRayCalculation.GetSourceRelativeIndex(i));
                base.AppendValue(timeStamp, this._elderRayCalculation.BullForce[i], false);
                // Both series receive the same time stamp, which keeps bull and bear points
                // aligned.
                this._bearPowerIndicator.AppendValue(timeStamp, this._elderRayCalculation.BearForce[i], false);
            }
        }
        #endregion

        #region Inner Types
        /// <summary>
        /// Carries the bear power series; beyond the twin behaviour it only keeps a period copy for
        /// its table label.
        /// </summary>
        private sealed class BearPowerIndicator : TwinIndicator
        {

            #region Private Fields
            private int _periods;
            #endregion
            #region Public Properties
            public int Periods
            {
                get
                {
                    return this._periods;
                }
                set
                {
                    this._periods = value;
                }
            }
            public override string LabelForTable { get { return (CultureResource.MENU_STUDIES_ELDER_RAY_BEAR_POWER).Format2("(", Periods.ToString()); } }
            #endregion
            #region Constructor
            public BearPowerIndicator(string name, ChartPanel panel)
                : base(name, panel)
            {
            }
            #endregion


        }
        #endregion
    }
}
