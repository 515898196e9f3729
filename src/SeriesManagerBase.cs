using System;
using System.Collections.Generic;
using System.Linq;
using AE.BroadcastNext.Core.Extensions;
using JalvaDor.Chart.EventArgs;
using JalvaDor.Extensions;
using JalvaDor.Framework.Extensions;
using JalvaDor.Indicators;
using JalvaDor.Markers;
using JalvaDor.PriceStyles;
using ChartMetadata = JalvaDor.ChartMetadata;
using ChartValues = JalvaDor.ChartValues;

namespace JalvaDor
{
    /// <summary>
    /// The series manager base.
    /// </summary>
    public abstract class SeriesManagerBase : ISeriesManager
    {
        #region Attributes

        /// <summary>
        /// The _tick queue.
        /// </summary>
        private Queue<ITick> _tickQueue;

        /// <summary>
        /// The _symbol.
        /// </summary>
        private ISymbolInfo _symbol;      

        /// <summary>
        /// The _updating.
        /// </summary>
        private bool _updating;

        /// <summary>
        /// The _last tick.
        /// </summary>
        private ITick _lastTick;

        /// <summary>
        /// The _syncronized.
        /// </summary>
        private bool _syncronized;

        /// <summary>
        /// The _intraday.
        /// </summary>
        private bool _intraday;

        /// <summary>
        /// The _series.
        /// </summary>
        private SortedDictionary<DateTime, ISeriesBar> _series;

        /// <summary>
        /// The _history loaded.
        /// </summary>
        private bool _historyLoaded;

        /// <summary>
        /// The _sync tick.
        /// </summary>
        internal ITick _syncTick;

        #endregion

        #region Events

