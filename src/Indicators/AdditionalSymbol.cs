/*
 * Draws a second security's closing prices as a line in the chart's main panel, optionally
 * rescaled by the ratio of the two symbols' closes at a reference date. OnConfigChanged builds a
 * throwaway AdditionalSymbol from the parameter values and compares it with the current state
 * through ChangeSymbol, ChangeNormalizationType and ChangeLineConfig. RequestData then subscribes
 * to the symbol and asks for the two reference bars. Replies come back through
 * OnAdditionalSeriesReceived, OnHistoricalDataReceived and OnAdditionalSeriesRequestError, each of
 * which ends in FinishReceiveSourceSeries to reset and recalculate. TrueAction walks the driving
 * series' time stamps and appends a value wherever both symbols have a bar, while a twin indicator
 * receives the raw closes for the table and inspector. Requests are tracked by context ID, so only
 * replies to this instance's own requests are processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaDor;
using JalvaDor.Extensions;
using JalvaDor.Interfaces;
using JalvaDor.Indicators;
using System.Windows.Media;
using MColor = System.Windows.Media.Color;
using MBrush = System.Windows.Media.Brush;

namespace JalvaDor.Indicators
{
    /// <summary>
    /// Inserts an other security into main indicator window.
    /// </summary>
    [ShortCut(System.Windows.Input.Key.A, System.Windows.Input.ModifierKeys.Control, "Ctrl+A")]
    public partial class AdditionalSymbol : Indicator
    {
        #region Private fields
        IndicatorPanel _indicatorPanel;
        /// <summary>
        /// Position in the driving series where TrueAction resumes its walk. Reset and
        /// FinishReceiveSourceSeries set it back to zero, so the whole series is walked again.
        /// </summary>
        int _currentIndex;
        DateTime? _dateNormalizationEOD;

        /// <summary>
        /// The symbol's reference count, read in SetNewSymbol right after the symbol is added to
        /// the chart. A value of 1 makes this the first instance: the one that subscribes, appends
        /// received bars, processes ticks and asks for older data. Instances that share an already
        /// loaded symbol only reuse its series.
        /// </summary>
        int _referenceCount;       
        /// <summary>
        /// Raised by ChangeLineConfig when the chart needs a redraw. OnConfigChanged clears it and
        /// calls ChartX.Update(true).
        /// </summary>
        bool _updateChart;

        /// <summary>
        /// Requests sent by this instance, keyed by context ID. A reply is handled only if its ID
        /// can still be removed from here, so each reply is processed at most once and replies to
        /// other requests are ignored.
        /// </summary>
        System.Collections.Concurrent.ConcurrentDictionary<string, RequestContext> _pendingContext;
        /// <summary>
        /// Copies of the main symbol's back-navigation contexts, waiting to be merged into a single
        /// older-data request for this symbol.
        /// </summary>
        System.Collections.Concurrent.ConcurrentQueue<RequestContext> _backNavigationQueue;
        /// <summary>
        /// Set by the Change methods when the symbol, normalization or line settings differ. It
        /// triggers validation, show/hide and the panel status event in OnConfigChanged, and it
        /// feeds _recalculate.
        /// </summary>
        bool _changed = false;

        bool _hasError;
        string _errorMessage;
        /// <summary>
        /// True until the end of the first OnConfigChanged call that has a symbol code. While it is
        /// true, that call hooks the main symbol's events, and every Change method treats its
        /// setting as changed.
        /// </summary>
        bool _firstConfiguration;
        /// <summary>
        /// Asks TrueAction for a full pass: clear, recalculate and resize the table. It is set by
        /// ChangeNormalizationType, and by FinishReceiveSourceSeries once both reference values
        /// have arrived without error.
        /// </summary>
        bool _recalculate;
        /// <summary>
        /// The normalization in effect for the current chart kind: intraday or end-of-day. It
        /// becomes NoNormalization when Normalize is No. It is also the key into both
        /// reference-value dictionaries.
        /// </summary>
        Normalization _activeNormalization;
        /// <summary>
        /// The main symbol's Close series. Its time stamps drive TrueAction outside delay mode and
        /// supply the begin date of the symbol request.
        /// </summary>
        Series _mainSeries;
        /// <summary>
        /// This symbol's Close series, looked up lazily by SetSourceSeries. It is set to null
        /// whenever the symbol changes so that it is looked up again.
        /// </summary>
        Series _sourceSeries;
        /// <summary>
        /// Companion indicator holding the raw, unnormalized closes. It is shown only in the table
        /// values and the inspector.
        /// </summary>
        TwinIndicator _twinIndicator;
        /// <summary>
        /// Begin date of the last back-navigation request, kept so the same begin date is not
        /// requested twice in a row.
        /// </summary>
        DateTime? _backNavigationDate;
        /// <summary>
        /// Reference values for this symbol, one entry per normalization kind. ChangeSymbol clears
        /// them, and ChangeNormalizationType recreates the active entry.
        /// </summary>
        Dictionary<Normalization, HistoricalData> _sourceHistoricalData;
        /// <summary>
        /// Reference values for the main symbol, one entry per normalization kind. They survive a
        /// symbol change and are replaced only when the reference date moves.
        /// </summary>
        Dictionary<Normalization, HistoricalData> _mainHistoricalData;
        /// <summary>
        /// The five hidden series added for this symbol, one per type in _seriesTypes. The map is
        /// filled once per symbol and cleared whenever the symbol changes.
        /// </summary>
        System.Collections.Concurrent.ConcurrentDictionary<SeriesTypeOHLC, Series> _sourceSeriesByType;
        SeriesTypeEnum _seriesTypeEnum;
        Normalization _normalizationEOD;
        YesNoOption _normalize;
        /// <summary>
        /// Set once the symbol request has replied or failed, and cleared just before a new request
        /// is sent. The HistoryLoaded property also accepts the symbol's own series-manager flag.
        /// </summary>
        bool _historyLoaded;
        /// <summary>
        /// Asks RequestData to fetch both reference values again. RequestData clears it before
        /// sending the requests.
        /// </summary>
        bool _requestHistoricalData;
        /// <summary>
        /// Makes the next TrueAction pass that reaches the end of the walk refresh the panel, reset
        /// its max/min and resize the table once.
        /// </summary>
        bool _firstCalculation;
        bool _raiseIndicatorAddCompletedEvent;

        /// <summary>
        /// The symbol's series the chart keeps, hidden, for the study.
        /// </summary>
        static readonly SeriesTypeOHLC[] _seriesTypes =
            { SeriesTypeOHLC.Open, SeriesTypeOHLC.High, SeriesTypeOHLC.Low, SeriesTypeOHLC.Close, SeriesTypeOHLC.Volume };
        #endregion

        #region Constructors

        /// <summary>
        /// Creates the request-tracking and cache collections. _firstConfiguration starts true, so
        /// the first OnConfigChanged hooks the main symbol's events. NewIndicatorPropertiesChanged
        /// also builds instances through this constructor, as carriers of the new parameter values.
        /// </summary>
        public AdditionalSymbol(string name, ChartPanel chartPanel)
            : base(name, chartPanel, CultureResource.MENU_STUDIES_ADDITIONAL_SYMBOL)
        {
            _pendingContext = new System.Collections.Concurrent.ConcurrentDictionary<string, RequestContext>();
            _backNavigationQueue = new System.Collections.Concurrent.ConcurrentQueue<RequestContext>();
            _sourceHistoricalData = new Dictionary<Normalization, HistoricalData>();
            _mainHistoricalData = new Dictionary<Normalization, HistoricalData>();
            _sourceSeriesByType = new System.Collections.Concurrent.ConcurrentDictionary<SeriesTypeOHLC, Series>();
            _firstConfiguration = true;
            Init();
        }
        #endregion

        #region Private Properties

        /// <summary>
        /// True only while this indicator holds the symbol's sole reference. With a count of 2, for
        /// example, the instance skips subscribing, appending bars and back navigation, and just
        /// reads the series already on the chart.
        /// </summary>
        bool FirstInstance
        { 
            get { 
                return _referenceCount == 1; 
            }
        }

        /// <summary>
        /// Compares codes only. The main symbol itself can't be added this way; OnConfigChanged and
        /// RequestData turn that case into the invalid-symbol error.
        /// </summary>
        bool SymbolIsMain
        {
            get { return Symbol.Code == ChartX.MainSymbol.Code; }
        }

        bool HistoryLoaded
        {
            get
            {
                return _historyLoaded || Symbol.SeriesManager.HistoryLoaded;                
            }
        }

        /// <summary>
        /// Recognizes one particular error by comparing the stored message with the
        /// insufficient-data resource string. Unlike other errors, this one is cleared when bars
        /// arrive and does not block back navigation.
        /// </summary>
        bool HasInsuficientData
        {
            get
            {
                if (HasError)
                {
                    return (ErrorMessage == CultureResource.INDICATOR_ERROR_INSUFICCIENT_DATA);
                }

                return false;
            }
        }
        #endregion

        #region Public Properties
        public override ISymbolInfo Symbol { get; set; }
       
        public IndicatorPanel IndicatorPanel
        {
            get { return _indicatorPanel; }
            set { _indicatorPanel = value; }
        }

        public SeriesTypeEnum SeriesTypeEnum
        {
            get { return _seriesTypeEnum; }
            set { _seriesTypeEnum = value; }
        }

        public Normalization NormalizationEOD
        {
            get { return _normalizationEOD; }
            set { _normalizationEOD = value; }
        }

        public DateTime? DateNormalizationEOD
        {
            get { return _dateNormalizationEOD; }
            set { _dateNormalizationEOD = value; }
        }

        /*for streaming purposes*/
        public Normalization NormalizationIntraday { get; set; }

        public DateTime? DateNormalizationIntraday { get; set; }

        public YesNoOption Normalize
        {
            get { return _normalize; }
            set { _normalize = value; }
        }

        /// <summary>
        /// The line settings most recently chosen. On the carrier instance it holds the value read
        /// from the parameters.
        /// </summary>
        public LineConfig LineConfig { get; set; }

        /// <summary>
        /// Reflects _hasError only. SetError and the catch in OnHistoricalDataReceived set it, and
        /// ResetError clears it.
        /// </summary>
        public override bool HasError
        {
            get { return _hasError; }
        }

        /// <summary>
        /// Because the setter checks HasError, callers must set _hasError before the message. In
        /// SetError, HasError is true and the message non-empty, so true != false stores it. In the
        /// reverse order, false != false would drop the message.
        /// </summary>
        public override string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                // An error message is only stored while in error, an empty one only while not.
                if (HasError != string.IsNullOrEmpty(value))
                {
                    _errorMessage = value;
                }
            }
        }

        /// <summary>
        /// Compares dates only. A first chart time stamp at 10:00 on the same day as the symbol's
        /// history start therefore counts as the end of the data. An empty symbol, or one with no
        /// known start date, never reaches it.
        /// </summary>
        public bool IsEndOfDataBase
        {
            get
            {
                if (Symbol.IsEmpty) return false;

                if (Symbol.HistoryStartDate.HasValue)
                {
                    return ChartX.FirstTimeStamp.Date <= Symbol.HistoryStartDate.Value.Date;
                }

                return false;
            }
        }
        #endregion 

        #region Protected

        /// <summary>
        /// Appends the values for time stamps not yet walked. The walk pauses, returning true
        /// unless an error is set, while the history or the reference bars are still outstanding.
        /// It returns false when there is no source series or symbol, or when an error stops the
        /// calculation.
        /// </summary>
        protected override bool TrueAction()
        {
            Series series;
            int count;

            if (_sourceSeries == null)
            {
                return false;
            }

            if (Symbol == null || Symbol.IsEmpty) return false;

            // If normalization is active but a reference entry is missing, the pass stops when the
            // parameter list is incomplete or an error is set.
            if (_activeNormalization != Normalization.NoNormalization &&
                (!_sourceHistoricalData.ContainsKey(_activeNormalization) || !_mainHistoricalData.ContainsKey(_activeNormalization)))
            {
                if (_params.Count < _parameters.Count)
                {
                    return false;
                }

                if (HasError)
                {
                    return false;
                }
            }

            // Before the symbol's history arrives, the call produces nothing and still succeeds
            // unless an error is set.
            if (!HistoryLoaded)
            {
                return !HasError;
            }

            // With normalization, both reference replies must be in and both must carry a date;
            // FinishReceiveSourceSeries sets a missing date to null.
            if (_normalize == YesNoOption.Yes)
            {
                if (!_sourceHistoricalData[_activeNormalization].Received || !_mainHistoricalData[_activeNormalization].Received)
                {
                    return !HasError;
                }

                if (!_mainHistoricalData[_activeNormalization].Date.HasValue || !_sourceHistoricalData[_activeNormalization].Date.HasValue)
                {
                    return !HasError;
                }
            }

            // Clearing the flag before Calculate(true) keeps any pass started by that call from
            // taking this branch again. Reset also sets _currentIndex to 0, so values are rebuilt
            // from the first time stamp.
            if (_recalculate)
            {
                _recalculate = false;
                _firstCalculation = true;

                _raiseIndicatorAddCompletedEvent = true;
                Reset();
                Calculate(true);
                ChartX.ResizeTableValuesColumns();

                return true;
            }

            // An error still present here replaces the message with the no-series one, which also
            // removes the table columns, and the panel labels are refreshed.
            if (HasError || _sourceSeries == null)
            {
                SetError(CultureResource.ADDITIONAL_SYMBOL_NOSERIES_ERROR);

                if (_chartPanel != null)
                {
                    ChartX.UpdatePanelLabels(_chartPanel);
                }

                return false;
            }

            #region Backward Pagination requests 

            // In delay mode, this symbol's own Close time stamps drive the walk; otherwise the
            // main symbol's Close series does.
            series = ChartX.MainSymbol.IsDelayMode ? _sourceSeries : _mainSeries;
            count = series.RecordCount;

            // The last value is recalculated when nothing new has arrived
            if (_currentIndex == count && count > 0)
            {
                // With 100 records and the index at 100, the index drops to 99, so the last time
                // stamp is appended again with its current close.
                _currentIndex--;
            }

            // The index advances for every time stamp, including those skipped because either
            // symbol has no bar at that moment.
            while (_currentIndex < count)
            {
                var ts = series.GetTimeStampByIndex(_currentIndex, true);

                ISeriesBar bar;
                ISeriesBar item;

                if (ts.HasValue &&
                    ChartX.TryGetRecordBar(ChartX.MainSymbol, ts.Value, out bar) &&
                    ChartX.TryGetRecordBar(Symbol, ts.Value, out item))
                {
                    if (Normalize == YesNoOption.Yes)
                    {
                        // The close is divided by this symbol's reference value and multiplied by
                        // the main symbol's. For a close of 50, a source reference of 40 and a
                        // main reference of 200, 50 / 40 * 200 = 250. At the reference date
                        // itself, the line therefore meets the main price.
                        double normalized = (item.Close / _sourceHistoricalData[_activeNormalization].Value) * 
                            _mainHistoricalData[_activeNormalization].Value;

                        AppendValue(ts.Value, normalized, bar.TradePeriodID);
                    }
                    else
                    {
                        AppendValue(ts.Value, item.Close, bar.TradePeriodID);
                    }

                    if (_twinIndicator != null)
                    {
                        // The twin always receives the raw close, whether or not the line is
                        // normalized.
                        _twinIndicator.AppendValue(ts.Value, item.Close, bar.TradePeriodID);
                    }
                }

                _currentIndex++;
            }
            #endregion 

            #region one time indicator construction over data            
            // Runs once after a symbol change or a full recalculation, once the walk has appended
            // whatever it could.
            if (_firstCalculation)
            {                
                _firstCalculation = false;

                Panel.Refresh();
                Panel.SetMaxMin(true);

                ChartX.ResizeTableValuesColumns();
                ChartX.Update(true);
                _raiseIndicatorAddCompletedEvent = true;
            }
            #endregion

            // No values after a full walk becomes the insufficient-data error.
            // OnAdditionalSeriesReceived clears that error when a non-empty series arrives.
            if (RecordCount == 0 && !HasError)
            {
                SetError(CultureResource.INDICATOR_ERROR_INSUFICCIENT_DATA);
            }

            _calculateResult = PostCalculate();

            return _calculateResult;
        }

        /// <summary>
        /// The marker item is built from the plotted, possibly normalized, value. When
        /// HasDisplayValue holds, its DisplayValue is set to the twin's last raw close.
        /// </summary>
        protected override void OnSetLastClose(double lastValue, SolidColorBrush brush)
        {
            var item = ModelObjects.LastClose.BuildForIndicator(lastValue, brush);

            if (HasDisplayValue())
            {
                item.DisplayValue = (double)((Series)_twinIndicator)[_twinIndicator.RecordCount - 1];
            }                

            Panel.SetLastClose(FullName, item);  
        }

        #endregion 

        #region Internal

        /// <summary>
        /// Hidden series, the twin and this symbol's handlers are removed only while the symbol is
        /// subscribed. The main symbol's handlers are always removed.
        /// </summary>
        internal override void UnSubscribe()
        {
            base.UnSubscribe();

            if (Symbol != null && Symbol.Subscribed)
            {
                RemoveAllSeries();
            }

            ChartX.MainSymbol.HistoricalDataReceived -= OnHistoricalDataReceived;
            ChartX.MainSymbol.SeriesReceived -= OnMainSeriesReceived;
        }

        /// <summary>
        ///  Indicator params registration.
        /// </summary>
        /// <param name="indicatorCLRType">CLR type.</param>
        internal static void RegisterParams(Type indicatorCLRType)
        {
            List<IndicatorParameter> parameters = new List<IndicatorParameter>();

            // The symbol code is the only required parameter and its editor opens automatically.
            // An empty code leaves OnConfigChanged doing nothing beyond the base call.
            IndicatorParameter ip  = new IndicatorParameter()
            {
                Name = CultureResource.INDICATOR_PARAMETER_SYMBOL_EDIT,
                ParameterType = ParameterType.ptSymbolEditor,
                DefaultValue = string.Empty,
                CanPersistDefault = false,
                ValueType = typeof(string),
                Editor = new AppSymbolEditor(IndicatorUtils.GetExcludedSymbols),
                AutoOpenEditor = true,
                ConfigValidation = ValidationRuleFactory.
                    RequiredFieldConstraint(JalvaDor.PriceStyles.Candles.Ⴐ(841159038, 3, 12L))                    
            };

            parameters.Add(ip);

            // Normalize defaults to Yes. Its dependent parameters hold the normalization kind for
            // intraday charts and for daily charts.
            ip = new IndicatorParameter() 
            {
                Name = CultureResource.SERIES_NORMALIZE,
                ParameterType = ParameterType.ptNormalize,
                DefaultValue = YesNoOption.Yes,
                ValueType    = typeof(YesNoOption)
            };

            ip.DependentParams = new List<IndicatorParameter>()
            {
                new IndicatorParameter()
                {
                    // The allowed values depend on Normalize. Yes offers EndLastDay, EndLastWeek,
                    // EndLastMonth, EndLastYear or FixedDate; No allows only NoNormalization. The
                    // parameter is visible only when Normalize is Yes.
                    Name                         = CultureResource.INDICATOR_PARAMETER_NORMALIZATION_OPTIONS_INTRADAY,
                    ParameterType                = ParameterType.ptNormalizationIntraday,
                    DefaultValue                 = Normalization.EndLastMonth,
                    ValueType                    = typeof(Normalization),
                    EnumValidator                = ValidationRuleFactory.
                        EnumKeyRules(new object[,] { 
                        { 
                            YesNoOption.Yes, 
                            new object[] { 
                                Normalization.EndLastDay,
                                Normalization.EndLastWeek, 
                                Normalization.EndLastMonth,
                                Normalization.EndLastYear, 
                                Normalization.FixedDate 
                            }
                        } ,

                        { 
                            YesNoOption.No, 
                            new object[] { 
                                Normalization.NoNormalization }
                        }
                    }),
                    IsVisible                     = ValidationRuleFactory.
                        Equality(YesNoOption.Yes),
                    DependentParams              = new List<IndicatorParameter>()
                    {
                        new IndicatorParameter()
                        {
                            // Shown only for FixedDate. The default is the day before
                            // RegisterParams runs, because DateTime.Now is read at registration
                            // time and not when the dialog opens.
                            Name                 = CultureResource.INDICATOR_PARAMETER_NORMALIZATION_DATE_INTRADAY,                        
                            Editor               = new NormalizationDateEditor(),
                            ParameterType        = ParameterType.ptNormalizationDateIntraday,
                            DefaultValue         = DateTime.Now.Date.AddDays(-1),
                            ValueType            = typeof(DateTime),
                            AutoOpenEditor       = false,
                            IsVisible            = ValidationRuleFactory.
                                    Equality(Normalization.FixedDate)
                        }
                    }
                },
                new IndicatorParameter()
                {
                    Name                         = CultureResource.INDICATOR_PARAMETER_NORMALIZATION_OPTIONS_EOD,
                    ParameterType                = ParameterType.ptNormalizationEOD,
                    DefaultValue                 = Normalization.EndLastMonth,
                    ValueType                    = typeof(Normalization),
                    EnumValidator                = ValidationRuleFactory.
                        EnumKeyRules(new object[,] { 
                        { 
                            YesNoOption.Yes, 
                            new object[] { 
                                Normalization.EndLastMonth,
                                Normalization.EndLastYear, 
                                Normalization.FixedDate 
                            }
                        } ,

                        { 
                            YesNoOption.No, 
                            new object[] { 
                                Normalization.NoNormalization }
                        }
                        }),
                    IsVisible                     = ValidationRuleFactory.
                        Equality(YesNoOption.Yes),
                    DependentParams              = new List<IndicatorParameter>()
                    {
                        new IndicatorParameter()
                        {
                            // Same as the intraday date, but the daily list it depends on offers
                            // only EndLastMonth, EndLastYear and FixedDate.
                            Name                 = CultureResource.INDICATOR_PARAMETER_NORMALIZATION_DATE_EOD,
                            ParameterType        = ParameterType.ptNormalizationDateEOD,
                            Editor               = new NormalizationDateEditor(),
                            DefaultValue         = DateTime.Now.Date.AddDays(-1),
                            ValueType            = typeof(DateTime),
                            AutoOpenEditor       = false,
                            IsVisible            = ValidationRuleFactory.
                                Equality(Normalization.FixedDate)
                        }
                    }                    
                },
            };

            parameters.Add(ip);

            // The scale marker may be hidden, or show the plotted value or the real value.
            // RealValue makes the marker show the twin's raw close.
            ip = new IndicatorParameter() 
            {
                Name = CultureResource.DESCRIPTION_INDICATOR_LINE,
                ParameterType = ParameterType.ptIndicatorLine,
                DefaultValue = new LineConfig(){ 
                    LineColor = JalvaDor.Indicators.Parameters.IndicatorParameterFactory.GetDefaultColor(
                        ParameterType.ptIndicatorLine, IndicatorType.AdditionalSymbol)
                },
                ValueType    = typeof(LineConfig),
                ShowScaleMarkerValidator = ValidationRuleFactory.EnumList
                    (new object[] { ShowScaleMarkerStyle.Hidden, 
                        ShowScaleMarkerStyle.CalculatedValue, 
                        ShowScaleMarkerStyle.RealValue })
            };

            parameters.Add(ip);
            
            StockChartX_IndicatorsParameters.RegisterIndicatorParameters(indicatorCLRType,
                CultureResource.MENU_STUDIES_ADDITIONAL_SYMBOL, parameters);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// The order matters. ChangeSymbol clears _sourceHistoricalData before
        /// ChangeNormalizationType recreates its active entry; swapping them would leave TrueAction
        /// and the request methods without an entry. ChangeSymbol also raises
        /// _requestHistoricalData, which RequestData then consumes.
        /// </summary>
        public override void OnConfigChanged()
        {
            base.OnConfigChanged();

            // Without a symbol code nothing happens, and _firstConfiguration stays true until a
            // code is given.
            if (string.IsNullOrEmpty(Convert.ToString(GetParameterValue(ParameterType.ptSymbolEditor))))
            {
                return;
            }

            AdditionalSymbol newIndicator = NewIndicatorPropertiesChanged();

            // Done once. The main symbol's events are hooked here and removed in UnSubscribe, and
            // the indicator is placed in the main panel as a line.
            if (_firstConfiguration)
            {
                ChartX.MainSymbol.HistoricalDataReceived += OnHistoricalDataReceived;
                ChartX.MainSymbol.SeriesReceived += OnMainSeriesReceived;

                _mainSeries = _chartPanel.Chart.GetSeries(_chartPanel.Chart.MainSymbol, SeriesTypeOHLC.Close);

                _indicatorPanel = IndicatorPanel.MainPanel;
                _seriesTypeEnum = SeriesTypeEnum.stLineChart;
            }

            LineConfig = newIndicator.LineConfig;

            _updateChart = false;
            // Takes the new code before ChangeSymbol runs, so the name is right even when the
            // symbol did not change.
            VisibleName = newIndicator.Symbol.Code;
            ApplyLineConfig(newIndicator.LineConfig);

            ChangeSymbol(newIndicator);
            ChangeNormalizationType(newIndicator);
            ChangeLineConfig(newIndicator);

            if (_firstConfiguration)
            {
                _raiseIndicatorAddCompletedEvent = true;
            }

            // Validation runs only after a change. Choosing the main symbol, or a code the chart
            // rejects, sets the invalid-symbol error. The indicator is then shown or hidden
            // according to the error, and the panel is told its config changed.
            if (_changed)
            {
                if (SymbolIsMain)
                {
                    SetError(CultureResource.ADDITIONAL_SYMBOL_INVALID_SYMBOL);
                }

                if (!Symbol.IsEmpty && !SymbolIsMain && !ChartX.IsValidSymbolCode(Symbol.Code))
                {
                    SetError(CultureResource.ADDITIONAL_SYMBOL_INVALID_SYMBOL);
                }

                if (_chartPanel != null)
                {
                    ShowHide(!HasError);
                }

                ChartX.InvokeChartPanelStatusChanged(new StockChartX.ChartPanelStatusChangedEventArgs(Panel, ChartStatus.Ready,
                    ChartStatus.IndicatorConfigChanged, null));
            }

            if (_updateChart)
            {
                _updateChart = false;
                ChartX.Update(true);
            }

            // Sent last, once symbol, normalization and flags are settled.
            RequestData();

            _firstConfiguration = false;
        }

        /// <summary>
        /// Clear runs first, then the base reset. _currentIndex goes back to 0, so the next
        /// TrueAction walks from the first time stamp.
        /// </summary>
        public override void Reset()
        {
            Clear();
            base.Reset();
            _raiseIndicatorAddCompletedEvent = true;
            _currentIndex = 0;
        }
        #endregion 

        #region Static Methods
        #region Private Methods
        /// <summary>
        /// Indicates whether indicator has normal display values
        /// </summary>
        /// <returns></returns>
        private bool HasDisplayValue()
        {
            // Only the RealValue marker style uses the twin's value, and only when the twin has a
            // value at its last record.
            if (_twinIndicator != null && LineParams.ShowScaleMarker == ShowScaleMarkerStyle.RealValue)
            {
                return _twinIndicator.HasValue(_twinIndicator.RecordCount - 1);
            }

            return false;
        }

        /// <summary> 
        /// Requests older series data for indicator's symbol
        /// </summary>
        private void RequestBackNavigation()
        {
            RequestContext context;

            DateTime? beginDate = null, endDate = null;

            // Only the first instance, with history loaded, with something queued and with no
            // error other than insufficient data, sends a request.
            if (!FirstInstance)
            {
                return;
            }

            if (_backNavigationQueue.Count == 0)
            {
                return;
            }

            if (!HistoryLoaded)
            {
                return;
            }

            if (HasError && !HasInsuficientData)
            {
                return;
            }

            // The queued contexts are merged by taking the later BeginDate and the later EndDate.
            // Begins 20 and 15 days back with ends 10 and 5 days back give a request from 15 to 5
            // days back.
            while (_backNavigationQueue.Count > 0)
            {
                if (!_backNavigationQueue.TryDequeue(out context))
                {
                    break;
                }

                if (!beginDate.HasValue || context.BeginDate > beginDate)
                {
                    beginDate = context.BeginDate;
                }

                if (!endDate.HasValue || context.EndDate > endDate)
                {
                    endDate = context.EndDate;
                }
            }

            if (!beginDate.HasValue || !endDate.HasValue)
            {
                return;
            }

            // If the chart's first time stamp is later than the merged begin, the begin moves
            // forward to that time stamp.
            if (ChartX.TimeStamps.Count > 0 && ChartX.TimeStamps[0] > beginDate)
            {
                beginDate = ChartX.TimeStamps[0];
            }

            if (IsEndOfDataBase)
            {
                return;
            }

            // The same begin date as the previous request is not requested again.
            if (_backNavigationDate.HasValue && _backNavigationDate.Value == beginDate.Value)
            {
                return;
            }

            _backNavigationDate = beginDate.Value;

            context = new RequestContext(Symbol);
            context.BeginDate = beginDate;
            context.EndDate = endDate;

            context.RequestReason = SeriesRequestReason.BackNavigation;
            // Built like the initial request in RequestAdditionalSeries: it references the main
            // symbol, uses nominal values and uses the timezone flag on intraday charts. No Tag is
            // set, so OnAdditionalSeriesRequestError ignores failures of this request.
            context.ReferenceSymbol = ChartX.MainSymbol.Code;
            context.NominalValues = ChartX.ShowNominalValues;

            if (ChartX.IsIntraday)
            {
                context.SymbolFlags = RefSymbolFlags.Timezone;
            }                      

            // Registered before sending, so OnAdditionalSeriesReceived recognizes the reply.
            _pendingContext.TryAdd(context.ID, context);

            ChartX.RequestSeries(context);
        }

        /// <summary>
        /// Reacts only to back-navigation replies for the main symbol, and only in the first
        /// instance. A copy of the context is queued, and the merged request is sent at once.
        /// </summary>
        void OnMainSeriesReceived(object sender, SeriesArgs e)
        {
            RequestContext context;

            if (e == null)
            {
                return;
            }

            context = ChartX.GetRequestContext(e.ContextID);            

            if (context.RequestReason != SeriesRequestReason.BackNavigation)
            {
                return;
            }

            if (!context.Symbol.IsMain)
            {
                return;
            }            

            if (FirstInstance)
            {
                _backNavigationQueue.Enqueue(context.Clone() as RequestContext);

                RequestBackNavigation();
            }
        }

        /// <summary>
        /// Returns series data for indicator's main symbol
        /// </summary>
        private void RequestData()
        {            
            // The main symbol cannot be its own additional symbol; the request stops with the
            // invalid-symbol error.
            if (!HasError && SymbolIsMain)
            {
                SetError(CultureResource.ADDITIONAL_SYMBOL_INVALID_SYMBOL);
                return;
            }
        
            RequestAdditionalSeries();

            // The flag is cleared before the two reference requests. Each request method calls
            // FinishReceiveSourceSeries when it has nothing to send.
            if (_requestHistoricalData)
            {
                _requestHistoricalData = false;

                RequestHistoricalDataForMainSeries();
                RequestHistoricalDataForSourceSeries();
            }
        }

        private void SetNewSymbol(ISymbolInfo symbol)
        {
            // Only a non-empty previous symbol is unsubscribed.
            if (Symbol != null && !Symbol.IsEmpty)
            {
                Symbol.Unsubscribe(false);
            }

            // Must run before Symbol is replaced, because RemoveAllSeries removes the series and
            // handlers of the current Symbol.
            RemoveAllSeries();

            // The symbol registered by the chart replaces the one passed in; its handlers, hidden
            // series and reference count all come from it.
            Symbol = ChartX.AddSymbol(symbol);
            Symbol.SeriesReceived += OnAdditionalSeriesReceived;
            Symbol.SeriesRequestError += OnAdditionalSeriesRequestError;
            Symbol.HistoricalDataReceived += OnHistoricalDataReceived;

            AddSourceSeries();
            SetSourceSeries();

            // Read after AddSymbol, so it includes this indicator's own reference.
            _referenceCount = Symbol.ReferenceCount;
        }

        /// <summary>
        /// Hooked on both the main symbol and this one, so each reply is routed by whether its
        /// context's symbol is the main one. The return for unknown contexts sits inside try, so
        /// the finally block still hides the loading image and calls FinishReceiveSourceSeries.
        /// </summary>
        private void OnHistoricalDataReceived(object sender, HistoricalDataArgs e)
        {
            RequestContext context;
            RequestContext removedContext;

            try
            {
                context = ChartX.GetRequestContext(e.ContextID);

                if (!_pendingContext.TryRemove(context.ID, out removedContext))
                {
                    return;
                }

                if (context.Symbol.IsMain)
                {
                    // The reply is stored in the entry for the normalization active when it
                    // arrives.
                    HistoricalData mainData = _mainHistoricalData[_activeNormalization];

                    mainData.RequestDate = e.RequestDate;
                    mainData.Date = e.Date;

                    // A date of DateTime.MinValue means no reference bar was found. The date
                    // becomes null, which keeps TrueAction waiting, and the main no-date error is
                    // set.
                    if (mainData.Date.HasValue && mainData.Date.Value == DateTime.MinValue)
                    {
                        mainData.Date = null;
                        SetError(CultureResource.ADDITIONAL_SYMBOL_NODATE_MAIN_SERIES);
                    }

                    mainData.Value = e.Value;
                    mainData.Received = true;

                    return;
                }

                HistoricalData sourceData = _sourceHistoricalData[_activeNormalization];

                sourceData.RequestDate = e.RequestDate;
                sourceData.Date = e.Date;

                // Same no-date handling as for the main symbol, using the source no-date error.
                if (sourceData.Date.HasValue && sourceData.Date.Value == DateTime.MinValue)
                {
                    sourceData.Date = null;
                    SetError(CultureResource.ADDITIONAL_SYMBOL_NODATE_SOURCE_SERIES);
                }

                sourceData.Value = e.Value;
                sourceData.Received = true;
            }
            catch (Exception ex)
            {
                // Any failure only marks the error flag, without a message, so HasInsuficientData
                // stays false.
                _hasError = true;

                Logger.WriteEntry(ex);
            }
            finally
            {
                ChartX.SetVisibilityLoadingImage(false);

                FinishReceiveSourceSeries();
            }
        }

        /// <summary>
        /// Marking history as loaded lets TrueAction and FinishReceiveSourceSeries move past
        /// waiting. Only requests tagged with this indicator's Name are handled, which covers the
        /// symbol request and both reference requests.
        /// </summary>
        private void OnAdditionalSeriesRequestError(object sender, RequestErrorArgs e)
        {
            RequestContext context;

            _historyLoaded = true;

            context = ChartX.GetRequestContext(e.ContextID);           

            if (context.Tag == null)
            {
                return;
            }

            if (Convert.ToString(context.Tag) != Name)
            {
                return;
            }

            ShowHide(false);

            SetError(CultureResource.ADDITIONAL_SYMBOL_NOSERIES_ERROR);

            Calculate(true);

            // Each later SetError overwrites the message because HasError is already true. A
            // failed reference request ends with the main or source no-date error; any other
            // failure ends with the source no-date error and cancels pending reference requests.
            if (context.RequestReason == SeriesRequestReason.HistoricalData)
            {
                if (context.Symbol.IsMain)
                {
                    SetError(CultureResource.ADDITIONAL_SYMBOL_NODATE_MAIN_SERIES);
                }
                else
                {
                    SetError(CultureResource.ADDITIONAL_SYMBOL_NODATE_SOURCE_SERIES);
                }
            }
            else
            {
                SetError(CultureResource.ADDITIONAL_SYMBOL_NODATE_SOURCE_SERIES);

                ChartX.SetVisibilityLoadingImage(false);
                _requestHistoricalData = false;
                ShowHide(false);                  
            }

            Calculate(true);
        }

        /// <summary>
        /// Handles replies to this instance's own requests. A non-empty series clears the
        /// insufficient-data error, and the first instance appends the bars to the chart between
        /// Freeze and Unfreeze. An empty series sets the no-series error. Either way, the finally
        /// block marks history as loaded and finishes.
        /// </summary>
        private void OnAdditionalSeriesReceived(object sender, SeriesArgs e)
        {
            RequestContext context;
            RequestContext removedContext;

            try
            {
                context = ChartX.GetRequestContext(e.ContextID);

                if (!_pendingContext.TryRemove(context.ID, out removedContext))
                {
                    return;
                }

                ChartX.SetVisibilityLoadingImage(true);

                if(e.Series.Count > 0)
                {
                    if (HasInsuficientData)
                    {
                        ResetError();
                    }

                    if (FirstInstance)
                    {
                        ChartX.Freeze();
                        Freeze();

                        foreach (ISeriesBar item in e.Series)
                        {
                            // Holidays are dropped only on daily, non-intraday charts.
                            if (!ChartX.IsIntraday && ChartX.PeriodType == PeriodType.Daily && ChartX.IsHoliday(item.Date))
                            {
                                continue;
                            }

                            ISeriesBar SerieBar;
                            // Items the chart rejects for this symbol are skipped; accepted items
                            // are appended in the form the check returns.
                            if (!ChartX.IsValidSeriesHistoryItem(Symbol, item, out SerieBar))
                            {
                                continue;
                            }

                            ChartX.AppendValues(Symbol, SerieBar, false);
                        }
                    }

                    return;
                }

                SetError(CultureResource.ADDITIONAL_SYMBOL_NOSERIES_ERROR);
            }
            catch(Exception ex)
            {
                SetError(CultureResource.ADDITIONAL_SYMBOL_NOSERIES_ERROR);

                Logger.WriteEntry(ex);
            }
            finally
            {                
                _historyLoaded = true;

                Unfreeze();
                ChartX.Unfreeze();
                ChartX.SetVisibilityLoadingImage(false);
                FinishReceiveSourceSeries();
            }
        }

        /// <summary> 
        /// This method has been called because the requested symbol does not exist, 
        /// intervals do not match or if there is a problem with the data received. 
        /// </summary> 
        private void SetError(string error)
        {
            _hasError = true;
            ErrorMessage = error;

            ChangeLabelsVisibility();

            if (_chartPanel != null)
            {                                               
                ChartX.RemoveTableValuesColumn(FullName);

                if (_twinIndicator != null)
                {
                    ChartX.RemoveTableValuesColumn(_twinIndicator.FullName);
                }

                ChartX.UpdatePanelLabels(_chartPanel);
                ChartX.Update(true);
            }
        }

        /// <summary> 
        /// This method has been called because the requested symbol exists and intervals do 
        /// match or if there is no problem with the data received.
        /// </summary> 
        private void ResetError()
        {
            _hasError = false;
            ErrorMessage = string.Empty;

            ChangeLabelsVisibility();
        }

        private void ChangeLabelsVisibility()
        {
            if (_twinIndicator != null)
            {
                _twinIndicator.ShowHide(!HasError);
            }            
        }

        /// <summary>
        /// Set the name of series and attach a reference point for this indicator.
        /// </summary>
        private void CreateSourceSeriesIndicator()
        {            
            // The twin is created only when no linked series exist yet. It shares this indicator's
            // LineParams object and is visible only in the table and the inspector, without a
            // label.
            if (LinkedSeries.Count == 0)
            {
                _twinIndicator = new TwinIndicator(FullName + InternalUtils.Ⴃ('\u001E', null, 4, 1637811727), Panel);
                _twinIndicator.IgnoreNumberOfPeriods = true;

                _twinIndicator.IndicatorParent = this;
                _twinIndicator.LineParams = LineParams;
                _twinIndicator.VisibleName = Symbol.Code;
                _twinIndicator.VisibleTableName = _twinIndicator.VisibleName;

                _twinIndicator.SeriesVisibility = SeriesVisibility.TableValues  
                    | SeriesVisibility.Inspector;
                _twinIndicator.LabelVisible = false;
                _twinIndicator.LabelParamsEnabled = false;
            }

            // Precision follows the current symbol on every call, including when the twin already
            // exists.
            if (_twinIndicator != null)
            {
                _twinIndicator.DecimalPrecision = Symbol.DecimalPlaces;
            }
        }        

        /// <summary>
        /// Requests additional symbol
        /// </summary>
        private void RequestAdditionalSeries()
        {
            // A later instance of a shared symbol sends nothing. It picks up the existing Close
            // series and finishes straight away.
            if (!FirstInstance)
            {
                SetSourceSeries();

                FinishReceiveSourceSeries();

                return;
            }

            // Nothing is sent while already subscribed, while the main series is empty or while an
            // error is set.
            if (Symbol.Subscribed)
            {
                return;
            }

            if (_mainSeries == null || _mainSeries.RecordCount <= 0)
            {
                return;
            }

            if (HasError)
            {
                return;
            }

            // Cleared so TrueAction waits until the reply or the error handler sets it again.
            _historyLoaded = false;

            RequestContext context = new RequestContext(Symbol);

            // The request covers the main series from its first time stamp, or from
            // ChartX.StartDateRequest when it has none, up to the current time.
            context.BeginDate = _mainSeries.TimeStamps.Count > 0 
                ? _mainSeries.TimeStamps[0] : ChartX.StartDateRequest;

            context.EndDate = ChartX.AECurrentDateTime;

            context.RequestReason = SeriesRequestReason.AdditionalSymbolRequest;
            context.ReferenceSymbol = ChartX.MainSymbol.Code;
            context.NominalValues = ChartX.ShowNominalValues;
            // The Tag lets OnAdditionalSeriesRequestError recognize failures of this request.
            context.Tag = this.Name;

            if (ChartX.IsIntraday)
            {
                context.SymbolFlags = RefSymbolFlags.Timezone;
            }

            _pendingContext.TryAdd(context.ID, context);
            Symbol.SetInitialContext(context);

            Symbol.Subscribe();
        }

        private void RequestHistoricalDataForSourceSeries()
        {
            RequestContext context;
            // Each entry is requested once. An already requested entry, NoNormalization or an
            // error skips straight to FinishReceiveSourceSeries.
            HistoricalData historicalData = _sourceHistoricalData[_activeNormalization];

            if (historicalData.Requested || _activeNormalization == Normalization.NoNormalization || HasError)
            {
                FinishReceiveSourceSeries();

                return;
            }

            historicalData.Requested = true;

            // Without normalization, a neutral reference value of 1 is stored and no request is
            // sent.
            if (_normalize != YesNoOption.Yes)
            {
                historicalData.Value = 1;
                historicalData.Received = true;

                return;
            }

            context = new RequestContext(Symbol);

            // Daily charts use the end-of-day reference date; other charts use the intraday one.
            context.BeginDate = ChartX.IsDailyChart ? 
                _dateNormalizationEOD : DateNormalizationIntraday;

            context.NominalValues = ChartX.ShowNominalValues;
            context.RequestReason = SeriesRequestReason.HistoricalData;
            context.Limit = 30;
            context.Tag = Name;

            _pendingContext.TryAdd(context.ID, context);

            ChartX.RequestSeries(context);
        }

        /// <summary>
        /// Request Main symbol
        /// </summary>
        private void RequestHistoricalDataForMainSeries()
        {
            RequestContext context;
            // Same steps as for this symbol, but against ChartX.MainSymbol and its own dictionary.
            HistoricalData historicalData = _mainHistoricalData[_activeNormalization];

            if (historicalData.Requested || _activeNormalization == Normalization.NoNormalization || HasError)
            {
                FinishReceiveSourceSeries();

                return;
            }

            historicalData.Requested = true;

            if (_normalize != YesNoOption.Yes)
            {
                historicalData.Value = 1;
                historicalData.Received = true;

                return;
            }

            context = new RequestContext(ChartX.MainSymbol);

            context.BeginDate = ChartX.IsDailyChart ? 
                _dateNormalizationEOD : DateNormalizationIntraday;

            context.NominalValues = ChartX.ShowNominalValues;
            context.RequestReason = SeriesRequestReason.HistoricalData;
            context.Limit = 30;
            context.Tag = Name; 
            _pendingContext.TryAdd(context.ID, context);

            ChartX.RequestSeries(context);
        }

        /// <summary>
        /// Verifies if both series are properly procesed for their belonging DataCollections
        /// </summary>
        private void FinishReceiveSourceSeries()
        {
            ClearError();

            _currentIndex = 0;

            if (!HistoryLoaded)
            {
                return;
            }

            if (FirstInstance)
            {   
                // Only the first instance processes the symbol's ticks.
                Symbol.SeriesManager.ProcessTicks();
            }

            if (_activeNormalization != Normalization.NoNormalization)
            {
                if (!_sourceHistoricalData[_activeNormalization].Received || !_mainHistoricalData[_activeNormalization].Received)
                {
                    return;
                }

                _recalculate = !HasError;
            }

            Reset();
            Calculate(true);
        }

        private void AddSourceSeries()
        {
            // The hidden series are added once per symbol; ChangeSymbol and RemoveAllSeries clear
            // the map to allow it again.
            if (_sourceSeriesByType.Count != 0)
            {
                return;
            }

            // No series are added for an empty symbol or the main symbol.
            if (Symbol == null || Symbol.IsEmpty || SymbolIsMain)
            {
                return;
            }

            foreach (SeriesTypeOHLC seriesType in _seriesTypes)
            {
                Series series = ChartX.AddSeries(Symbol, Panel.Index, seriesType, SeriesTypeEnum.stUnknown);

                // A type is hidden and stripped of painting only when newly entered in the map.
                if (_sourceSeriesByType.TryAdd(seriesType, series))
                {
                    series.SeriesVisibility = SeriesVisibility.Hidden;
                    series.RemovePaint();
                }
            }
        }

        /// <summary>
        /// Looks up the Close series if it is still missing and reports whether it exists.
        /// </summary>
        private bool TryGetSourceSeries()
        {
            SetSourceSeries();

            return _sourceSeries != null;
        }

        private void SetSourceSeries()
        {
            // The lookup runs only while the field is null, which ChangeSymbol and RemoveAllSeries
            // arrange.
            if (_sourceSeries == null)
            {
                _sourceSeries = ChartX.GetSeries(Symbol, SeriesTypeOHLC.Close);
            }
        }
        #endregion

        #region Change Methods

        /// <summary>
        /// Compares the carrier's normalization settings with the current ones for the chart's
        /// kind, stores them and derives the reference date. It then decides whether reference
        /// values must be requested again. Switching from EndLastMonth to EndLastYear, for example,
        /// sets modified, gets fresh entries because the date moves, raises _requestHistoricalData
        /// and _recalculate, and clears the error.
        /// </summary>
        private void ChangeNormalizationType(AdditionalSymbol newIndicator)
        {
            bool modified = false;

            _changed |= _normalize != newIndicator.Normalize || _firstConfiguration;
            modified = _changed;

            _normalize = newIndicator.Normalize;

            // Captured before the stored date is overwritten, for the comparison below. With
            // EndLastDay kept but the current date one day later, the derived date differs, so
            // fresh entries and new requests follow.
            DateTime? previousDate = ChartX.IsIntraday ? DateNormalizationIntraday : DateNormalizationEOD;

            if (ChartX.IsIntraday)
            {
                modified |= NormalizationIntraday != newIndicator.NormalizationIntraday ||
                    (DateNormalizationIntraday != newIndicator.DateNormalizationIntraday
                        && NormalizationIntraday == Normalization.FixedDate);

                NormalizationIntraday = newIndicator.NormalizationIntraday;
                _activeNormalization = NormalizationIntraday;

                DateNormalizationIntraday = GetDateTimeNormalization(NormalizationIntraday, 
                    newIndicator.DateNormalizationIntraday);
            }
            else
            {
                modified |= NormalizationEOD != newIndicator.NormalizationEOD ||
                    (DateNormalizationEOD != newIndicator.DateNormalizationEOD
                        && newIndicator.NormalizationEOD == Normalization.FixedDate);

                NormalizationEOD = newIndicator.NormalizationEOD;
                _activeNormalization = NormalizationEOD;

                DateNormalizationEOD = GetDateTimeNormalization(NormalizationEOD, newIndicator.DateNormalizationEOD);
            }

            // A new reference date, fixed or derived, makes the cached reference values stale.
            bool dateChanged = previousDate != (ChartX.IsIntraday ? DateNormalizationIntraday : DateNormalizationEOD);
            modified |= dateChanged;

            // Normalize No overrides either kind. The check below then keeps modified only for Yes
            // with a real normalization, so no reference request is sent for No.
            if (_normalize == YesNoOption.No)
            {
                _activeNormalization = Normalization.NoNormalization;
            }

            if (modified)
            {
                modified = _normalize == YesNoOption.Yes && _activeNormalization != Normalization.NoNormalization;
            }

            // Missing keys get entries too, including NoNormalization, so lookups by
            // _activeNormalization always find one.
            if (dateChanged || !_sourceHistoricalData.ContainsKey(_activeNormalization))
            {
                _sourceHistoricalData[_activeNormalization] = new HistoricalData();
            }

            if (dateChanged || !_mainHistoricalData.ContainsKey(_activeNormalization))
            {
                _mainHistoricalData[_activeNormalization] = new HistoricalData();
            }            

            _requestHistoricalData |= modified;
            // Any pending reference request or any change forces a full recalculation, which also
            // clears the current error.
            _recalculate = _requestHistoricalData || _changed;

            if (_recalculate)
            {
                ResetError();
            }
        }

        /// <summary>
        /// Updates the state of the indicator
        /// </summary>
        /// <returns></returns>
        private AdditionalSymbol NewIndicatorPropertiesChanged()
        {
            // Reads every parameter into a carrier instance whose name comes from
            // GetTwinIndicatorName. Dates are read only for FixedDate; otherwise they stay null
            // and are derived later by GetDateTimeNormalization.
            string code = Convert.ToString(GetParameterValue(ParameterType.ptSymbolEditor));

            AdditionalSymbol newInd = new AdditionalSymbol(
                    GetTwinIndicatorName(FullName, code), Panel);

            newInd.Symbol = new AdditionalSymbolInfo(code, ChartX);
            newInd.Normalize = (YesNoOption)GetParameterValue(ParameterType.ptNormalize);
            newInd.LineConfig = (LineConfig)GetParameterValue(ParameterType.ptIndicatorLine);
            newInd.NormalizationEOD = (Normalization)GetParameterValue(ParameterType.ptNormalizationEOD);
            newInd.DateNormalizationEOD = null;

            if (newInd.NormalizationEOD == Normalization.FixedDate)
            {
                newInd.DateNormalizationEOD = (DateTime)GetParameterValue(ParameterType.ptNormalizationDateEOD);
            }

            newInd.NormalizationIntraday = (Normalization)GetParameterValue(ParameterType.ptNormalizationIntraday);
            newInd.DateNormalizationIntraday = null;

            if (newInd.NormalizationIntraday != Normalization.FixedDate)
            {
                return newInd;
            }

            newInd.DateNormalizationIntraday = (DateTime)GetParameterValue(ParameterType.ptNormalizationDateIntraday);

            return newInd;
        }

        private void ChangeLineConfig(AdditionalSymbol newIndicator)
        {
            object config;
            object newConfig;
            // The current settings are cloned before the comparison. When the settings are
            // applied, the panel is notified, a chart update is requested and _changed is set.
            config = (LineConfig)LineParams.Clone();
            newConfig = newIndicator.LineConfig;

            if (config == newConfig && !_firstConfiguration)
            {
                return;
            }

            LineConfig = newConfig as LineConfig;
            ApplyLineConfig(newConfig as LineConfig);

            ChartX.InvokeChartPanelStatusChanged(new StockChartX.ChartPanelStatusChangedEventArgs(Panel, ChartStatus.Ready,
                    ChartStatus.IndicatorConfigChanged, null));

            _updateChart = true;
            _changed = true;
        }

        private void ChangeSymbol(AdditionalSymbol newIndicator)
        {
            bool updateSymbol;

            // The symbol is replaced on the first configuration, when there is no symbol or an
            // empty one, or when the code differs.
            if (_firstConfiguration || Symbol == null || Symbol.IsEmpty)
            {
                updateSymbol = true;
            }
            else
            {
                updateSymbol = Symbol.Code != newIndicator.Symbol.Code;
            }

            if (!updateSymbol)
            {                
                return;
            }

            _updateChart = true;

            ResetError();
            // This symbol's reference values and series state are dropped. The main symbol's
            // reference values are kept.
            _sourceHistoricalData.Clear();

            _sourceSeries = null;
            _updateChart = false;

            _sourceSeriesByType.Clear();
            // A new first calculation and new reference requests follow the symbol change.
            _firstCalculation = true;
            _requestHistoricalData = true;

            SetSymbolInfo(newIndicator);

            VisibleName = Symbol.Code;
            VisibleTableName = VisibleName;

            _changed = true;
        }

        private void SetSymbolInfo(AdditionalSymbol newIndicator)
        {
            // If the chart already has an AdditionalSymbolInfo registered for the code, that one
            // is reused; otherwise the carrier's new instance is used.
            ISymbolInfo symbol = ChartX.GetSymbolByType(newIndicator.Symbol.Code,
                    typeof(AdditionalSymbolInfo));

            if (symbol.IsEmpty)
            {
                symbol = newIndicator.Symbol;
            }

            SetNewSymbol(symbol);

            DecimalPrecision = Symbol.DecimalPlaces;

            CreateSourceSeriesIndicator();
        }

        #endregion

        #region Line Config Methods
        private void ApplyLineConfig(LineConfig lineConfig)
        {
            LineParams = lineConfig;

            // A Hidden marker turns off both the value marker and its color indicator; any other
            // style turns both on.
            if (LineParams.ShowScaleMarker == ShowScaleMarkerStyle.Hidden)
            {
                CanShowColorIndicatorOnLastValueMarker = false;
            }
            else
            {
                CanShowColorIndicatorOnLastValueMarker = true;
            }

            if (LineParams.ShowScaleMarker == ShowScaleMarkerStyle.Hidden)
            {
                ShowValueMarker = false;
            }
            else
            {
                ShowValueMarker = true;
            }

            if (_twinIndicator != null)
            {
                // The twin receives the same LineParams object.
                _twinIndicator.LineParams = LineParams;
            }
        }
        #endregion

        #region MISC

        /// <summary>
        /// Returns a name to be used as TwinName according with the projected parameters
        /// </summary>
        /// <returns></returns>
        private string GetTwinIndicatorName(string indicatorFullName, string symbol)
        {
            // Combines the indicator's full name and the symbol code into the name of the carrier
            // instance built by NewIndicatorPropertiesChanged.
            return string.Format(UneditableConverter.Ⴍ('X', 28, 241194856, 8), indicatorFullName, symbol);
        }

        private void RemoveAllSeries()
        {
            // Hidden OHLC series are removed only for a symbol other than the main one, one per
            // entry in the map.
            if (Symbol != null && !SymbolIsMain)
            {
                foreach (Series item in _sourceSeriesByType.Values)
                {
                    ChartX.RemoveOHLCSeries(Symbol, item.OHLCType);
                }
            }

            if (_twinIndicator != null)
            {
                RemoveTwinIndicador(_twinIndicator);
                _twinIndicator = null;
            }

            // Linked series are cleared as well, so CreateSourceSeriesIndicator builds a new twin
            // for the next symbol.
            LinkedSeries.Clear();
            _sourceSeriesByType.Clear();
            _sourceSeries = null;

            // The handlers hooked in SetNewSymbol are removed, so the old symbol stops calling
            // into this indicator.
            if (Symbol != null)
            {
                Symbol.SeriesReceived -= OnAdditionalSeriesReceived;
                Symbol.SeriesRequestError -= OnAdditionalSeriesRequestError;
                Symbol.HistoricalDataReceived -= OnHistoricalDataReceived;
            }
        }
        #endregion

        /// <summary>
        /// Returns a nullable datetime type containing the normalzation date based on the specified normalization.
        /// </summary>
        /// <param name="normalization">Normalization enum option based on which the date shall be calculated</param>
        /// <param name="fixedDate">If the fixeddate option is included this is the dateTime shall be used</param>        
        /// <returns></returns>
        private DateTime? GetDateTimeNormalization(Normalization normalization, DateTime? fixedDate)
        {
            // Every derived date starts from the date part of ChartX.AECurrentDateTime, so it
            // moves when that date moves; ChangeNormalizationType detects that through its date
            // comparison. LastPeriod and EndLastDay share a branch, EndLastYear starts from 1
            // December of the previous year, and FixedDate passes the given date through.
            // NoNormalization and unlisted values give null.
            DateTime? normalizationDate = null;
            DateTime now = ChartX.AECurrentDateTime.Date;

            switch (normalization)
            {
                case Normalization.NoNormalization: break;

                case Normalization.LastPeriod:
                case Normalization.EndLastDay:
                    normalizationDate = now.SubtractDays(1); break;
                case Normalization.EndLastWeek:
                    normalizationDate = now.NextEndOfWeek().SubtractDays(7); break;
                case Normalization.EndLastMonth:
                    normalizationDate = now.SubtractMonths(1).LastDay(); break;
                case Normalization.EndLastYear:
                    normalizationDate = new DateTime(now.Year - 1, 12, 1).LastDay(); break;
                case Normalization.FixedDate:
                    normalizationDate = fixedDate; break;
                default:
                    break;
            }

            return normalizationDate;
        }
        #endregion

        /// <summary>
        /// A symbol's reference value for the normalization: asked for once, the bar's date and
        /// value once received.
        /// </summary>
        private class HistoricalData
        {
            /// <summary>
            /// Set before the request is sent, so a repeated RequestData does not send it again for
            /// the same entry.
            /// </summary>
            public bool Requested;
            public bool Received;
            public DateTime RequestDate;
            /// <summary>
            /// Null when the reply carried DateTime.MinValue. TrueAction waits while either side's
            /// date is missing.
            /// </summary>
            public DateTime? Date;
            /// <summary>
            /// The reference close: the divisor for this symbol and the multiplier for the main
            /// one. It is 1 when no request was made.
            /// </summary>
            public double Value;
        }
    }
}
