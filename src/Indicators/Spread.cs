/*
 * Computes a spread line from the chart's main-symbol closes and the closes of a second symbol at
 * the same timestamps. It uses a percent, proportion or difference formula with two factors,
 * optionally with the operands swapped. OnConfigChanged compares freshly read parameters with the
 * current ones, decides whether to reload the second symbol's history or only recalculate, and
 * picks a calculator. Arriving history is filtered and triggers a full rebuild; TrueAction then
 * advances incrementally through the main series, and ticks rerun it. Main-symbol back navigation
 * queues date ranges that are merged into one request for the second symbol.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using JalvaDor.Chart.EventArgs;
using JalvaDor.Commands;
using JalvaDor.Controls;
using JalvaDor.Extensions;
using JalvaDor.Framework.Extensions;
using JalvaDor.Indicators.Parameters;
using JalvaDor.LineStudies;

namespace JalvaDor.Indicators
{
    [ShortCut(Key.A, ModifierKeys.Control | ModifierKeys.Shift, "Ctrl+Shift+A")]
    public partial class Spread : Indicator
    {
        #region Constants

        internal const int MAX_DECIMAL_PLACES = 4;

        #endregion
     

        #region Fields

        private SeriesTypeEnum _seriesTypeEnum;
        private LineConfig _line;
        /// <summary>
        /// Close series of the chart's main symbol, taken on the first configuration.
        /// RequestAdditionalSeries starts the second symbol's request at its first timestamp and
        /// does nothing while it is null or empty.
        /// </summary>
        private Series _mainSeries;
        /// <summary>
        /// Sampled from the second symbol's ReferenceCount each time the symbol is set. A value of
        /// 1 makes FirstInstance true, and only then does this instance request history, filter
        /// bars, process ticks and handle back navigation.
        /// </summary>
        private int _referenceCount;
        /// <summary>
        /// Chosen by SetCalculator from SpreadOperation and InvertSpread after each configuration
        /// change, and applied to every bar in TrueAction.
        /// </summary>
        private ISpreadCalculator _spreadCalculator;
        /// <summary>
        /// Set by SetError and cleared by ResetError. While it is true, TrueAction, the request
        /// paths and the main-series handler return without doing any work.
        /// </summary>
        private bool _hasError;
        private SpreadIndicatorData _data;
        /// <summary>
        /// When true at the end of OnConfigChanged, the chart is redrawn once and the flag is
        /// cleared.
        /// </summary>
        private bool _updateChart;
        private bool _raiseIndicatorAddCompletedEvent;
        /// <summary>
        /// Armed by FinishReceiveSourceSeries when no error is pending. The next TrueAction then
        /// clears everything and recalculates from scratch instead of continuing incrementally.
        /// </summary>
        private bool _reset;
        /// <summary>
        /// Index into the main close series of the next bar that TrueAction will process. It is
        /// rewound to 0 whenever the values are rebuilt.
        /// </summary>
        private int _currentIndex;
        /// <summary>
        /// Begin date of the last back-navigation request actually sent. A merged range with the
        /// same begin date is not requested again, and Reset clears the value.
        /// </summary>
        private DateTime? _backNavigationDate;
        #endregion

        #region Constructors

        public Spread(string name, ChartPanel chartPanel)
            : base(name, chartPanel, CultureResource.MENU_STUDIES_SPREAD)
        {
            // Created before anything else because Symbol, IndicatorPanel, SpreadFactor2 and
            // ErrorMessage all read and write through it.
            _data = new SpreadIndicatorData();
            Init();
            LineParams = GetParameterValue(ParameterType.ptIndicatorLine) as LineConfig;
        }

        #endregion

        #region Properties

        private bool FirstInstance
        {
            // True only when this indicator held the single reference to its second symbol at the
            // moment the symbol was last set.
            get { return _referenceCount == 1; }
        }

        private bool SymbolIsMain
        {
            // Compares codes ignoring case under the current culture. A spread of the main symbol
            // against itself is treated as an error in OnConfigChanged and RequestData.
            get { return String.Equals(Symbol.Code, ChartX.MainSymbol.Code, StringComparison.CurrentCultureIgnoreCase); }
        }

        public override ISymbolInfo Symbol
        {
            get
            {
               return _data.Symbol;
            }
            set
            {
                _data.Symbol = value;
            }
        }
        public IndicatorPanel IndicatorPanel
        {
            get
            {
                return _data.IndicatorPanel;
            }
            set
            {
                _data.IndicatorPanel = value;
            }
        }

        public SeriesTypeEnum SeriesTypeEnum
        {
            get { return _seriesTypeEnum; }
            set { _seriesTypeEnum = value; }
        }

        public SpreadOperations SpreadOperation { get; set; }

        public double SpreadFactor1 { get; set; }

        public double SpreadFactor2
        {
            get
            {
                return _data.SpreadFactor2;
            }
            set
            {
                _data.SpreadFactor2 = value;
            }
        }

        public bool InvertSpread { get; set; }

        public LineConfig LineConfig
        {
            get { return _line; }
            set { _line = value; }
        }

        public override bool HasError
        {
            get
            {
                return _hasError;
            }
        }

        public bool IsEndOfDataBase
        {
            get
            {
                // True when there is no second symbol, or when the chart's first timestamp has
                // reached the second symbol's history start, compared by date only. For example, a
                // chart whose first bar falls on the history start day gives true, and one
                // starting a day later gives false. Back navigation stops once this is true.
                return Symbol.IsEmpty ||
                       (Symbol.HistoryStartDate != null && ChartX.FirstTimeStamp.Date <= Symbol.HistoryStartDate.Value.Date);
            }
        }

        public override string ErrorMessage
        {
            get { return _data.ErrorMessage; }
            set
            {
                // A non-empty message is stored only while _hasError is set, which is why SetError
                // raises the flag before assigning. An empty or null message is always stored, so
                // ResetError can clear it.
                if (_hasError || string.IsNullOrEmpty(value))
                    _data.ErrorMessage = value;
            }
        }
        #endregion
        #region Methods

        public static IList<string> GetExcludedSymbols(IndicatorConfig cfg, IndicatorParameter parameter)
        {
            // Returns the main symbol's code when the chart is a StockChartX, and an empty list
            // otherwise.
            var chartx = cfg.Source.ChartX;
            var symbols = new List<string>();

            if (chartx is StockChartX)
            {
                symbols.Add(chartx.MainSymbol.Code);
            }

            return symbols;
        }

        public override void OnConfigChanged()
        {
            // Returns at once when no second symbol has been chosen, leaving every setting
            // unchanged.
            base.OnConfigChanged();
            string symbolCode = GetParameterValue(ParameterType.ptSpreadSymbolEditor) as string;
            if (string.IsNullOrEmpty(symbolCode))
                return;

            // A temporary Spread built from the current parameter values; its fields are compared
            // with this instance's before being copied over.
            var definition = NewIndicatorPropertiesChanged();          
            // The four comparisons accumulate, so a change in the operation, in either factor or
            // in the inversion leaves the flag true.
            _data.NeedRecalculation = SpreadOperation != definition.SpreadOperation;
            _data.NeedRecalculation = _data.NeedRecalculation || SpreadFactor1 != definition.SpreadFactor1;
            _data.NeedRecalculation = _data.NeedRecalculation || SpreadFactor2 != definition.SpreadFactor2;
            _data.NeedRecalculation = _data.NeedRecalculation || InvertSpread != definition.InvertSpread;

            SpreadOperation = definition.SpreadOperation;
            SpreadFactor1 = definition.SpreadFactor1;
            SpreadFactor2 = definition.SpreadFactor2;
            InvertSpread = definition.InvertSpread;

            // NewConfig starts true and is cleared at the end of this method, so this branch runs
            // on the first configuration only. It also hooks main-symbol series arrivals for back
            // navigation and forces a recalculation.
            if (_data.NewConfig)
            {
                ChartX.MainSymbol.SeriesReceived += OnMainSeriesReceived;
                _mainSeries = _chartPanel.Chart.GetSeries(_chartPanel.Chart.MainSymbol, SeriesTypeOHLC.Close);
                _data.IndicatorPanel = IndicatorPanel.MainPanel;     
                _seriesTypeEnum = SeriesTypeEnum.stLineChart;
                _data.NeedRecalculation = true;
            }
            else
            {
                // On later configurations the new line settings are applied with the redraw flag
                // cleared. ChangeLineConfig below sets the flag again.
                _line = definition.LineConfig;
                _updateChart = false;
                ApplyLineConfig(definition.LineConfig);
            }

            // ChangeLineConfig unconditionally sets NeedReload and _updateChart, so every call
            // that gets this far ends with a redraw and a call to RequestData.
            ChangeSymbol(definition);
            ChangeLineConfig(definition);
            if (_data.NewConfig)
                _raiseIndicatorAddCompletedEvent = true;

            // Must follow ChangeSymbol, because the precision and the visible name depend on the
            // operation and on the newly set symbol.
            SetIndicatorProperties();

            if (_data.NeedReload || _data.NeedRecalculation)
            {
                // Values are cleared before validation so no stale spread stays on the chart. The
                // symbol is then rejected when it equals the main symbol, or when the chart does
                // not accept its code.
                ClearValues();

                if (SymbolIsMain)
                    SetError(CultureResource.SPREAD_INVALID_SYMBOL_ERROR);

                if (!Symbol.IsEmpty && !SymbolIsMain && !ChartX.IsValidSymbolCode(Symbol.Code))
                    SetError(CultureResource.SPREAD_INVALID_SYMBOL_ERROR);
            }

            if (_chartPanel != null)
            {
                // Visibility follows the error state. Percent spreads get an extra label on the
                // panel, and other operations clear it.
                ShowHide(!_hasError);
                if (SpreadOperation == SpreadOperations.Percent)
                    _chartPanel.AdditionalSymbolLabel = "[percent label]";
                else
                    _chartPanel.AdditionalSymbolLabel = string.Empty;
            }

            ChartX.InvokeChartPanelStatusChanged(new StockChartX.ChartPanelStatusChangedEventArgs(Panel, ChartStatus.Ready, ChartStatus.IndicatorConfigChanged, null));

            // Runs after the new operation, factors and inversion have been copied, so the
            // calculator matches them before any data is requested.
            SetCalculator();

            if (_updateChart)
            {
                _updateChart = false;
                ChartX.Update(true);
            }

            if (_data.NeedReload)
            {
                _data.NeedReload = false;
                // NeedReload is cleared before the request so that a nested call does not request
                // the data twice.
                RequestData();
            }

            _data.NewConfig = false;
        }

        public override void Reset()
        {
            // Clears the values and rewinds _currentIndex so the next TrueAction walks the main
            // series from its first bar. SpreadValue returns to NaN, so nothing is produced until
            // a second-symbol bar is found again.
            Clear();
            base.Reset();

            _backNavigationDate = null;
            _raiseIndicatorAddCompletedEvent = true;
            _currentIndex = 0;
            _data.SpreadValue = double.NaN;
        }

        protected override bool TrueAction()
        {
            // Returns false without work when there is no second symbol, when _params has fewer
            // entries than _parameters, or when an error is set.
            if (Symbol == null || Symbol.IsEmpty)
                return false;


            if (_params.Count < _parameters.Count)
                return false;
            if (HasError) return false;
            // While the second symbol has no dates yet, the method reports success without
            // calculating anything.
            if (Symbol.SeriesManager.SeriesDates.Count == 0)
                return !HasError;
            // After a data load, the flag is consumed first and then the indicator is fully reset.
            // The recalculation is handed to Calculate with a forced recalculation flag.
            if (_reset)
            {
                _reset = false;
                _data.NeedRecalculation = true;
                _raiseIndicatorAddCompletedEvent = true;
                Reset();
                ResetCache();
                Calculate(true);
                ChartX.ResizeTableValuesColumns();
                return true;
            }
            if (_hasError)
                return false;

            var series = GetSourceSeries(SeriesTypeOHLC.Close);
            int count = series.RecordCount;
            // When every bar has already been processed, the index steps back one so the last bar
            // is recomputed with its latest close. For example, with count 100 and _currentIndex
            // 100, only index 99 is recalculated. With count 0 nothing runs.
            bool actionRange = _currentIndex == count && count > 0;
            if (actionRange)
            {
                --_currentIndex;
            }

            while (_currentIndex < count)
            {
                var TimeStamp = series.TimeStamps[_currentIndex];
                // Bars before the second symbol's history start are skipped, and so is every bar
                // when that start date is unknown.
                if (Symbol.HistoryStartDate.HasValue && TimeStamp >= Symbol.HistoryStartDate.Value)
                {
                    ISeriesBar srcBar = null;
                    // A second-symbol bar at this timestamp replaces SpreadValue. Without one, the
                    // last close found is reused, so gaps in the second symbol carry the previous
                    // close forward until a new bar appears.
                    if (ChartX.TryGetRecordBar(Symbol, TimeStamp, out srcBar))
                        _data.SpreadValue = srcBar.Close;

                    if (!double.IsNaN(_data.SpreadValue))
                    {
                        // The main close is passed as value1 and the second symbol's close as
                        // value2. Inverted calculators swap the two internally.
                        double value = _spreadCalculator.Calculate(series[_currentIndex], _data.SpreadValue);

                        if (value.HasValue())
                        {
                            AppendValue(TimeStamp, value, false);
                        }
                    }
                }
                _currentIndex++;
            }

            // After a recalculation the caches are reset, the table columns resized and the chart
            // redrawn once before the flag is cleared.
            if (_data.NeedRecalculation)
            {                 
                _data.NeedRecalculation = false;
                ResetCache();
                ChartX.ResizeTableValuesColumns();
                ChartX.Update(true);
                _raiseIndicatorAddCompletedEvent = true;
            }

            _calculateResult = PostCalculate();
            return _calculateResult;
        }

        internal override void UnSubscribe()
        {
            base.UnSubscribe();

            // This instance's handlers are always detached. Another instance may still be using
            // the symbol through its own handlers.
            if (Symbol != null)
            {
                RemoveAllSeries();
            }

            // The main-symbol handler attached on the first configuration is detached as well.
            ChartX.MainSymbol.SeriesReceived -= OnMainSeriesReceived;
        }

        internal static void RegisterParams(Type indicatorCLRType)
        {
            // Registers six parameters in this order: second symbol, operation, factor 1, factor
            // 2, inversion and line. The defaults give a percent spread with both factors at 1.0
            // and no inversion.
            var paramType = CultureResource.MENU_STUDIES_SPREAD;
            var parameterList = new List<IndicatorParameter>();
            
            // The symbol editor excludes the codes from IndicatorUtils.GetExcludedSymbols and
            // opens automatically. Its empty default is not persisted, and a required-field rule
            // rejects an empty symbol.
            var p = new IndicatorParameter
            {
                Name = CultureResource.INDICATOR_PARAMETER_SPREAD_SYMBOL_EDIT,
                ParameterType = ParameterType.ptSpreadSymbolEditor,
                DefaultValue = string.Empty,
                CanPersistDefault = false,
                ValueType = typeof(string),
                Editor = new AppSymbolEditor(IndicatorUtils.GetExcludedSymbols),
                AutoOpenEditor = true
            };
            p.ConfigValidation = ValidationRuleFactory.RequiredFieldConstraint("[required field message]");
            parameterList.Add(p);

            parameterList.Add(new IndicatorParameter
            {
                Name = CultureResource.INDICATOR_PARAMETER_SPREAD_OPERATION,
                ParameterType = ParameterType.ptSpreadOperation,
                DefaultValue = SpreadOperations.Percent,
                ValueType = typeof(SpreadOperations)
            });

            // Both factors range from FormulaFactory.MinValue to FormulaFactory.MaxValue in steps
            // of 0.0001 and are shown with four decimals.
            parameterList.Add(new IndicatorParameter
            {
                Name = CultureResource.INDICATOR_PARAMETER_SPREAD_FACTOR1,
                ParameterType = ParameterType.ptSpreadFactor1,
                DefaultValue = 1.0,
                ValueType = typeof(double),
                Range = new NumericalRange(FormulaFactory.MinValue, FormulaFactory.MaxValue, 0.0001, "F4", 1.0),
                Editor = new NumericalRangeEditor(true),
                ConfigValidation = ValidationRuleFactory.ValidateSpreadFactor()
            });

            parameterList.Add(new IndicatorParameter
            {
                Name = CultureResource.INDICATOR_PARAMETER_SPREAD_FACTOR2,
                ParameterType = ParameterType.ptSpreadFactor2,
                DefaultValue = 1.0,
                ValueType = typeof(double),
                Range = new NumericalRange(FormulaFactory.MinValue, FormulaFactory.MaxValue, 0.0001, "F4", 1.0),
                Editor = new NumericalRangeEditor(true),
                ConfigValidation = ValidationRuleFactory.ValidateSpreadFactor()
            });

            parameterList.Add(new IndicatorParameter
            {
                Name = CultureResource.INDICATOR_PARAMETER_SPREAD_INVERT,
                ParameterType = ParameterType.ptSpreadInvert,
                DefaultValue = YesNoOption.No,
                ValueType = typeof(YesNoOption)
            });

            // The line can be drawn only as a line chart, a histogram or an up/down histogram.
            parameterList.Add(new IndicatorParameter
            {
                Name = CultureResource.DESCRIPTION_INDICATOR_LINE,
                ParameterType = ParameterType.ptIndicatorLine,
                DefaultValue = new LineConfig
                {
                    LineColor = IndicatorParameterFactory.GetDefaultColor(ParameterType.ptIndicatorLine, IndicatorType.Spread),
                },
                ValueType = typeof(LineConfig),
                LineConfigDrawingValidator =
                    ValidationRuleFactory.EnumList(SeriesTypeEnum.stLineChart,
                        SeriesTypeEnum.stHistogram,
                        SeriesTypeEnum.stHistogramUpDown)
            });

            StockChartX_IndicatorsParameters.RegisterIndicatorParameters(indicatorCLRType, paramType, parameterList);


        }

        #region Proccess methods

        private void SetCalculator()
        {
       
            // Inverted calculators keep each value paired with its own factor and only swap their
            // order in the formula. An operation outside these three cases leaves the previous
            // calculator in place.
            if (InvertSpread)
            {
                switch (SpreadOperation)
                {
                    case SpreadOperations.Percent:
                        _spreadCalculator = new PercentSpreadInvertCalculator(SpreadFactor1, SpreadFactor2);
                        break;
                    case SpreadOperations.Proportion:
                        _spreadCalculator = new ProportionSpreadInvertCalculator(SpreadFactor1, SpreadFactor2);
                        break;
                    case SpreadOperations.Difference:
                        _spreadCalculator = new DifferenceSpreadInvertCalculator(SpreadFactor1, SpreadFactor2);
                        break;
                }
            }
            else
            {
                switch (SpreadOperation)
                {
                    case SpreadOperations.Percent:
                        _spreadCalculator = new PercentSpreadCalculator(SpreadFactor1, SpreadFactor2);
                        break;
                    case SpreadOperations.Proportion:
                        _spreadCalculator = new ProportionSpreadCalculator(SpreadFactor1, SpreadFactor2);
                        break;
                    case SpreadOperations.Difference:
                        _spreadCalculator = new DifferenceSpreadCalculator(SpreadFactor1, SpreadFactor2);
                        break;
                }
            }
        }

        private RequestContext CreateRequestContext()
        {
            // The request is made for the second symbol, with the main symbol as its reference and
            // the chart's nominal-values setting. Intraday charts add the timezone flag, and the
            // main symbol's trade-periods table is passed only when it differs from the second
            // symbol's.
            RequestContext context = new RequestContext(Symbol)
            {
                ReferenceSymbol = ChartX.MainSymbol.Code,
                NominalValues = ChartX.ShowNominalValues
            };
            if (ChartX.IsIntraday)
                context.SymbolFlags = RefSymbolFlags.Timezone;
            if (ChartX.MainSymbol.TradePeriodsTableId != Symbol.TradePeriodsTableId)
                context.TradePeriodTableId = ChartX.MainSymbol.TradePeriodsTableId;

            return context;
        }
        private void OnMainSeriesReceived(object sender, SeriesArgs e)
        {
            // Reacts only to back-navigation responses for the main symbol, and only in the first
            // instance. Contexts queued before the second symbol's history has loaded wait in the
            // queue until a later drain finds it loaded.
            if (e == null || _hasError) return;

            var context = ChartX.GetRequestContext(e.ContextID);
            if (context.RequestReason != SeriesRequestReason.BackNavigation)
                return;
            if (!context.Symbol.IsMain || !FirstInstance)
                return;

            _data.BackNavigationQueue.Enqueue(context.Clone() as RequestContext);
            RequestBackNavigation();
        }
        private void RequestData()
        {
            // A second symbol equal to the main symbol sets the error, and no request is made.
            if (!_hasError && SymbolIsMain)
            {
                SetError(CultureResource.SPREAD_INVALID_SYMBOL_ERROR);
                return;
            }

            RequestAdditionalSeries();
        }

        /// <summary>
        /// Drains the queue into one date range. The begin date is the earliest begin queued, and
        /// the end date is the latest end queued. Nothing is done until the second instrument's
        /// initial history has loaded.
        /// </summary>
        private void RequestBackNavigation()
        {
            if (_hasError || !FirstInstance)
                return;

            if (_data.BackNavigationQueue.Count == 0 || !Symbol.SeriesManager.HistoryLoaded)
                return;

            DateTime? beginDate = null;
            DateTime? endDate = null;

            while (_data.BackNavigationQueue.Count > 0)
            {
                RequestContext context;
                // A failed dequeue goes straight back to the Count check.
                if (!_data.BackNavigationQueue.TryDequeue(out context))
                    continue;

                // The merged range is the union of all queued ranges. For example, queued ranges
                // covering days 5 to 10 and days 1 to 7 merge into days 1 to 10.
                if (!beginDate.HasValue || context.BeginDate < beginDate)
                    beginDate = context.BeginDate;

                if (!endDate.HasValue || context.EndDate > endDate)
                    endDate = context.EndDate;
            }

            if (!beginDate.HasValue || !endDate.HasValue)
                return;

            // If the chart already reaches further back than the merged begin, the request starts
            // at the chart's first timestamp so the second symbol covers every displayed bar.
            if (ChartX.TimeStamps.Count > 0 && ChartX.TimeStamps[0] < beginDate)
                beginDate = ChartX.TimeStamps[0];

            if (IsEndOfDataBase)
                return;

            // A range whose begin date matches the last request sent is dropped.
            if (_backNavigationDate.HasValue && _backNavigationDate.Value == beginDate.Value)
                return;

            // The work starts from a background task, but the context is built and sent on the
            // chart's dispatcher. The disposal checks are made both before and after that hop
            // because the chart may close in between.
            Task.Factory.StartNew(() =>
                {
                    if (ChartX == null)
                        return;
                    if (ChartX.Status == ChartStatus.Disposing || ChartX.Disposed)
                        return;

                    ChartX.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        if (ChartX == null)
                            return;
                        if (ChartX.Status == ChartStatus.Disposing || ChartX.Disposed)
                            return;

                        // The begin date is recorded only when the request is actually sent, so a
                        // request skipped because of disposal does not block a later one.
                        _backNavigationDate = beginDate.Value;
                        var context = CreateRequestContext();

                        context.BeginDate = beginDate;
                        context.EndDate = endDate;
                        context.RequestReason = SeriesRequestReason.BackNavigation;
                        // Registering the context ID lets OnAdditionalSeriesReceived recognise and
                        // accept the response.
                        _data.TasksQueueData.TryAdd(context.ID, context);

                        ChartX.RequestSeries(context);
                    }
                        ));
                });

        }


        #endregion #Proccess methods

        #region Business logic
       
        private void OnAdditionalSeriesRequestError(object sender, RequestErrorArgs e)
        {
            // Only contexts tagged with this indicator's Name are handled, and
            // RequestAdditionalSeries sets that tag. The indicator is then hidden, put into the
            // error state and recalculated, and the loading image is turned off.
            var context = ChartX.GetRequestContext(e.ContextID);

            if (context.Tag == null || context.Tag.ToString() != Name)
                return;

            ShowHide(false);

            SetError(CultureResource.SPREAD_NOSERIES_ERROR);
    
            Calculate(true);
            ChartX.SetVisibilityLoadingImage(false);
        }
        private void OnAdditionalSeriesReceived(object sender, SeriesArgs e)
        {
            try
            {     
                // A response is handled only if its context ID can be removed from TasksQueueData,
                // so each registered request is processed once. The finally block runs on every
                // exit from the try block, including this early return and the empty-series case.
                var context = ChartX.GetRequestContext(e.ContextID);
                RequestContext request;
                if (!_data.TasksQueueData.TryRemove(context.ID, out request))
                    return;

                ChartX.SetVisibilityLoadingImage(true);

                if (e.Series.Count <= 0)
                {
                    SetError(CultureResource.SPREAD_NOSERIES_ERROR);
                    return;
                }

                // Only the first instance filters the shared symbol's bars; the others go straight
                // to the finally block.
                if (!FirstInstance)
                    return;

                // The chart and the indicator stay frozen while bars are removed, and the finally
                // block unfreezes them.
                ChartX.Freeze();
                Freeze();

                foreach (ISeriesBar tmpBar in e.Series)
                {
                    // On intraday or daily charts, bars on holidays are dropped. Any bar the chart
                    // does not accept as history is dropped as well.
                    if (ChartX.IsIntraday || ChartX.PeriodType == PeriodType.Daily)
                    {
                        if (ChartX.IsHoliday(tmpBar.Date))
                        {
                            Symbol.SeriesManager.RemoveSeries(tmpBar);
                            continue;
                        }
                    }
                    ISeriesBar srcBar;

                    if (!ChartX.IsValidSeriesHistoryItem(Symbol, tmpBar, out srcBar))
                        Symbol.SeriesManager.RemoveSeries(tmpBar);
                }
            }
            catch (Exception exception)
            {
                // Any exception sets the no-series error and is logged. Cleanup and
                // FinishReceiveSourceSeries still run.
                SetError(CultureResource.SPREAD_NOSERIES_ERROR);
                Logger.WriteEntry(exception);
            }
            finally
            {
                Unfreeze();
                ChartX.Unfreeze();
                ChartX.SetVisibilityLoadingImage(false);
                FinishReceiveSourceSeries();
            }
        }
        private void SetError(string error)
        {
            // The flag is set first because the ErrorMessage setter keeps a non-empty message only
            // while the flag is on. The table column is removed and the panel labels are refreshed
            // only when a panel exists.
            _hasError = true;
            ErrorMessage = error;
            ShowHide(false);
            if ((_chartPanel != null))
            {
                ChartX.RemoveTableValuesColumn(FullName);
                ChartX.UpdatePanelLabels(_chartPanel);    
            }
          
            ChartX.Update(true);
        }
        private void ResetError()
        {
            // Leaving an error state forces a recalculation. The indicator is hidden here, and
            // OnConfigChanged shows it again through ShowHide.
            if (_hasError)
            _data.NeedRecalculation = true;
           
            _hasError = false;
            ErrorMessage = string.Empty;
            ShowHide(false);
        }

        private void RequestAdditionalSeries()
        {
            // Later instances of the same symbol request nothing. They go straight to
            // FinishReceiveSourceSeries, which calculates from whatever data the symbol already
            // has.
            if (!FirstInstance)
            {
                FinishReceiveSourceSeries();
                return;
            }

            if (Symbol.Subscribed)
                return;

            // No request is made while the main series is missing or empty, or while an error is
            // set.
            if (_mainSeries == null || _mainSeries.RecordCount <= 0 || _hasError)
                return;
        
            var context = CreateRequestContext();
            // The range runs from the main series' first timestamp, or the chart's start request
            // date when there are no timestamps, up to the chart's current date time.
            context.BeginDate = _mainSeries.TimeStamps.Count > 0 ? _mainSeries.TimeStamps[0] : ChartX.StartDateRequest;
            context.EndDate = ChartX.AECurrentDateTime;

            context.RequestReason = SeriesRequestReason.AdditionalSymbolRequest;
            // The tag lets OnAdditionalSeriesRequestError pick out this request's failures. The
            // context is registered before subscribing so the response can be matched.
            context.Tag = Name;
            _data.TasksQueueData.TryAdd(context.ID, context);
            Symbol.SetInitialContext(context);

            Symbol.Subscribe();
        }

        private void Spread_TickUpdate(object sender, SeriesBarEventArgs e)
        {
            // Copies the latest tick's close into the second symbol's newest bar, when that bar
            // exists. The following TrueAction then recomputes the last main bar, because
            // _currentIndex is already at the end.
            if (Symbol.SeriesManager.SeriesDates.Count > 0)
            {
                var lastDate = Symbol.SeriesManager.SeriesDates.Last();
                if (Symbol.SeriesManager.Bars.ContainsKey(lastDate))
                    Symbol.SeriesManager.Bars[lastDate].Close = Symbol.LastTick.Close;
            }
            TrueAction();
        }

        private void FinishReceiveSourceSeries()
        {
            ClearError();
            // Rewinds the index and, when the second symbol has any history or dates, rebuilds the
            // values. The first instance calls ProcessTicks first, and _reset is armed only when
            // no error is set.
            _currentIndex = 0;
            if (Symbol.SeriesManager.HistoryLoaded || Symbol.SeriesManager.SeriesDates.Count > 0)
            {
                if (FirstInstance)
                    Symbol.SeriesManager.ProcessTicks();

                _reset = !_hasError;
                Reset();
                Calculate(true);
            }
        }

        private Spread NewIndicatorPropertiesChanged()
        {
            // Builds a separate Spread from the current parameter values, used only for comparison
            // and copying. Its name is the full name, a space and the symbol code; for example,
            // full name "Spread" and symbol "XYZ" give "Spread XYZ".
            var symbol = GetParameterValue(ParameterType.ptSpreadSymbolEditor);
            Indicator newDef = new Spread(GetIndicatorName(FullName, symbol as string), Panel);
            (newDef as Spread).Symbol = new AdditionalSymbolInfo(symbol as string, ChartX);
            (newDef as Spread).IndicatorPanel = IndicatorPanel.MainPanel;
            (newDef as Spread).SeriesTypeEnum = SeriesTypeEnum.stLineChart;
            (newDef as Spread).SpreadOperation = (SpreadOperations)GetParameterValue(ParameterType.ptSpreadOperation);
            (newDef as Spread).InvertSpread = ((YesNoOption)GetParameterValue(ParameterType.ptSpreadInvert) ==
                                               YesNoOption.Yes);
            (newDef as Spread).SpreadFactor1 = (double)GetParameterValue(ParameterType.ptSpreadFactor1);
            (newDef as Spread).SpreadFactor2 = (double)GetParameterValue(ParameterType.ptSpreadFactor2);
            (newDef as Spread).LineConfig = (LineConfig)GetParameterValue(ParameterType.ptIndicatorLine);
            return newDef as Spread;
        }

        private void ChangeLineConfig(Spread newIndicator)
        {
            // _line takes the new settings when their string forms differ or on the first
            // configuration, while LineParams is updated in every case. The method then requests
            // both a redraw and a reload.
            LineConfig lineCfg = (LineConfig)LineParams.Clone();
            var newLineCfg = newIndicator.LineConfig;

            if (lineCfg.ToString() != newLineCfg.ToString() || _data.NewConfig)
            {
                _line= newLineCfg;
            }               

            ApplyLineConfig(newLineCfg);
            ChartX.InvokeChartPanelStatusChanged(new StockChartX.ChartPanelStatusChangedEventArgs(Panel, ChartStatus.Ready, ChartStatus.IndicatorConfigChanged, null));
            _updateChart = true;
            _data.NeedReload = true;
        }

        private void ChangeSymbol(Spread newIndicator)
        {
            // A new symbol is set, and a reload requested, on the first configuration, when no
            // usable symbol is held, or when the code differs ignoring case. An unchanged symbol
            // only clears the error and asks for a recalculation.
            var symbolChanged = _data.NewConfig || Symbol == null || Symbol.IsEmpty ||
                                !String.Equals(Symbol.Code, newIndicator.Symbol.Code, StringComparison.CurrentCultureIgnoreCase);
            if (symbolChanged)
            {
                SetSymbolInfo(newIndicator);
                _data.NeedReload = true;
            }
            else
            {
                _updateChart = true;
                ResetError();
                _updateChart = false;
                _data.NeedRecalculation = true;
            }
        }

        private void SetSymbolInfo(Spread newIndicator)
        {
            // An AdditionalSymbolInfo the chart already holds for this code is reused; otherwise
            // the temporary instance's symbol is added. The precision set here is overridden later
            // by SetIndicatorProperties.
            var symbolInfo = ChartX.GetSymbolByType(newIndicator.Symbol.Code, typeof(AdditionalSymbolInfo));
            if (symbolInfo.IsEmpty)
                symbolInfo = newIndicator.Symbol;
            SetNewSymbol(symbolInfo);
            DecimalPrecision = Symbol.DecimalPlaces;           
        }

        private void ApplyLineConfig(LineConfig lineConfig)
        {
            LineParams = lineConfig;
        }


        private string GetIndicatorName(string indicatorFullName, string symbol)
        {
            return string.Format("{0} {1}", indicatorFullName, symbol);
        }

        private void SetNewSymbol(ISymbolInfo symbol)
        {
    
            // The previous non-empty symbol is unsubscribed and its handlers detached before the
            // new symbol is added to the chart and the three handlers are attached.
            if (Symbol != null)
            {
                if (!Symbol.IsEmpty)
                {
                    Symbol.Unsubscribe(false);
                }
            }

            RemoveAllSeries();
            Symbol = ChartX.AddSymbol(symbol);

            Symbol.SeriesReceived += OnAdditionalSeriesReceived;
            Symbol.SeriesRequestError += OnAdditionalSeriesRequestError;
            Symbol.SeriesManager.SeriesBarUpdate += Spread_TickUpdate;
            // Sampled after AddSymbol and the handler wiring, so FirstInstance reflects the count
            // at that moment.
            _referenceCount = Symbol.ReferenceCount;
        }

        private void RemoveAllSeries()
        {
            // Detaches the three handlers attached in SetNewSymbol.
            if (Symbol != null)
            {
                Symbol.SeriesReceived -= OnAdditionalSeriesReceived;
                Symbol.SeriesRequestError -= OnAdditionalSeriesRequestError;
                Symbol.SeriesManager.SeriesBarUpdate -= Spread_TickUpdate;
            }
        }


        #endregion

        #region DateTime methods

        private DateTime? GetDateTimeNormalization(Normalization normalization, DateTime? fixedDate)
        {
            // Maps a normalization choice to a date derived from the chart's current date.
            // LastPeriod and EndLastDay both give the previous day, EndLastYear applies LastDay to
            // December 1 of the previous year, FixedDate passes the given date through, and
            // anything else gives null.
            DateTime? _dateTimeNormalization = null;

            var aecurrentdate = ChartX.AECurrentDateTime.Date;

            switch (normalization)
            {
                case Normalization.NoNormalization:
                    _dateTimeNormalization = null;
                    break;
                case Normalization.LastPeriod:
                    _dateTimeNormalization = aecurrentdate.SubtractDays(1);
                    break;
                case Normalization.EndLastDay:
                    _dateTimeNormalization = aecurrentdate.SubtractDays(1);
                    break;
                case Normalization.EndLastWeek:
                    _dateTimeNormalization = aecurrentdate.NextEndOfWeek().SubtractDays(7);
                    break;
                case Normalization.EndLastMonth:
                    _dateTimeNormalization = aecurrentdate.SubtractMonths(1).LastDay();
                    break;
                case Normalization.EndLastYear:
                    _dateTimeNormalization = new DateTime(aecurrentdate.Year - 1, 12, 1).LastDay();
                    break;
                case Normalization.FixedDate:
                    _dateTimeNormalization = fixedDate == null ? null : fixedDate;
                    break;
                default:
                    _dateTimeNormalization = null;
                    break;
            }

            return _dateTimeNormalization;
        }

        #endregion

        private void SetIndicatorProperties()
        {
            // Precision is 2 for percent, 4 for proportion and the main symbol's decimal places
            // for difference. Any other operation keeps DecimalPrecision, or 0 when it is unset.
            int decimalPrecision = DecimalPrecision ?? 0;
            switch (SpreadOperation)
            {
                case SpreadOperations.Percent:
                    decimalPrecision = 2;
                    break;
                case SpreadOperations.Proportion:
                    decimalPrecision = 4;
                    break;
                case SpreadOperations.Difference:
                    decimalPrecision = ChartX.MainSymbol.DecimalPlaces;
                    break;
            }

            ResetDecimalPrecision(decimalPrecision);
      
            var symbolCode = (Symbol != null && !Symbol.IsEmpty) ? Symbol.Code : string.Empty;
            // The visible and table names are the operation's description followed by the second
            // symbol's code, which is empty when there is no symbol.
            VisibleName = $"{SpreadOperation.ToStringDescription()} {symbolCode}";
            VisibleTableName = VisibleName;
        }

      
        #endregion

        #region Nested types

        /// <summary>
        /// The spread's state: its second symbol, what the next configuration or calculation must
        /// do, the second symbol's last close, and its requests (sent and waiting to be merged).
        /// </summary>
        private class SpreadIndicatorData
        {
            public ISymbolInfo Symbol;
            public IndicatorPanel IndicatorPanel;
            public double SpreadFactor2;
            public string ErrorMessage = string.Empty;
            /// <summary>
            /// True until the first OnConfigChanged that gets past the empty-symbol check finishes.
            /// </summary>
            public bool NewConfig = true;
            public bool NeedReload;
            public bool NeedRecalculation;
            /// <summary>
            /// Last second-symbol close found by TrueAction; NaN means none has been found since
            /// the last Reset.
            /// </summary>
            public double SpreadValue = double.NaN;
            /// <summary>
            /// Filled by OnMainSeriesReceived and drained by RequestBackNavigation.
            /// </summary>
            public readonly ConcurrentQueue<RequestContext> BackNavigationQueue = new ConcurrentQueue<RequestContext>();
            /// <summary>
            /// Requests sent for the second symbol, keyed by context ID. A response is processed
            /// only if its ID can be removed from here.
            /// </summary>
            public readonly ConcurrentDictionary<string, RequestContext> TasksQueueData = new ConcurrentDictionary<string, RequestContext>();
        }

        /// <summary>
        /// Combines the main value (value1) with the second symbol's value (value2) using the two
        /// factors.
        /// </summary>
        private interface ISpreadCalculator
        {
            double Factor1 { get; }
            double Factor2 { get; }

            double Calculate(double value1, double value2);
        }

        private class PercentSpreadCalculator : ISpreadCalculator
        {
            #region Fields

            private double _factor1;
            private double _factor2;

            #endregion

            #region Properties

            public double Factor1
            {
                get { return _factor1; }
                internal set { _factor1 = value; }
            }
            public double Factor2
            {
                get
                {
                    return _factor2;
                }
                internal set
                {
                    _factor2 = value;
                }
            }

            #endregion

            #region Constructors

            public PercentSpreadCalculator(double factor1, double factor2)
            {
                Factor1 = factor1;
                Factor2 = factor2;
            }

            #endregion

            #region Methods

            /// <summary>
            /// Pairs value1 with Factor1 and value2 with Factor2 in FormulaFactory.Percent.
            /// </summary>
            public virtual double Calculate(double value1, double value2)
            {
                return FormulaFactory.Percent(value1, Factor1, value2, Factor2);

            }

            #endregion
        }

        /// <summary>
        /// The factors are swapped in the constructor and the values swapped in Calculate, so each
        /// value keeps its own factor and only their order changes. Calculate(main, second) becomes
        /// Percent(second, factor2, main, factor1).
        /// </summary>
        private sealed class PercentSpreadInvertCalculator : PercentSpreadCalculator
        {
            #region Constructors

            public PercentSpreadInvertCalculator(double factor1, double factor2)
                : base(factor2, factor1)
            {
            }

            #endregion

            #region Methods

            public override double Calculate(double value1, double value2)
            {
                return base.Calculate(value2, value1);
            }

            #endregion
        }

        private class ProportionSpreadCalculator : ISpreadCalculator
        {
            #region Fields

            private double _factor1;
            private double _factor2;

            #endregion

            #region Properties

            public double Factor1
            {
                get { return _factor1; }
                internal set { _factor1 = value; }
            }
            public double Factor2
            {
                get
                {
                    return _factor2;
                }
                internal set
                {
                    _factor2 = value;
                }
            }

            #endregion

            #region Constructors

            public ProportionSpreadCalculator(double factor1, double factor2)
            {
                Factor1 = factor1;
                Factor2 = factor2;
            }

            #endregion

            #region Methods

            public virtual double Calculate(double value1, double value2)
            {
                // Pairs value1 with Factor1 and value2 with Factor2 in FormulaFactory.Divide.
                return FormulaFactory.Divide(value1, Factor1, value2, Factor2);
            }

            #endregion
        }

        /// <summary>
        /// The factors are swapped in the constructor and the values swapped in Calculate, so
        /// Calculate(main, second) becomes Divide(second, factor2, main, factor1).
        /// </summary>
        private sealed class ProportionSpreadInvertCalculator : ProportionSpreadCalculator
        {
            #region Constructors

            public ProportionSpreadInvertCalculator(double factor1, double factor2)
                : base(factor2, factor1)
            {
            }

            #endregion

            #region Methods

            public override double Calculate(double value1, double value2)
            {
                return base.Calculate(value2, value1);
            }

            #endregion
        }

        private class DifferenceSpreadCalculator : ISpreadCalculator
        {
            #region Fields

            private double _factor1;
            private double _factor2;

            #endregion

            #region Properties

            public double Factor1
            {
                get { return _factor1; }
                internal set { _factor1 = value; }
            }
            public double Factor2
            {
                get
                {
                    return _factor2;
                }
                internal set
                {
                    _factor2 = value;
                }
            }

            #endregion

            #region Constructors

            public DifferenceSpreadCalculator(double factor1, double factor2)
            {
                Factor1 = factor1;
                Factor2 = factor2;
            }

            #endregion

            #region Methods

            public virtual double Calculate(double value1, double value2)
            {
                // Pairs value1 with Factor1 and value2 with Factor2 in FormulaFactory.Subtract.
                return FormulaFactory.Subtract(value1, Factor1, value2, Factor2);
            }

            #endregion
        }

        /// <summary>
        /// The factors are swapped in the constructor and the values swapped in Calculate, so
        /// Calculate(main, second) becomes Subtract(second, factor2, main, factor1).
        /// </summary>
        private sealed class DifferenceSpreadInvertCalculator : DifferenceSpreadCalculator
        {
            #region Constructors

            public DifferenceSpreadInvertCalculator(double factor1, double factor2)
                : base(factor2, factor1)
            {
            }

            #endregion

            #region Methods

            public override double Calculate(double value1, double value2)
            {
                return base.Calculate(value2, value1);
            }

            #endregion

        }


        #endregion
    }
}