        /// <summary>
        /// The tick update.
        /// </summary>
        public event EventHandler<SeriesTickEventArgs> TickUpdate;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the fix bar period count.
        /// </summary>
        public int FixBarPeriodCount { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether has to fix bar.
        /// </summary>
        public bool HasToFixBar { get; set; }

        /// <summary>
        /// Gets   _currentBar.
        /// </summary>
        public ISeriesBar CurrentBar { get; protected set; }

        /// <summary>
        /// Gets or sets the _lastTick.
        /// </summary>
        public ITick LastTick { get; set; }

        /// <summary>
        /// The series dates.
        /// </summary>
        public ICollection<DateTime> SeriesDates
        {
            get { return _series.Keys; }
        }

        /// <summary>
        /// The series.
        /// </summary>
        public IDictionary<DateTime, ISeriesBar> Bars
        {
            get { return _series; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether synchronized.
        /// </summary>
        public bool Synchronized
        {
            get
            {
                // This counts as synchronized whenever the symbol does not request history after
                // subscription. In that mode the protected setter has no effect on the result.
                return this._syncronized || !Symbol.RequestHistoryAfterSubscription;
            }

            protected set
            {
                this._syncronized = value;
            }
        }

        /// <summary>
        /// The symbol.
        /// </summary>
        public ISymbolInfo Symbol
        {
            get { return _symbol; }
        }

        /// <summary>
        /// Gets   HistoryLoaded.
        /// </summary>
        public bool HistoryLoaded
        {
            get { return _historyLoaded; }
            protected set { _historyLoaded = value; }
        }

        /// <summary>
        /// Gets is the history subscriotion has been requested.
        /// </summary>
        public bool HistoryRequested { get; set; }

        /// <summary>
        /// The last history bar.
        /// </summary>
        public ISeriesBar LastHistoryBar { get; protected set; }

        /// <summary>
        /// Gets is the tick quere.
        /// </summary>
        public int TickQueueCount
        {
            get { return this._tickQueue.Count; }
        }

        /// <summary>
        /// Gets a value indicating whether is empty.
        /// </summary>
        public virtual bool IsEmpty
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the last un-formatted tick.
        /// </summary>
        public ITick LastRawTick
        {
            get
            {
                return this._lastTick;
            }
        }

        /// <summary>
        /// Gets a value indicating whether is intraday.
        /// </summary>
        public bool IsIntraday
        {
            get { return this._intraday; }
        }

        /// <summary>
        /// Gets or sets the section indicator.
        /// </summary>
        public string TradeSectionIndicator { get; private set; }
        #endregion

        
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SeriesManagerBase"/> class.
        /// </summary>
        public SeriesManagerBase()
        {
            this._series = new SortedDictionary<DateTime, ISeriesBar>();
            this._tickQueue = new Queue<ITick>();
            this.HistoryLoaded = false;
            this.HistoryRequested = false;
            this.CurrentBar = SeriesBar.Empty;
            this.LastTick = Tick.Empty;
            this.LastHistoryBar = SeriesBar.Empty;
            this.Synchronized = false;
            this._lastTick = Tick.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SeriesManagerBase"/> class.
        /// </summary>
        /// <param name="symbol">
        /// The symbol.
        /// </param>
        public SeriesManagerBase(ISymbolInfo symbol)
            : this()
        {
            this._symbol = symbol;
            if (symbol != null && symbol.Chart != null)
            {
                this._intraday = symbol.Chart.IsIntraday;
            }
        }

        #endregion

        #region Public Instance Methods

        /// <summary>
        /// The reset.
        /// </summary>
        public virtual void Reset()
        {
            this.HistoryLoaded = false;
            this.HistoryRequested = false;
            this.Synchronized = false;
            this._tickQueue.Clear();

            // On reset, the last raw tick is re-queued as History, so the next drain rebuilds the
            // current bar from it after new history arrives. LastTick is tested, but _lastTick is
            // the one enqueued.
            if (LastTick != null && !LastTick.IsEmpty && Symbol.IsRealTimeUpdate)
            {
                LastTick.DataType = SeriesDataType.History;
                _tickQueue.Enqueue(_lastTick);
            }
            // The bars are cleared after re-queueing. LastHistoryBar is not reset here.
            this.CurrentBar = SeriesBar.Empty;
            this._series.Clear();            
        }

        /// <summary>
        /// The try get series bar.
        /// </summary>
        /// <param name="date">
        /// The date.
        /// </param>
        /// <param name="item">
        /// The item.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public bool TryGetSeriesBar(DateTime date, out ISeriesBar item)
        {
            return this._series.TryGetValue(date, out item);
        }

        /// <summary>
        /// The create tick.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <returns>
        /// The System.DateTime.
        /// </returns>
        public ITick CreateTick(IDictionary<ChartValues, string> data, bool intraday)
        {
            if (data.IsNull() || data.Count == 0) return Tick.Empty;

            var tick = new Tick();

            // Intraday ticks prefer RealDate and RealTime. The original Date and Time values are
            // parsed first into ReferenceDate, then overwritten, so the tick Date comes from the
            // real fields. Missing Date or Time keys are added empty so the overwrite and the
            // later checks are valid.
            if (intraday)
            {
                if (data.ContainsKey(ChartValues.RealDate) && !data[ChartValues.RealDate].IsNull())
                {
                    if (data.ContainsKey(ChartValues.RealTime) && !data[ChartValues.RealTime].IsNull())
                    {
                        if (!data.ContainsKey(ChartValues.Date))
                        {
                            // This mutates the caller's dictionary, so the caller sees the added
                            // keys and the overwritten Date and Time.
                            data.Add(ChartValues.Date, String.Empty);
                        }
                        if (!data.ContainsKey(ChartValues.Time))
                        {
                            data.Add(ChartValues.Time, String.Empty);
                        }

                        DateTime referenceDateTime;
                        if (TryGetTickDateTime(data, out referenceDateTime))
                        {
                            tick.ReferenceDate = referenceDateTime;
                        }

                        data[ChartValues.Date] = data[ChartValues.RealDate];
                        data[ChartValues.Time] = data[ChartValues.RealTime];
                    }
                }

                // An intraday update without both Date and Time yields Tick.Empty, which Update
                // skips. For non-intraday updates, these fields are optional.
                if (!data.ContainsKey(ChartValues.Date) || data[ChartValues.Date].IsNull()
                    || !data.ContainsKey(ChartValues.Time) || data[ChartValues.Time].IsNull())
                {
                    return Tick.Empty;
                }
            }

            UpdateEventType(data, tick);

            DateTime dateTime;
            if (TryGetTickDateTime(data, out dateTime))
            {
                tick.Date = dateTime;
                // When no reference date came from the original fields, ReferenceDate copies the
                // tick date.
                if (intraday && tick.ReferenceDate == DateTime.MinValue)
                {
                    tick.ReferenceDate = new DateTime(dateTime.Ticks);
                }
            }

            UpdateNumericValues(data, tick);

            UpdateStringValue(data, tick);

            return tick;
        }        

        /// <summary>
        /// Raises the <see cref="SeriesManager.SeriesBarUpdate"/> event.
        /// </summary>
        public void RaiseSeriesBarUpdateEvent()
        {
            if(this.SeriesBarUpdate != null)
            {
                this.SeriesBarUpdate(this, new SeriesBarEventArgs(_symbol, this.CurrentBar, this.LastTick));
            }
        }

        /// <summary>
        /// Raises the <see cref="SeriesManager.SeriesBarNew"/> event.
        /// </summary>
        public void RaiseSeriesBarNewEvent()
        {
            if (this.SeriesBarNew != null)
            {
                // New and Close events pass clones, so listeners cannot alter the live bar or
                // tick. The Update event passes the live instances.
                this.SeriesBarNew(this, new SeriesBarEventArgs(_symbol, (ISeriesBar)this.CurrentBar.Clone(), (ITick)this.LastTick.Clone()));
            }
        }

        /// <summary>
        /// Raises the <see cref="SeriesManager.SeriesBarClose"/> event.
        /// </summary>
        public void RaiseSeriesBarCloseEvent()
        {
            if (this.SeriesBarClose != null)
            {
                this.SeriesBarClose(this, new SeriesBarEventArgs(_symbol, (ISeriesBar)this.CurrentBar.Clone(), (ITick)this.LastTick.Clone()));
            }
        }

        /// <summary>
        /// The on receive series.
        /// </summary>
        /// <param name="contextID">
        /// The context id.
        /// </param>
        /// <param name="series">
        /// The series.
        /// </param>
        /// <param name="metadata">
        /// The metadata.
        /// </param>
        public void OnReceiveSeries(string contextID, IList<IDictionary<ChartValues, string>> series, IDictionary<ChartMetadata, string> metadata)
        {
            var result = ProcessReceiveSeries(contextID, series, metadata);
            RaiseSeriesReceivedEvent(contextID, result);
        }     
   
        /// <summary>
        /// The on receive series sync.
        /// </summary>
        /// <param name="contextID">
        /// The context id.
        /// </param>
        /// <param name="series">
        /// The series.
        /// </param>
        /// <param name="metadata">
        /// The metadata.
        /// </param>
        public void OnReceiveSeriesSync(string contextID, IList<IDictionary<ChartValues, string>> series, IDictionary<ChartMetadata, string> metadata)
        {
            var result = ProcessReceiveSeries(contextID, series, metadata);
            RaiseSeriesReceivedEvent(contextID, result);
        }

        /// <summary>
        /// The on receive series error.
        /// </summary>
        /// <param name="contextID">
        /// The context id.
        /// </param>
        /// <param name="errorCode">
        /// The error code.
        /// </param>
        /// <param name="errorMsg">
        /// The error msg.
        /// </param>
        public void OnReceiveSeriesError(string contextID, string errorCode, string errorMsg)
        {
            // An error also counts as loaded, so real-time updates are not held back forever
            // waiting for history.
            HistoryLoaded = true;
            Symbol.RaiseSeriesRequestErrorEvent(contextID, errorCode, errorMsg);            
            this.Symbol.Chart.RemoveContext(contextID);
        }

        #region OnHistoricalData

        public void OnHistoricalData(string contextID, DateTime requestDate, DateTime closeDate, double closeValue)
        {
            this.Symbol.RaiseHistoricalDataReceivedEvent(contextID, requestDate, closeDate, closeValue);
            this.Symbol.Chart.RemoveContext(contextID);
        }

        #endregion

        /// <summary>
        /// The update.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        public void Update(IDictionary<ChartValues, string> data)
        {
            try
            {
                if (this.Symbol.IsMain)
                {
                    var symbol = this.Symbol as SymbolInfoMain;

                    if (symbol != null && symbol.ShowStrikePrice())
                    {
                        string val;
                        if (data.TryGetValue(ChartValues.StrikePrice, out val))
                        {
                            var val2 = symbol.StrikePrice;
                            symbol.StrikePrice = val;
                            // The toolbar description is refreshed only when the strike price
                            // changes after the chart data has loaded.
                            if (Symbol.Chart.IsDataLoaded && val2 != val)
                            {
                                Symbol.Chart.UpdateToolbarSymbolDescription();
                            }
                        }
                    }
                }

                if (Symbol.IsRealTimeUpdate)
                {
                    var tick = CreateTick(data, IsIntraday);
                    SetTradeSectionIndicator(data);
                    UpdateSettlementDate(data);

                    DateTime? dateTemp = null;
                    string settlementDate;

                    if (data.TryGetValue(ChartValues.RealDate, out settlementDate))
                    {
                        dateTemp = ConvertToDate(settlementDate);
                    }

                    // The settlement state uses RealDate when it is present and falls back to the
                    // tick date. If RealDate is present but cannot be parsed, ConvertToDate throws
                    // and the whole update is logged and dropped.
                    Symbol.RefreshSettlementState(dateTemp ?? tick.Date);

                    if (tick.DataType != SeriesDataType.Unknown)
                    {
                        // The time offset conversion happens after the holiday check inputs are
                        // built but before queueing, so queued ticks carry the converted date.
                        if (_symbol.CanConvertDateTimeOffset)
                        {
                            tick.Date = tick.Date.GetDateTimeOffSet(_symbol.TimeOffset, _symbol.TargetDateTimeOffset);
                        }

                        // DVP-814 Ensure that all real time updates comming between the request moment and the receive moment will be stored since
                        // is posible that this updates arrives in the point the series is being synchronized
                        if (tick.DataType == SeriesDataType.Trade)
                        {
                            EnqueueTick(tick);
                        }
                        else if (tick.DataType == SeriesDataType.Refresh)
                        {
                            if (!Synchronized || !Symbol.RequestHistoryAfterSubscription)
                            {
                                EnqueueTick(tick);
                            }
                        }
                    }

                    // History is requested once, on the first real-time update, and guarded by
                    // HistoryRequested. Reset clears that flag, so the next update requests
                    // history again.
                    if (Symbol.RequestHistoryAfterSubscription)
                    {
                        if (!HistoryRequested)
                        {
                            HistoryRequested = true;
                            Symbol.Chart.RequestSeries(Symbol.InitialContext);
                        }
                    }

                    // Empty ticks, ticks dated on holidays, and updates in delay mode stay queued
                    // but are not drained by this call.
                    if (tick.IsEmpty || Symbol.Chart.IsHoliday(tick.Date) || !Symbol.CanUpdateInDelayMode)
                    {
                        return;
                    }

                    // The queue is drained only after history has loaded, unless history is not
                    // requested after subscription. Until then, ticks accumulate.
                    if (HistoryLoaded || !Symbol.RequestHistoryAfterSubscription)
                    {
                        ProcessTicks();
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.WriteEntry(exception);
            }
        }

        #endregion

        #region Series

        /// <summary>
        /// The process ticks.
        /// </summary>
        public void ProcessTicks()
        {
            ITick tick;

            // The _updating flag stops re-entrant draining, for example when a listener raised
            // during ApplyUpdate or Synchronize leads back into Update. A re-entrant call returns
            // before the try, so only the drain that set the flag clears it, in the finally
            // block, even if a tick throws.
            if (_updating || TickQueueCount == 0)
            {
                return;
            }

            try
            {
                if (!Symbol.CanProcessTicks)
                {
                    return;
                }

                _updating = true;

                // Ticks are drained in arrival order. Until Synchronized becomes true, each tick
                // goes to Synchronize, which is expected to set it. Formula symbols skip
                // synchronization entirely.
                while (TryGetTick(out tick))
                {
                    // The raw tick is kept apart from the formula-applied LastTick.
                    // RaiseTickUpdateEvent and LastRawTick report the raw value.
                    _lastTick = tick;
                    LastTick = Symbol.ApplyFormula(_lastTick);

                    if (Synchronized || Symbol is SymbolInfoFormula)
                    {
                        ApplyUpdate(LastTick);
                    }
                    else
                    {
                        Synchronize(LastTick);
                    }

                    // TickUpdate is raised per tick only when history is not requested after
                    // subscription.
                    if (!Symbol.RequestHistoryAfterSubscription)
                    {
                        RaiseTickUpdateEvent();
                    }
                }
            }
            catch (Exception tickQueueException)
            {
                Logger.WriteEntry(tickQueueException);
            }
            finally
            {
                _updating = false;
            }
        }
        
        /// <summary>
        /// Despues que la serie fue sincronizada aplica cada uno de los updates
        /// </summary>
        /// <param name="tick"></param>
        public virtual void ApplyUpdate(ITick tick)
        {
            LastTick = tick;
        }

        /// <summary>
        /// The try get tick.
        /// </summary>
        /// <param name="tick">
        /// The tick.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public bool TryGetTick(out ITick tick)
        {
            if (this._tickQueue.Count == 0)
            {
                tick = null;

                return false;
            }

            tick = this._tickQueue.Dequeue();

            return true;
        }

        #endregion Series

        #region Public Instance Methods

        /// <summary>
        /// The add series.
        /// </summary>
        /// <param name="bar">
        /// The bar.
        /// </param>
        public void AddSeries(ISeriesBar bar)
        {
            // Adding a bar with an existing date replaces the stored bar.
            this._series[bar.Date] = bar;
        }

        /// <summary>
        /// The remove series.
        /// </summary>
        /// <param name="bar">
        /// The bar.
        /// </param>
        public void RemoveSeries(ISeriesBar bar)
        {
            if (this._series.ContainsKey(bar.Date))
            {
                this._series.Remove(bar.Date);
            }
        }

        #endregion Public Instance Methods
        
        #region Public Events

        /// <summary>
        /// The series bar new.
        /// </summary>
        public event EventHandler<SeriesBarEventArgs> SeriesBarNew;

        /// <summary>
        /// The series bar update.
        /// </summary>
        public event EventHandler<SeriesBarEventArgs> SeriesBarUpdate;

        /// <summary>
        /// The series bar close.
        /// </summary>
        public event EventHandler<SeriesBarEventArgs> SeriesBarClose;

        #endregion

        #region Protected Methods

        #endregion

        #region Abstract Instance Methods
                
        /// <summary>
        /// Dependiendo del tipo de serie agrega  o actualiza una barra
        /// </summary>
        /// <param name="tick"></param>
        public abstract ISeriesBar CreateNewBar(ITick tick, bool raiseEvent = true);                        

        /// <summary>
        /// The update last bar.
        /// </summary>
        /// <param name="tick">
        /// The tick.
        /// </param>
        public abstract void UpdateLastBar(ITick tick);

        /// <summary>
        /// The synchronize.
        /// </summary>
        /// <param name="tick">
        /// The tick.
        /// </param>
        public abstract void Synchronize(ITick tick);        

        #endregion

        #region Non-Public Methods

        /// <summary>
        /// The raise tick update event.
        /// </summary>
        public void RaiseTickUpdateEvent()
        {
            if (this.TickUpdate != null)
            {
                this.TickUpdate(this, new SeriesTickEventArgs(Symbol, this._lastTick));
            }
        }

        /// <summary>
        /// The can apply after market update.
        /// </summary>
        /// <param name="tick">
        /// The tick.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        protected bool CanApplyAfterMarketUpdate(ITick tick)
        {
            // After-market quote updates are gated only for one trade section and one exchange,
            // and only when the chart reports such updates. Any other case always allows the
            // update.
            if (this.TradeSectionIndicator != UneditableConverter.Ⴍ('ß', 31, 241194858, 7))
            {
                return true;
            }

            if (!this.Symbol.Chart.HasAfterMarketQuoteUpdate())
            {
                return true;
            }

            if (this.Symbol.ExchangeId != ColorExtensions.Ⴈ(null, 724107767, 3, 20))
            {
                return true;
            }

            return this.Symbol.Chart.AfterMarketQuoteUpdate;
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// The set trade section indicator.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        private void SetTradeSectionIndicator(IDictionary<ChartValues, string> data)
        {
            string sectionIndicator;
            this.TradeSectionIndicator = data.TryGetValue(ChartValues.TradingSessionIndicator, out sectionIndicator)
                ? sectionIndicator
                : string.Empty;
        }
       
        /// <summary>
        /// The update settlement date.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        private void UpdateSettlementDate(IDictionary<ChartValues, string> data)
        {
            if (data.ContainsKey(ChartValues.SettlementDate))
            {
                Symbol.SettlementDate = this.ConvertToDate(data[ChartValues.SettlementDate]);
            }
            else
            {
                Symbol.SettlementDate = null;
            }
        }
        
        /// <summary>
        /// The process receive series.
        /// </summary>
        /// <param name="contextID">
        /// The context id.
        /// </param>
        /// <param name="series">
        /// The series.
        /// </param>
        /// <param name="metadata">
        /// The metadata.
        /// </param>
        private IList<ISeriesBar> ProcessReceiveSeries(string contextID, IList<IDictionary<ChartValues, string>> series, IDictionary<ChartMetadata, string> metadata)
        {
			// Parse failures stop the loop and are logged. Bars added before the failure remain in
			// the series and in the returned list.
			List<ISeriesBar> list = new List<ISeriesBar>();
            try
            {
                _symbol.ProcessMetaData(metadata);

                if (series != null)
                {
                    for (int i = 0; i < series.Count; i++)
                    {
                        // A row whose runtime type is not Dictionary becomes null, and CreateTick
                        // then returns Tick.Empty for it.
                        var data = series[i] as Dictionary<ChartValues, string>;
                        var tick = CreateTick(data, IsIntraday);

                        SeriesBar seriesBar = new SeriesBar(tick);
                        seriesBar.DataType = SeriesDataType.History;

                        // LastHistoryBar moves forward only to later dates. Because Reset leaves
                        // it untouched, an older reload will not pull it back.
                        if (LastHistoryBar != null)
                        {
                            if (LastHistoryBar.Date < seriesBar.Date)
                            {
                                LastHistoryBar = seriesBar;
                            }
                        }

                        // The bar is keyed by date, so a later row with the same date replaces the
                        // earlier bar in the series. Both rows still appear in the returned list.
                        AddSeries(seriesBar);
                        
                        list.Add(seriesBar);
                    }
                }

                if (_symbol.HasSimulatedSeries)
                {
                    // HistoryStartDate is the earliest key, because the dictionary is sorted. With
                    // no bars it is DateTime.MinValue rather than null.
                    _symbol.HistoryStartDate = new DateTime?(SeriesDates.FirstOrDefault());
                }
            }
            catch (Exception exception)
            {
                Logger.WriteEntry(exception);
            }

            return list;
        }

        private void RaiseSeriesReceivedEvent(string contextID, IList<ISeriesBar> series)
        {
            try
            {
                // HistoryLoaded is set even when processing failed or returned no bars, so queued
                // ticks can still drain. The context is removed even if a listener throws.
                HistoryLoaded = true;
                Symbol.RaiseSeriesReceivedEvent(contextID, series);
            }
            finally
            {
                Symbol.Chart.RemoveContext(contextID);
            }
        }

        /// <summary>
        /// The enqueue tick.
        /// </summary>
        /// <param name="tick">
        /// The tick.
        /// </param>
        private void EnqueueTick(ITick tick)
        {
            // Refresh ticks are merged rather than queued: the queue holds at most one Refresh
            // tick, and a newer one overwrites its fields only when it carries a higher
            // TradeCount. A Refresh with an equal or lower TradeCount is dropped. Trade ticks are
            // always appended, so their order is kept.
            if (tick.DataType == SeriesDataType.Refresh)
            {
                var refreshTick = _tickQueue.FirstOrDefault(t => t.DataType == SeriesDataType.Refresh);

                if (refreshTick != null)
                {
                    // Every field is copied, including High and Low, so the merged tick reflects
                    // the latest snapshot instead of extremes from earlier refreshes. For example,
                    // a queued refresh with TradeCount 10 is replaced by one with TradeCount 12,
                    // but not by one with TradeCount 9.
                    if (refreshTick.TradeCount < tick.TradeCount)
                    {
                        refreshTick.Date = tick.Date;
                        refreshTick.Open = tick.Open;
                        refreshTick.TradePeriodID = tick.TradePeriodID;

                        // Fix issue when other trades changes the Low/High the refresh tick keeps the value
                        refreshTick.High = tick.High;
                        refreshTick.Low = tick.Low;
                        refreshTick.Volume = tick.Volume;
                        refreshTick.Close = tick.Close;

                        refreshTick.OpenInterest = tick.OpenInterest;
                        refreshTick.Quantity = tick.Quantity;
                        refreshTick.TotalTradeCount = tick.TotalTradeCount;
                        refreshTick.TradeContracts = tick.TradeContracts;
                        refreshTick.TradeCount = tick.TradeCount;
                    }

                    return;
                }
            }

            _tickQueue.Enqueue(tick);
        }

        private bool TryGetTickDateTime(IDictionary<ChartValues, string> data, out DateTime output)
        {
            output = DateTime.MinValue;

            if (!data.ContainsKey(ChartValues.Date))
            {
                return false;
            }

            var corDate = data[ChartValues.Date];
            if (corDate.IsNull())
            {
                return false;
            }
           
            // Without a Time key, only the date part is parsed, and the time is midnight.
            if (!data.ContainsKey(ChartValues.Time))
            {
                DateTime? convertedDate = this.ConvertToDate(corDate);
                if (convertedDate.HasValue)
                {
                    output = convertedDate.Value;
                    return true;
                }

                return false;
            }
            else
            {
                if (!data[ChartValues.Time].IsNullOrEmpty())
                {
                    // Date and Time are joined with a separator and tried against the full
                    // pattern, then the short pattern. The final fallback reads fixed positions:
                    // characters 0 to 1 are the day, 2 to 3 the month, 4 to 7 the year, 9 to 10
                    // the hour and 11 to 12 the minute. For example, "31122023 1530" gives 31
                    // December 2023 at 15:30.
                    corDate = (string)corDate + InternalUtils.Ⴃ('¿', null, 4, 1637810558) + data[ChartValues.Time];
                }

                DateTime? parsedDate = corDate.ParseFullDateTimePattern();

                if (parsedDate == null)
                {
                    parsedDate = corDate.ParseShortDateTimePattern();
                }

                if (parsedDate == null)
                {
                    // The fallback throws on shorter or non-numeric input, so the null check below
                    // it only matters if a parser returns null. Exceptions propagate to the
                    // callers' catch blocks.
                    int day = int.Parse(corDate.Substring(0, 2));
                    int month = int.Parse(corDate.Substring(2, 2));
                    int year = int.Parse(corDate.Substring(4, 4));
                    int hour = int.Parse(corDate.Substring(9, 2));
                    int minute = int.Parse(corDate.Substring(11, 2));

                    parsedDate = new DateTime(year, month, day, hour, minute, 0);
                }

                if (parsedDate == null)
                {
                    return false;
                }

                output = parsedDate.Value;

                return true;
            }
        }

        /// <summary>
        /// Le intenta hacer parse a la fecha con formato 'ddmmaaaa'
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private DateTime? ConvertToDate(string input)
        {
            var parsedDate = input.ParseShortDatePattern();

            if (parsedDate == null)
            {
                // This fallback expects ddMMyyyy digits. For example, "05032024" gives 5 March
                // 2024. Shorter or non-numeric input throws, and null input is not guarded here.
                int day = int.Parse(input.Substring(0, 2));
                int month = int.Parse(input.Substring(2, 2));
                int year = int.Parse(input.Substring(4, 4));

                parsedDate = new DateTime(year, month, day, 0, 0, 0);
            }

            return parsedDate;
        }

        private void UpdateEventType(IDictionary<ChartValues, string> data, ITick tick)
        {
            // El tipo de dato por defecto es Unknown
            tick.DataType = SeriesDataType.Unknown;
            if (data.ContainsKey(ChartValues.EventType))
            {
                if (!data[ChartValues.EventType].IsNullOrEmpty())
                {
                    // Si viene informado el tipo del evento puede ser trade o Refresh
                    if (data[ChartValues.EventType] == UneditableConverter.Ⴍ('9', 9, 241194873, 8))
                    {
                        tick.DataType = SeriesDataType.Refresh;
                    }
                    else
                    {
                        if (data[ChartValues.EventType] == MarkerCollection.Ⴍ(null, 1943354163, 4, 3))
                        {
                            tick.DataType = SeriesDataType.Trade;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The update numeric values.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <param name="tick">
        /// The tick.
        /// </param>
        private void UpdateNumericValues(IDictionary<ChartValues, string> data, ITick tick)
        {
            double value;

            foreach (var item in data)
            {
                var key = item.Key;

                // Null values are skipped, and values that do not parse as numbers are ignored, so
                // a missing field leaves the tick's default value.
                if (item.Value.IsNull())
                    continue;

                // double.TryParse uses the current culture, so the decimal separator depends on
                // the machine's settings.
                if (double.TryParse(data[key], out value))
                {
                    switch (key)
                    {
                        case ChartValues.Open:
                            tick.Open = value;
                            break;

                        case ChartValues.High:
                            tick.High = value;
                            break;

                        case ChartValues.Low:
                            tick.Low = value;
                            break;

                        case ChartValues.Last:
                            tick.Close = value;
                            break;

                        case ChartValues.Volume:
                            tick.Volume = value;
                            break;

                        case ChartValues.Quantity:
                            tick.Quantity = value;
                            break;
                            
                        case ChartValues.OpenInterest:                            
                            tick.OpenInterest = value;
                            break;

                        case ChartValues.TradedContracts:
                            tick.TradeContracts = value;
                            break;

                        // no se borra para poder hacer simulaciones de tick no es un valor leido del socket
                        case ChartValues.TradeCount:                            
                            // The counts are rounded to the nearest integer. Values outside the
                            // long range throw.
                            tick.TradeCount = Convert.ToInt64(value);
                            break;

                        case ChartValues.TotalTradeCount:
                            tick.TotalTradeCount = Convert.ToInt64(value);
                            break;

                        case ChartValues.Settlement:
                            tick.Settlement = value;
                            break;
                    }
                }
            }
        }

        private void UpdateStringValue(IDictionary<ChartValues, string> data, ITick tick)
        {
            // TradePeriodID is set only from a non-empty TradeIntervalID, otherwise it keeps its
            // previous value.
            if (data.ContainsKey(ChartValues.TradeIntervalID))
            {
                //Is a trade
                if (!data[ChartValues.TradeIntervalID].IsNullOrEmpty())
                {
                    tick.TradePeriodID = data[ChartValues.TradeIntervalID];
                }
            }            
        }
        
        #endregion
    }
}
