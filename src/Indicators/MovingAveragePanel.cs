/*
 * Draws up to four moving averages of one price series on a single chart panel, each shown as its
 * own child twin indicator. OnConfigChanged reads the parameters and, for each of the four keys in
 * turn, adds, replaces or removes a calculating object in _movingAverageCalculateObjects and then
 * a matching twin in the base _twinIndicatorDictionary. TrueAction feeds the chosen source series
 * to every active calculator and copies its output into the twin. CanUpdate decides between a full
 * recalculation and appending only the newest record; _calculatedSeriesTypeSource is what lets it
 * notice a source-series change between runs.
 */
namespace JalvaDor.Indicators
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using JalvaDor.Commands;
    using JalvaDor.Indicators.Parameters;
    using JalvaDor.Framework;
    using JalvaDor.CalculatingAlgorithms.MovingAverages;
    using JalvaDor.Extensions;
    using System.ComponentModel;
    using System.Windows.Input;

    /// <summary>
    /// MovingAverage - container-indicator contains twin indicator.
    /// </summary>
    [ShortCut(Key.M, ModifierKeys.Control | ModifierKeys.Shift, "Ctrl+Shift+M")]   
	public class MovingAveragePanel : ContainerIndicatorBase
	{
		#region Members
        /// <summary>
        /// The short name of the first moving average.
        /// </summary>
        private const string MM1 = "MM1";

        /// <summary>
        /// The short name of the second moving average.
        /// </summary>
        private const string MM2 = "MM2";

        /// <summary>
        /// The short name of the third moving average.
        /// </summary>
        private const string MM3 = "MM3";

        /// <summary>
        /// The short name of the fourth moving average.
        /// </summary>
        private const string MM4 = "MM4";

        /// <summary>
        /// Calculating objects of the active moving averages.
        /// </summary>
        private readonly Dictionary<ParameterType, MovingAverageBase> _movingAverageCalculateObjects = new Dictionary<ParameterType, MovingAverageBase>();

        /// <summary>
        /// Keys of all moving averages of the panel.
        /// </summary>
        private readonly List<ParameterType> _movingAverageIndexes = new List<ParameterType>
        {
            ParameterType.MovingAverage1,
            ParameterType.MovingAverage2,
            ParameterType.MovingAverage3,
            ParameterType.MovingAverage4
        };

        /// <summary>
        /// Source series type of the last calculation.
        /// </summary>
        private SeriesTypeOHLC _calculatedSeriesTypeSource;
        #endregion

        public MovingAveragePanel(string name, ChartPanel chartPanel)
            : base(name, chartPanel, CultureResource.MENU_STUDIES_MOVING_AVERAGE_PANEL)
        {
            // Init runs only after the base constructor has stored the name and chart panel.
            Init();
        }

        #region Properties
        #region Any

        /// <summary>
        /// Gets a count of available records of indicator.
        /// </summary>
        /// <value>It must return 0 if records aren't available.</value>
        public override int AnyRecordCount
        {
            get
            {
                // Takes whichever twin the dictionary enumerates first, so with several averages
                // of different periods the count belongs to that one twin, not to the longest or
                // shortest.
                Indicator movingAverageIndicator = _twinIndicatorDictionary.Values.FirstOrDefault();
                // When no average is active the dictionary is empty, FirstOrDefault yields null,
                // the type test fails and 0 is returned as the contract requires.
                return movingAverageIndicator is TwinIndicator ? ((TwinIndicator)movingAverageIndicator).RecordCount : 0;
            }
        }
        #endregion
        #endregion

        #region Public Methods

		/// <summary>
		/// Occurs when configuration parameters were changed.
		/// </summary>
		/// <remarks>IsModified will be set in false</remarks>
        public override void OnConfigChanged()
        {
            // The base handler runs first, and the source type is read before the loop because
            // CanUpdate, called inside SetTwinsIndicators, compares it with the type used by the
            // last calculation.
            base.OnConfigChanged();
            //finds source series type
            _seriesTypeSource = Parse.ToEnum<SeriesTypeOHLC>(GetParameterValue(ParameterType.ptSourceSeries));
            foreach (ParameterType movingAverageKey in _movingAverageIndexes)
            {
                // Unboxing requires the stored parameter value to be a MovingAverageType.
                MovingAverageType movingAverageType = (MovingAverageType)this.GetParameterValue(movingAverageKey);

                // Must run before SetTwinsIndicators: that method and GetCustomLabel index
                // _movingAverageCalculateObjects by this key and would throw if the calculator
                // were not registered yet.
                this.SetMovingAverageSeries(movingAverageKey, movingAverageType);

                this.SetTwinsIndicators(movingAverageKey, movingAverageType);
            }

            Panel.ScaleConfig = DefaultScaleConfig;

            // The panel shows its own menu name only while all four averages are set to None; once
            // any is active the label is left to the twins.
            VisibleName = _movingAverageCalculateObjects.Count == 0 ? CultureResource.MENU_STUDIES_MOVING_AVERAGE_PANEL : string.Empty;
        }

        /// <summary>
        /// Reset calculation result.
        /// </summary>
        public override void Reset()
        {
            // Only resets the calculators; twin series keep their values until Clear or
            // ProcessMovingAverages clears them.
            foreach (CalculatingAlgorithms.CalculatingAlgorithmBase movingAverage in _movingAverageCalculateObjects.Values)
            {
                ((CalculatingAlgorithms.MovingAverages.MovingAverageBase)movingAverage).Reset();
            }
        }

        /// <summary>
        /// Calculates an indicator if it needs.
        /// </summary>
        /// <returns>Result of calculation</returns>
        protected override bool TrueAction()
        {
            // All active averages share one source series, chosen by the type read in
            // OnConfigChanged.
            var sourceSeries = GetSourceSeries(_seriesTypeSource);

            foreach (var parameterType in _movingAverageCalculateObjects.Keys)
            {
                // Only keys with a calculator are processed, so averages set to None are skipped
                // here.
                this.ProcessMovingAverages(parameterType, sourceSeries);
            }

            // Recorded after all averages are processed, so the next CanUpdate forces a full
            // recalculation if the source type is changed in between.
            _calculatedSeriesTypeSource = _seriesTypeSource;
            return this._calculateResult = this.PostCalculate();
        }

        /// <summary>
        /// Clears result of calculation.
        /// </summary>
        internal override void Clear()
        {
            // The cast throws if the dictionary ever holds an indicator that is not a
            // TwinIndicator; calculators are left untouched.
            foreach (Indicator twin in this._twinIndicatorDictionary.Values)
            {
                ((TwinIndicator)twin).Clear();
            }
        }
		#endregion

		#region Internal methods

        /// <summary>
        /// Create Moving Average parameter for registration
        /// </summary>
        /// <param name="type">Type</param>
        /// <returns>Moving Average parameter</returns>
        internal static IndicatorParameter CreateMovingAverageParameter(ParameterType type)
        {
            // Capacity two: every case adds the period parameter first and the line config second,
            // and code below relies on that order.
            var resultParameters = new List<IndicatorParameter>(2);

            switch (type)
            {
                // Default periods are 3, 24, 12 and 26 for the first to fourth average; each line
                // gets the default colour looked up for its own key.
                case ParameterType.MovingAverage1:
                    var movingAveragePeriod1ParameterType = IndicatorParameterFactory.CreatePeriod(ParameterType.PeriodsMM1);
                    movingAveragePeriod1ParameterType.DefaultValue = 3;
                    
                    var lineConfigMM1 = MovingAverageParameterFactory.CreateLineConfig(ParameterType.MovingAverageLine1);
                    lineConfigMM1.DefaultValue = new LineConfig { LineColor = IndicatorParameterFactory.GetDefaultColor(type, IndicatorType.Unknown) };
                    
                    resultParameters.Add(movingAveragePeriod1ParameterType);
                    resultParameters.Add(lineConfigMM1);
                    break;
                case ParameterType.MovingAverage2:
                    var movingAveragePeriod2ParameterType = IndicatorParameterFactory.CreatePeriod(ParameterType.PeriodsMM2);
                    movingAveragePeriod2ParameterType.DefaultValue = 24;

                    var lineConfigMM2 = MovingAverageParameterFactory.CreateLineConfig(ParameterType.MovingAverageLine2);
                    lineConfigMM2.DefaultValue = new LineConfig { LineColor = IndicatorParameterFactory.GetDefaultColor(type, IndicatorType.Unknown) };
                    
                    resultParameters.Add(movingAveragePeriod2ParameterType);
                    resultParameters.Add(lineConfigMM2);
                    break;
                case ParameterType.MovingAverage3:
                    var movingAveragePeriod3ParameterType = IndicatorParameterFactory.CreatePeriod(ParameterType.PeriodsMM3);
                    movingAveragePeriod3ParameterType.DefaultValue = 12;

                    var lineConfigMM3 = MovingAverageParameterFactory.CreateLineConfig(ParameterType.MovingAverageLine3);
                    lineConfigMM3.DefaultValue = new LineConfig { LineColor = IndicatorParameterFactory.GetDefaultColor(type, IndicatorType.Unknown) };
                    
                    resultParameters.Add(movingAveragePeriod3ParameterType);
                    resultParameters.Add(lineConfigMM3);
                    break;
                case ParameterType.MovingAverage4:
                    var movingAveragePeriod4ParameterType = IndicatorParameterFactory.CreatePeriod(ParameterType.PeriodsMM4);
                    movingAveragePeriod4ParameterType.DefaultValue = 26;
                    var lineConfigMM4 = MovingAverageParameterFactory.CreateLineConfig(ParameterType.MovingAverageLine4);
                    lineConfigMM4.DefaultValue = new LineConfig { LineColor = IndicatorParameterFactory.GetDefaultColor(type, IndicatorType.Unknown) };
                    
                    resultParameters.Add(movingAveragePeriod4ParameterType);
                    resultParameters.Add(lineConfigMM4);
                    break;
                // Any key other than the four averages yields no parameter, so the shared setup
                // below never runs for it.
                default:
                    return null;
            }

            // Both child parameters get a visibility rule from ValidationRuleFactory.Difference
            // with MovingAverageType.None; only the line config, at index 1, is flagged as a twin
            // parameter.
            resultParameters[0].IsVisible = ValidationRuleFactory.Difference(MovingAverageType.None);
            resultParameters[1].IsVisible = ValidationRuleFactory.Difference(MovingAverageType.None);
            resultParameters[1].TwinParameter = true;

            // Wraps the two children in the moving-average parameter whose default type is None.
            var movingAverage = MovingAverageParameterFactory.CreateMovingAverage(type, resultParameters, MovingAverageType.None);
            // Only the first two averages default to Simple, so a new panel shows the 3- and
            // 24-period averages and leaves the 12- and 26-period ones off.
            if (type == ParameterType.MovingAverage1 || type == ParameterType.MovingAverage2)
            {
                movingAverage.DefaultValue = MovingAverageType.Simple;
            }

            return movingAverage;
        }

		/// <summary>
		/// Registers all parameters of indicator.
		/// </summary>
		/// <param name="indicatorCLRType">Type of indicator is needed to create its parameters</param>		
        internal static void RegisterParams(Type indicatorCLRType)
        {
            ////base parameters:
            var param = new List<IndicatorParameter>();
            // Shared source-series choice, limited to six price series and defaulting to Close; it
            // is read back in OnConfigChanged.
            param.Add(new IndicatorParameter
            {
                Name = CultureResource.INDICATOR_PARAMETER_SOURCE_SERIES,
                ParameterType = ParameterType.ptSourceSeries,
                DefaultValue = SeriesTypeOHLC.Close,
                ValueType = typeof(SeriesTypeOHLC),
                OwnerName = string.Empty,
                EnumValidator = ValidationRuleFactory.EnumList(SeriesTypeOHLC.Close, SeriesTypeOHLC.TypicalPrice, SeriesTypeOHLC.WeightedClose, SeriesTypeOHLC.Open, SeriesTypeOHLC.High, SeriesTypeOHLC.Low)
            });

            // Each call builds one average parameter together with its period and line children.
            param.Add(CreateMovingAverageParameter(ParameterType.MovingAverage1));
            param.Add(CreateMovingAverageParameter(ParameterType.MovingAverage2));
            param.Add(CreateMovingAverageParameter(ParameterType.MovingAverage3));
            param.Add(CreateMovingAverageParameter(ParameterType.MovingAverage4));

            // Registers all five top-level parameters under the panel's menu name for the given
            // CLR type.
            StockChartX_IndicatorsParameters.RegisterIndicatorParameters(indicatorCLRType, CultureResource.MENU_STUDIES_MOVING_AVERAGE_PANEL, param);
        }
		#endregion
        #region Private functions

        /// <summary>
        /// Prepeares moving average with given key params and price data.
        /// </summary>
        /// <param name="parameterType">Key of moving average which we will prepare.</param>
        /// <param name="sourceSeries">Source series.</param>
        private void ProcessMovingAverages(ParameterType parameterType, ISeriesDataAccess sourceSeries)
        {
            // Both lookups throw if the key is missing; TrueAction only passes keys of active
            // calculators, and OnConfigChanged keeps a twin for every one of them.
            MovingAverageBase movingAverageCalculateObject = _movingAverageCalculateObjects[parameterType];

            var twin = _twinIndicatorDictionary[parameterType];

            var index = 0;

            // The series is attached again on each run, so a source change takes effect on the
            // next Update or Calculate.
            movingAverageCalculateObject.Source.SetSource(sourceSeries);

            // Incremental path: the loop below starts at the last record, so only the newest value
            // is appended after Update.
            if (this.CanUpdate(parameterType))
            {
                index = sourceSeries.RecordCount - 1;
                movingAverageCalculateObject.Update();
            }
            else
            {
                // Full path: the twin is emptied first so the loop can append every record again
                // from index 0 without duplicates.
                twin.Clear();
                movingAverageCalculateObject.Calculate();
            }

            for (; index < sourceSeries.RecordCount; index++)
            {
                // Calculator output index 0 lines up with source record Periods - 1. With Periods
                // = 3, records 0 and 1 have dataIndex -2 and -1 and are skipped; record 2 gets
                // output value 0, record 3 output value 1.
                var dataIndex = index - (movingAverageCalculateObject.Periods - 1);
                if (dataIndex >= 0)
                {
                    // Each value is stamped with the time of the source record it ends on, not of
                    // the output slot.
                    twin.AppendValue(sourceSeries.GetTimeStamp(index), movingAverageCalculateObject[dataIndex], false);
                }
            }
        }

        /// <summary>
        /// Checks whether moving average with given key can be updated by the last record only.
        /// </summary>
        /// <param name="value">Key of moving average</param>
        /// <returns>True if only the last record must be recalculated.</returns>
        private bool CanUpdate(ParameterType value)
        {
            // A key without a calculator (type None) can never be updated incrementally.
            if (!_movingAverageCalculateObjects.ContainsKey(value))
            {
                return false;
            }

            MovingAverageBase movingAverage = _movingAverageCalculateObjects[value];

            // A calculator with no results yet needs a full calculation first.
            if (movingAverage.Count <= 0)
            {
                return false;
            }

            // Incremental update also needs the source type to be unchanged since the last
            // TrueAction; otherwise earlier values belong to a different price series.
            return movingAverage.IsCalculated && _calculatedSeriesTypeSource == _seriesTypeSource;
        }

        /// <summary>
        /// Sets Moving Average series
        /// </summary>
        /// <param name="movingAverageKey">Corresponds moving average index</param>
        /// <param name="movingAverageType">Type</param>
        private void SetMovingAverageSeries(ParameterType movingAverageKey, MovingAverageType movingAverageType)
        {
            CalculatingAlgorithms.CalculatingAlgorithmBase movingAverage;

            // None removes the calculator; any other type keeps, replaces or creates one.
            if (movingAverageType != MovingAverageType.None)
            {
                if (!_movingAverageCalculateObjects.ContainsKey(movingAverageKey))
                {
                    // First activation of this key: a new calculator of the chosen type is created
                    // and registered.
                    movingAverage = MovingAverageFactory.Create(movingAverageType);
                    _movingAverageCalculateObjects.Add(movingAverageKey, (CalculatingAlgorithms.MovingAverages.MovingAverageBase)movingAverage);
                }
                else
                {
                    movingAverage = this._movingAverageCalculateObjects[movingAverageKey];

                    // A changed type replaces the calculator with a new one; the old object and
                    // its results are dropped once it is overwritten below.
                    if (((JalvaDor.CalculatingAlgorithms.MovingAverages.MovingAverageBase)movingAverage).Type != movingAverageType)
                    {
                        movingAverage = MovingAverageFactory.Create(movingAverageType);
                    }
                }

                ((CalculatingAlgorithms.MovingAverages.MovingAverageBase)movingAverage).Periods = Parse.ToInt32(this.GetParameterValue(MovingAverageUtils.GetPeriodParameterType(movingAverageKey))); 
                // Stores the object back so a replacement made above takes the key's place; the
                // period is applied on every config change, whether or not the object is new.
                this._movingAverageCalculateObjects[movingAverageKey] = (CalculatingAlgorithms.MovingAverages.MovingAverageBase)movingAverage;
            }
            else
            {
                // Remove does nothing if the key was already absent, so repeated None settings are
                // harmless.
                _movingAverageCalculateObjects.Remove(movingAverageKey);
            }
        }

        /// <summary>
        /// Sets Twin indicators
        /// </summary>
        /// <param name="movingAverageKey">Corresponds moving average index</param>
        /// <param name="movingAverageType">Type</param>
        private void SetTwinsIndicators(ParameterType movingAverageKey, MovingAverageType movingAverageType)
        {
            // Stays null when this average has no twin yet, for example on first activation.
            Indicator twin = null;

            if (_twinIndicatorDictionary.ContainsKey(movingAverageKey))
            {
                twin = this._twinIndicatorDictionary[movingAverageKey];
            }

            // A disabled average loses its table column, its chart twin and its dictionary entry;
            // the early return skips the calculator lookup below, which would throw because
            // SetMovingAverageSeries already removed it.
            if (movingAverageType == MovingAverageType.None)
            {
                if (twin != null)
                {
                    this.ChartX.RemoveTableValuesColumn(((TwinIndicator)twin).FullName);
                    this.RemoveTwin(((TwinIndicator)twin).FullName);
                }

                this._twinIndicatorDictionary.Remove(movingAverageKey);
                return;
            }

            // The discarded lookup throws KeyNotFoundException unless SetMovingAverageSeries
            // registered a calculator for this key.
            _ = this._movingAverageCalculateObjects[movingAverageKey];

            // When the calculator cannot be updated incrementally, the old twin is removed and a
            // new one built, so its label picks up the current type and period.
            if (!this.CanUpdate(movingAverageKey))
            {
                if (twin is TwinIndicator)
                {
                    ((TwinIndicator)twin).Clear();
                    // The table column and chart twin are removed by full name before the
                    // replacement with the same name is created.
                    this.ChartX.RemoveTableValuesColumn(((TwinIndicator)twin).FullName);    
                    this.RemoveTwin(((TwinIndicator)twin).FullName);
                }

                // The name joins the panel's full name with the key; a frozen panel creates the
                // twin as already calculated and not ready for calculation.
                twin = new TwinIndicator(this.FullName + movingAverageKey, _chartPanel)
                {
                    _seriesType = this._seriesType, 
                    CalculationReady = !this.IsFrozen, 
                    Calculated = this.IsFrozen,
                    Painted = false,
                    VisibleName = GetCustomLabel(movingAverageKey, movingAverageType),
                    LabelVisible = true,
                    IndicatorParent = this,
                    InternalOrder = this.GetOrderIndex(movingAverageKey),
                    LabelParentEnabled = false
                };

                // Overwrites any earlier entry, so the removed twin is no longer reachable from
                // the panel.
                this._twinIndicatorDictionary[movingAverageKey] = (TwinIndicator)twin;
            }

            // Line settings are refreshed on every config change, even when the existing twin is
            // kept, so colour or style edits apply without a rebuild.
            this._twinIndicatorDictionary[movingAverageKey].LineParams = GetParameterValue(MovingAverageUtils.GetLineConfigParameterType(movingAverageKey)) as LineConfig;
        }

        /// <summary>
        /// Gets OrderIndex of moving average with given key
        /// </summary>
        /// <param name="value">Key of moving average</param>
        /// <returns>Order number</returns>
        private short GetOrderIndex(ParameterType value)
        {
            // Gives the four averages display order 1 to 4 among the twins; any other key gets 0.
            switch (value)
            {
                case ParameterType.MovingAverage1:
                    return 1;
                case ParameterType.MovingAverage2:
                    return 2;
                case ParameterType.MovingAverage3:
                    return 3;
                case ParameterType.MovingAverage4:
                    return 4;

                default:
                     return 0;
            }
        }

       /// <summary>
        /// Builds custom label for indicator.
        /// </summary>
        /// <param name="movingAverageKey">Key of MA</param>
        /// <param name="movingAverageType">type</param>        
        /// <returns>Label.</returns>
        private string GetCustomLabel(ParameterType movingAverageKey, MovingAverageType movingAverageType)
        {
            string label = string.Empty;
            // Maps the four keys to MM1 to MM4; any other key gives an empty name.
            Func<ParameterType, string> getShortName = (movingAverageIndex) =>
            {
                switch (movingAverageIndex)
                {
                    case ParameterType.MovingAverage1:
                        return MM1;
                    case ParameterType.MovingAverage2:
                        return MM2;
                    case ParameterType.MovingAverage3:
                        return MM3;
                    case ParameterType.MovingAverage4:
                        return MM4;
                    default:
                        return string.Empty;
                }
            };
            
            // Reads the calculator, so it must exist for the key. For the second average with
            // period 24 the label is "(MM2 ", then the calculator's ShortLabelDescription, then ";
            // 24)". It is computed only when a twin is created.
            label = string.Format("({0} {1}; {2})", getShortName(movingAverageKey), _movingAverageCalculateObjects[movingAverageKey].ShortLabelDescription, _movingAverageCalculateObjects[movingAverageKey].Periods);
            return label;
        }

        #endregion
    }
}
