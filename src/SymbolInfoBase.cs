using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;


using JalvaDor.Extensions;

namespace JalvaDor
{
    /// <summary>
    /// Stores an instrument ID code, its chart and its SeriesManager and series
    /// </summary>
    public abstract class SymbolInfoBase : ISymbolInfo, ITimerObserver
    {
        private readonly int _decimalPlaces;
        private readonly string _id;
        private int _subscriptionCount;
        private DateTime? _settlementDate;
        private PeriodType _seriesPeriodType;
        private bool _isValidLastSettlement;
        private ISeriesManager _seriesManager;
        private ISeriesBar _currentRawBar;
        private int _referenceCount;
        private EventHandler<SeriesArgs> _seriesReceived;
        private EventHandler<HistoricalDataArgs> _historicalDataReceived;
        private EventHandler<RequestErrorArgs> _seriesRequestError;
        private EventHandler<SeriesManagerChangedEventArgs> _seriesManagerChanged;
        internal ITick _lastTickFormula;
        internal IFormula _formula;
        internal ISymbolInfo _formulaSymbol;
        internal FormulaConfig _formulaConfig;
        internal ConcurrentDictionary<DateTime, ISeriesBar> _originalHistorySeries;
        internal ConcurrentDictionary<DateTime, ISeriesBar> _originalRealTimeSeries;
        internal bool _updatingTick;
        internal bool _updatingChart;
        internal bool _recalculatingFormula;
        internal ITick _lastRecalculationTick;
        internal string _extraInfo;

        #region Ctor

        protected SymbolInfoBase()
        {
            this._seriesPeriodType = PeriodType.Undefined;
            this._isValidLastSettlement = true;
            this.ReferenceCount = 0;

            // The parameterless constructor uses the current UTC tick count as the ID; the chart
            // constructor replaces it with a GUID.
            this._id = DateTime.UtcNow.Ticks.ToString();
            this.Code = string.Empty;
            this._decimalPlaces = 0;
            this.HasTradesOnWeekends = false;
            this.InitialContext = RequestContext.Empty;
            this.TimeOffset = 0;
            // An empty manager is set before any chart exists, so SeriesManager, LastTick and
            // CurrentBar can be read without null checks.
            this._seriesManager = new SeriesManagerEmpty();
            this.CurrentRawBar = SeriesBar.Empty;
            this.CanUpdateInDelayMode = true;
        }

        /// <summary>
        /// The chained constructor runs first and sets defaults; the values below then come from
        /// the chart for this symbol.
        /// </summary>
        protected SymbolInfoBase(string symbol, StockChartX chart) : 
            this()
        {
            this._id = Guid.NewGuid().ToString();
            this.Chart = chart;
            this.Code = symbol;
            this._decimalPlaces = chart.GetDecimalPlaces(symbol);
            this.HasTradesOnWeekends = chart.GetTradesOnWeekend(symbol);
            this.TimeOffset = chart.GetTimeOffset(symbol);
            this.IsDelayMode = chart.IsDelayMode(symbol);

            // Instrument data is read before the manager is chosen; both rely on Chart and Code
            // set just above.
            SetInstrumentData();
            SetSeriesManager();

            // The exchange is read through a generic key lookup on the chart for this code.
            this.ExchangeId = chart.GetSymbolInfo(this.Code, "exchangeid");
        }

        #endregion

        #region ISymbolInfo implementation

        #region Public members

        /// <summary>
        /// Gets the chart where this instrument belongs
        /// </summary>
        public StockChartX Chart { get; private set; }

        /// <summary>
        /// Stores the symbol exchange
        /// </summary>
        public string ExchangeId { get; set; }

        /// <summary>
        /// Gets/sets the symbol history start date
        /// </summary>
        public DateTime? HistoryStartDate { get; set; }

        /// <summary>
        /// Gets the instrument time offset
        /// </summary>
        public int TimeOffset { get; private set; }

        public virtual bool CanConvertDateTimeOffset
        {
            get { return false; }
        }

        /// <summary>
        /// Gets/sets the instrument date convert to.
        /// </summary>
        public int TargetDateTimeOffset { get; set; }

        /// <summary>
        /// Gets/sets the instrument can update in the market in delay mode
        /// </summary>
        public bool CanUpdateInDelayMode { get; set; }

        /// <summary>
        /// Gets the instrument code
        /// </summary>
        public string Code { get; private set; }

        /// <summary>
        /// Gets the decimal places to format prices
        /// </summary>
        public virtual int DecimalPlaces
        {
            get { return _decimalPlaces; }
        }

        /// <summary>
        /// Stores if instrument trades on weekends.
        /// </summary>
        public bool HasTradesOnWeekends { get; private set; }
        
        /// <summary>
        /// Gets the ID for this instance
        /// </summary>
        public virtual string ID
        {
            get { return this._id; }
        }

        /// <summary>
        /// Gets the instrument request context
        /// </summary>
        public RequestContext InitialContext { get; private set; }

        /// <summary>
        /// Indicates if instrument is in Delay Mode
        /// </summary>
        public bool IsDelayMode { get; private set; }

        /// <summary>
        /// Gets if the instrument is empty
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // An instrument with no chart, or with a null or empty code, is empty; Subscribe
                // and Unsubscribe do nothing for it.
                if (this.Chart == null)
                {
                    return true;
                }

                return string.IsNullOrEmpty(this.Code);
            }
        }

        /// <summary>
        /// Indicates if instrument is the main security
        /// </summary>
        public virtual bool IsMain { get { return false; } }

        /// <summary>
        /// Indicates if after the subscription the history request will be mande
        /// </summary>
        public virtual bool RequestHistoryAfterSubscription { get { return false; } }

        /// <summary>
        /// Gets/sets the instrument series manager
        /// </summary>
        public ISeriesManager SeriesManager
        {
            get { return this._seriesManager; }
            set
            {
                // The old manager's handlers are detached first, so bar events from a replaced
                // manager no longer reach ApplyUpdate.
                if (this._seriesManager != null)
                {
                    this._seriesManager.SeriesBarNew -= this.SeriesManager_OnNewSeriesBar;
                    this._seriesManager.SeriesBarUpdate -= this.SeriesManager_OnSeriesBarUpdate;
                    this._seriesManager.SeriesBarClose -= this.SeriesManager_OnSeriesBarClose;
                }

                var old = this._seriesManager;
                this._seriesManager = value;

                // Handlers are attached only when the chart has a defined period type; a manager
                // set before that gets no bar events.
                if (Chart != null && Chart.PeriodType != PeriodType.Undefined)
                {
                    // Removing before adding keeps each handler attached only once, even when the
                    // same manager is assigned again.
                    this._seriesManager.SeriesBarNew -= this.SeriesManager_OnNewSeriesBar;
                    this._seriesManager.SeriesBarUpdate -= this.SeriesManager_OnSeriesBarUpdate;
                    this._seriesManager.SeriesBarClose -= this.SeriesManager_OnSeriesBarClose;
                    this._seriesManager.SeriesBarNew += this.SeriesManager_OnNewSeriesBar;
                    this._seriesManager.SeriesBarUpdate += this.SeriesManager_OnSeriesBarUpdate;
                    this._seriesManager.SeriesBarClose += this.SeriesManager_OnSeriesBarClose;
                }

                // Subscribers are told about every assignment, including one that sets the same
                // manager, and receive both the old and the new instance.
                this.RaiseSeriesManagerChangedEvent(old, this._seriesManager);
            }
        }

        /// <summary>
        /// Gets/sets the number of returned bars when request bar history for Fixing.
        /// </summary>
        public int FixBarPeriodCount
        {
            get { return this.SeriesManager.FixBarPeriodCount; }
            set { this.SeriesManager.FixBarPeriodCount = value; }
        }

        /// <summary>
        /// <c>True</c> if the symbol has to request history bars in order to fix a missing bar.
        /// </summary>
        public bool HasToFixBar
        {
            get { return this.SeriesManager.HasToFixBar; }
            set { this.SeriesManager.HasToFixBar = value; }
        }

        /// <summary>
        /// Gets the last tick processed
        /// </summary>
        public virtual ITick LastTick
        {
            get { return this.SeriesManager.LastTick; }
            protected set { this.SeriesManager.LastTick = value; }
        }

        /// <summary>
        /// Gets the last bar data
        /// </summary>
        public virtual ISeriesBar CurrentBar
        {
            get { return this.SeriesManager.CurrentBar; }
        }

        /// <summary>
        /// Gets/sets a value indicating if is subscribed or not
        /// </summary>
        public bool Subscribed { get; set; }

        private double _formulaLastCloseUsedHistory;

        /// <inheritdoc/>
        public double FormulaLastCloseUsedHistory
        {
            get { return this._formulaLastCloseUsedHistory; }
            set { this._formulaLastCloseUsedHistory = value; }
        }

        /// <summary>
        /// Indicates if actualization
        /// </summary>
        public virtual bool IsRealTimeUpdate
        {
            get { return true; }
        }

        /// <summary>
        /// Gets the instance reference count
        /// </summary>
        public int ReferenceCount
        {
            get { return this._referenceCount; }
            private set { this._referenceCount = value; }
        }

        /// <summary>
        /// Indicates if formula is enabled
        /// </summary>
        public virtual bool IsFormulaEnabled
        {
            get { return false; }
        }

        /// <summary>
        /// Indicates if instrument can process ticks
        /// </summary>
        public virtual bool CanProcessTicks
        {
            // Ticks are processed only when the instrument both allows delay-mode updates and
            // takes real-time updates.
            get { return this.CanUpdateInDelayMode && this.IsRealTimeUpdate; }
        }

        /// <summary>
        /// Gets if has simulated series.
        /// </summary>
        /// <remarks>
        /// This method returns <c>true</c> if the current symbol code is an index converted
        /// from five minute time frame to daily time frame (i.e.: _BMV and _DJI);
        /// historical request will return only the last period for this kind of symbols,
        /// so functionality will fail when it will try to request historical data using a date.
        /// </remarks>
        public bool HasSimulatedSeries
        {
            // Only these two codes are treated as having simulated series.
            get { return this.Code.In("_BMV", "_DJI"); }
        }

        #endregion

        #endregion

        /// <inheritdoc/>
        public System.IDisposable Token { get; set; }

        /// <inheritdoc/>
        public ISeriesBar CurrentRawBar
        {
            get => this._currentRawBar;
            private set => this._currentRawBar = value;
        }

        private int _tradePeriodsTableId;

        /// <inheritdoc/>
        public DateTime? SettlementDate
        {
            get => this._settlementDate;
            set
            {
                // The stored date is replaced whenever it differs from the new value, including
                // when the new value is null.
                if (!this._settlementDate.HasValue || this._settlementDate != value)
                {
                    this._settlementDate = value;
                }
            }
        }

        /// <inheritdoc/>
        public bool IsValidLastSettlement
        {
            get => this._isValidLastSettlement;
        }
        
        public int TradePeriodsTableId => this._tradePeriodsTableId;

        #region Public methods

        /// <summary>
        /// Sets the instrument current raw bar.
        /// </summary>
        /// <param name="bar">The instrument current raw bar.</param>
        public void SetCurrentRawBar(ISeriesBar bar)
        {
            // A clone is stored, so later changes to the caller's bar do not alter the current raw
            // bar.
            CurrentRawBar = (ISeriesBar) bar.Clone();
        }

        /// <summary>
        /// Sets the initial context for this instance
        /// </summary>
        /// <param name="context">The initial context to set</param>
        public void SetInitialContext(RequestContext context)
        {
            // Changing the context also rechecks the manager, which is rebuilt only if it is empty
            // or the chart's period type changed.
            InitialContext = context;
            SetSeriesManager();
        }

        /// <summary>
        /// Resets current instance to it´s initial status
        /// </summary>
        public virtual void Reset()
        {
            // The manager is rechecked first so Reset clears the builder for the chart's current
            // timeframe.
            SetSeriesManager();
            this.SeriesManager.Reset();
        }

        /// <summary>
        /// Tries to get the <see cref="T:JalvaDor.ISeriesBar"/> for a given date.
        /// </summary>
        /// <param name="date">The <see cref="T:System.DateTime"/> to get the corresponding series bar for.</param>
        /// <param name="item">
        /// When this method returns, contains the <see cref="T:JalvaDor.ISeriesBar"/> for the specified <paramref name="date"/> if found; otherwise, <c>null</c>.
        /// </param>
        /// <returns>
        /// <c>True</c> if the <see cref="T:JalvaDor.ISeriesBar"/> with the specified date is found; otherwise <c>False</c>.
        /// </returns>
        /// <remarks>
        /// <para>
        /// If date parameter is <b>Monday</b> and SeriesManager is a <see cref="SeriesManagerWeekly"/>, <b>Friday</b>
        /// series bar for the same week will be returned.
        /// </para>
        /// <para>
        /// If <paramref name="date"/> is the first bar date, so the SeriesManager does not have the previous bar to
        /// return. So this method will return a phantom previous bar.
        /// </para>
        /// </remarks>
        public bool TryGetSeriesBar(DateTime date, out ISeriesBar item)
        {
            return this.SeriesManager.TryGetSeriesBar(date, out item);
        }

        /// <summary>
        /// Process metadata for this instance
        /// </summary>
        /// <param name="data">The dictionary with the metadata</param>
        public virtual void ProcessMetaData(IDictionary<ChartMetadata, string> data)
        {
            if (data == null)
            {
                return;
            }

            string startDate;
            // Only dates in the exact form yyyyMMdd, for example 20240105, are accepted and read
            // as local time; a missing or malformed value leaves HistoryStartDate unchanged.
            if (data.TryGetValue(ChartMetadata.StartDate, out startDate) && DateTime.TryParseExact(startDate, "yyyyMMdd", null, DateTimeStyles.AssumeLocal, out var date))
            {
                this.HistoryStartDate = date;
            }
        }

        public DateTime GetDateTimeOffSet(DateTime date)
        {
            // Uses the chart's offset together with the instrument's TimeOffset, so the chart must
            // still be set.
            return date.GetDateTimeOffSet(this.Chart.AETimeOffset, TimeOffset);
        }
        #endregion

        #region Events

        /// <inheritdoc/>
        public event EventHandler<SeriesArgs> SeriesReceived
        {
            add
            {
                EventHandler<SeriesArgs> handler_001;
                EventHandler<SeriesArgs> handler_002;
                EventHandler<SeriesArgs> handler_003;

                handler_001 = this._seriesReceived;

                // Lock-free add: the combined delegate is stored only if the field still holds the
                // value that was read, and the loop retries when another thread changed it
                // meanwhile.
                do
                {
                    handler_002 = handler_001;
                    handler_003 = (EventHandler<SeriesArgs>)Delegate.Combine(handler_002, value);
                    handler_001 = Interlocked.CompareExchange(ref this._seriesReceived, handler_003, handler_002);
                } while (handler_001 != handler_002);
            }
            remove
            {
                EventHandler<SeriesArgs> handler_001;
                EventHandler<SeriesArgs> handler_002;
                EventHandler<SeriesArgs> handler_003;

                handler_001 = this._seriesReceived;

                // Same compare-and-swap retry as add, with the handler removed instead of
                // combined.
                do
                {
                    handler_002 = handler_001;
                    handler_003 = (EventHandler<SeriesArgs>)Delegate.Remove(handler_002, value);
                    handler_001 = Interlocked.CompareExchange(ref this._seriesReceived, handler_003, handler_002);
                } while (handler_001 != handler_002);
            }
        }

        /// <inheritdoc/>
        public event EventHandler<HistoricalDataArgs> HistoricalDataReceived
        {
            add
            {
                EventHandler<HistoricalDataArgs> handler_001;
                EventHandler<HistoricalDataArgs> handler_002;
                EventHandler<HistoricalDataArgs> handler_003;

                handler_001 = this._historicalDataReceived;

                do
                {
                    handler_002 = handler_001;
                    handler_003 = (EventHandler<HistoricalDataArgs>)Delegate.Combine(handler_002, value);
                    
                    handler_001 =
                        Interlocked.CompareExchange(ref this._historicalDataReceived, handler_003, handler_002);
                } while (handler_001 != handler_002);
            }
            remove
            {
                EventHandler<HistoricalDataArgs> handler_001;
                EventHandler<HistoricalDataArgs> handler_002;
                EventHandler<HistoricalDataArgs> handler_003;
                handler_001 = this._historicalDataReceived;

                do
                {
                    handler_002 = handler_001;
                    handler_003 = (EventHandler<HistoricalDataArgs>)Delegate.Remove(handler_002, value);
                    
                    handler_001 =
                        Interlocked.CompareExchange(ref this._historicalDataReceived, handler_003, handler_002);
                } while (handler_001 != handler_002);
            }
        }

        /// <inheritdoc/>
        public event EventHandler<RequestErrorArgs> SeriesRequestError
        {
            add
            {
                EventHandler<RequestErrorArgs> handler_001;
                EventHandler<RequestErrorArgs> handler_002;
                EventHandler<RequestErrorArgs> handler_003;

                handler_001 = this._seriesRequestError;

                do
                {
                    handler_002 = handler_001;
                    handler_003 = (EventHandler<RequestErrorArgs>)Delegate.Combine(handler_002, value);
                    
                    handler_001 =
                        Interlocked.CompareExchange(ref this._seriesRequestError, handler_003, handler_002);
                } while (handler_001 != handler_002);
            }
            remove
            {
                EventHandler<RequestErrorArgs> handler_001;
                EventHandler<RequestErrorArgs> handler_002;
                EventHandler<RequestErrorArgs> handler_003;

                handler_001 = this._seriesRequestError;

                do
                {
                    handler_002 = handler_001;
                    handler_003 = (EventHandler<RequestErrorArgs>)Delegate.Remove(handler_002, value);
                    handler_001 =
                        Interlocked.CompareExchange(ref this._seriesRequestError, handler_003, handler_002);
                } while (handler_001 != handler_002);
            }
        }

        /// <inheritdoc/>
        public event EventHandler<SeriesManagerChangedEventArgs> SeriesManagerChanged
        {
            add
            {
                EventHandler<SeriesManagerChangedEventArgs> handler_001;
                EventHandler<SeriesManagerChangedEventArgs> handler_002;
                EventHandler<SeriesManagerChangedEventArgs> handler_003;
                handler_001 = this._seriesManagerChanged;

                do
                {
                    handler_002 = handler_001;
                    handler_003 = (EventHandler<SeriesManagerChangedEventArgs>)Delegate.Combine(handler_002, value);
                    
                    handler_001 = Interlocked.CompareExchange(ref this._seriesManagerChanged, handler_003, handler_002);
                } while (handler_001 != handler_002);
            }
            remove
            {
                EventHandler<SeriesManagerChangedEventArgs> handler_001;
                EventHandler<SeriesManagerChangedEventArgs> handler_002;
                EventHandler<SeriesManagerChangedEventArgs> handler_003;
                handler_001 = this._seriesManagerChanged;

                do
                {
                    handler_002 = handler_001;
                    handler_003 = (EventHandler<SeriesManagerChangedEventArgs>)Delegate.Remove(handler_002, value);
                    handler_001 = Interlocked.CompareExchange(ref this._seriesManagerChanged, handler_003, handler_002);
                } while (handler_001 != handler_002);
            }
        }

        #endregion
        #region Event raisers

        /// <summary>
        /// Raises the event <see cref="SeriesReceived"/>
        /// </summary>
        /// <param name="contextID">The context identifier.</param>
        /// <param name="series">The series.</param>
        public void RaiseSeriesReceivedEvent(string contextID, IList<ISeriesBar> series)
        {
            // The handler is copied to a local first, so a concurrent remove between the null
            // check and the call cannot leave a null delegate to invoke.
            var SerieEvent_001 = this._seriesReceived;

            if (SerieEvent_001 == null)
            {
                return;
            }

            var args = new SeriesArgs(contextID, series);
            SerieEvent_001(this, args);
        }

        /// <summary>
        /// Raises the event <see cref="HistoricalDataReceived"/>
        /// </summary>
        /// <param name="contextID">The context identifier.</param>
        /// <param name="requestDate">The requested date.</param>
        /// <param name="date">The received date.</param>
        /// <param name="value">The value.</param>
        public void RaiseHistoricalDataReceivedEvent(string contextID, DateTime requestDate, DateTime date,
                                                     double value)
        {
            // The field is read twice here, once for the check and once for the call.
            if (this._historicalDataReceived == null)
            {
                return;
            }

            this._historicalDataReceived(this, new HistoricalDataArgs(contextID, requestDate, date, value));
        }

        /// <summary>
        /// Raises the event <see cref="SeriesRequestError"/>
        /// </summary>
        /// <param name="contextID">The context identifier.</param>
        /// <param name="errorCode">The error code.</param>
        /// <param name="errorMsg">The error message.</param>
        public void RaiseSeriesRequestErrorEvent(string contextID, string errorCode, string errorMsg)
        {
            var handler = this._seriesRequestError;

            if (handler == null)
            {
                return;
            }

            var args = new RequestErrorArgs(contextID, errorCode, errorMsg);
            handler(this, args);
        }

        /// <summary>
        /// Raises the event <see cref="SeriesManagerChanged"/>.
        /// </summary>
        /// <param name="refOld">The old reference.</param>
        /// <param name="refNew">The new reference.</param>
        public void RaiseSeriesManagerChangedEvent(ISeriesManager refOld, ISeriesManager refNew)
        {
            var handler = this._seriesManagerChanged;

            if (handler == null)
            {
                return;
            }

            var args = new SeriesManagerChangedEventArgs(refOld, refNew);
            handler(this, args);
        }

        #endregion

        #region Subscribe/Unsubscribe

        /// <summary>
        /// Subscribes this instance
        /// </summary>
        public virtual void Subscribe()
        {
            if (this.IsEmpty || !this.IsRealTimeUpdate)
            {
                return;
            }

            // The counter lets several users share one real-time subscription: only the first
            // call, taking the count from 0 to 1, subscribes on the chart.
            this._subscriptionCount++;

            if (this._subscriptionCount != 1)
            {
                return;
            }

            Subscribed = true;
            Chart.SubscribeSymbol(this);
        }

        /// <summary>
        /// Unsubscribes this instance
        /// </summary>
        /// <param name="force">
        /// <c>True</c> to force unsubscription, otherwise it decrements subscription counter,
        /// if subscription counter reaches zero, it then unsubscribes
        /// </param>
        /// <returns>
        /// Returns <c>True</c> if instance was unsubscribed, otherwise <c>False</c>
        /// </returns>
        public virtual bool Unsubscribe(bool force = false)
        {
            if (IsEmpty)
            {
                return false;
            }

            // Instruments without real-time updates never changed the counter in Subscribe, so it
            // is left untouched here and the current flag decides the result.
            if (!IsRealTimeUpdate)
            {
                return !Subscribed;
            }

            this._subscriptionCount--;

            // With force the chart unsubscribes even while other users still hold the
            // subscription, and the count is reset so the flag is cleared below.
            if (this._subscriptionCount == 0 || force)
            {
                Chart.UnsubscribeSymbol(this);
                this._subscriptionCount = 0;
            }

            // The count is clamped at zero, so extra Unsubscribe calls cannot leave a negative
            // count that would stop the next Subscribe from reaching 1.
            if (this._subscriptionCount <= 0)
            {
                this._subscriptionCount = 0;
                Subscribed = false;
            }

            // Returns true when the instrument is no longer subscribed.
            return !Subscribed;
        }

        #endregion

        /// <summary>
        /// Adds one reference count
        /// </summary>
        public void AddReference()
        {
            // The reference count is a plain increment with no bound or locking; callers pair it
            // with RemoveReference.
            ReferenceCount++;
        }

        /// <summary>
        /// Removes one reference count
        /// </summary>
        public void RemoveReference()
        {
            ReferenceCount--;
        }

        /// <summary>
        /// Applies the symbol formula to the last tick
        /// </summary>
        /// <param name="tick">The last tick</param>
        /// <returns>The result calculation of the symbol formula</returns>
        public virtual ITick ApplyFormula(ITick tick)
        {
            // The base instrument has no formula, so the tick is returned unchanged.
            return tick;
        }

        /// <summary>
        /// Destroys this instance and frees resources
        /// </summary>
        public virtual void Destroy()
        {
            // Each handler is removed through the event accessor, so the same compare-and-swap
            // path is used and the field ends up null.
            if (this._seriesManagerChanged != null)
            {
                var handlers = this._seriesManagerChanged.GetInvocationList();

                for (int i = 0; i < handlers.Length; i++)
                {
                    this.SeriesManagerChanged -= (EventHandler<SeriesManagerChangedEventArgs>)handlers[i];
                }
            }

            if (this._seriesReceived != null)
            {
                var handlers = this._seriesReceived.GetInvocationList();

                for (int i = 0; i < handlers.Length; i++)
                {
                    this.SeriesReceived -= (EventHandler<SeriesArgs>)handlers[i];
                }
            }

            if (this._seriesRequestError != null)
            {
                var handlers = this._seriesRequestError.GetInvocationList();

                for (int i = 0; i < handlers.Length; i++)
                {
                    this.SeriesRequestError -= (EventHandler<RequestErrorArgs>)handlers[i];
                }
            }

            // The manager's bar events are detached before the reference is dropped, so it cannot
            // call back into this instance afterwards.
            this._seriesManager.SeriesBarNew -= this.SeriesManager_OnNewSeriesBar;
            this._seriesManager.SeriesBarUpdate -= this.SeriesManager_OnSeriesBarUpdate;
            this._seriesManager.SeriesBarClose -= this.SeriesManager_OnSeriesBarClose;
            // After this the manager and chart are null; LastTick, CurrentBar and anything that
            // reads the chart will fail on this instance.
            this._seriesManager = null;

            this.Chart = null;
        }

        /// <summary>
        /// Updates the last bar HH and LL and close when receives the timer event
        /// </summary>
        public virtual void TimeElapsed()
        {
        }

        /// <summary>
        /// Refreshes whether the last settlement is still valid for the given last tick date
        /// </summary>
        /// <param name="lastTickDate">The date of the last tick</param>
        public void RefreshSettlementState(DateTime lastTickDate)
        {
            bool isValid = true;

            // The check runs only when a settlement date is known and the tick date is past
            // DateTime.MinValue; otherwise the settlement stays valid, so an unset tick date never
            // marks it stale.
            if (this._settlementDate.HasValue && lastTickDate.Ticks > DateTime.MinValue.Ticks)
            {
                // Only Daily, Weekly and Monthly charts compare dates; for any other period type
                // the settlement is always reported as valid.
                switch (this.Chart.PeriodType)
                {
                    case PeriodType.Daily:
                        isValid = this._settlementDate.Value.Date.Ticks == lastTickDate.Date.Ticks;
                        break;
                    case PeriodType.Weekly:
                        // Both dates are moved to the start of their week, so a settlement on
                        // Monday and a tick on Thursday of that same week count as valid.
                        isValid = this._settlementDate.Value.Date.StartOfWeek().Ticks == lastTickDate.Date.StartOfWeek().Ticks;
                        break;
                    case PeriodType.Monthly:
                        // Only the month number is compared here, so a settlement in March and a
                        // tick in any March give the same result.
                        isValid = this._settlementDate.Value.Month == lastTickDate.Date.Month;
                        break;
                }
            }

            // The result is stored for IsValidLastSettlement to read; it is recomputed only when
            // this method is called.
            this._isValidLastSettlement = isValid;
        }

        protected void SetInstrumentData()
        {
            if (!string.IsNullOrEmpty(Code))
            {
                // A missing or non-numeric table ID leaves the value at zero, since TryParse
                // writes zero on failure.
                int.TryParse(this.Chart.GetTradePeriodsTableId(this.Code), out this._tradePeriodsTableId);
            }
        }

        private void SetSeriesManager()
        {
            // Without a chart there is no period type to choose from, so an empty manager is used.
            if (this.Chart == null)
            {
                SeriesManager = new SeriesManagerEmpty();
                return;
            }

            // When the chart has a valid formula setup, the manager is first replaced with an
            // empty one, which makes the next check fail and forces a fresh manager for the period
            // type.
            if (Chart.FormulaConfig.IsValid)
            {
                SeriesManager = new SeriesManagerEmpty();
            }

            // If a real manager already exists for the chart's current period type, it is kept, so
            // repeated calls do not drop bars that were already built.
            if (!SeriesManager.IsEmpty && this._seriesPeriodType == Chart.PeriodType)
            {
                return;
            }

            // The period type is recorded before the manager is built, so the next call can tell
            // whether the chart's timeframe changed.
            this._seriesPeriodType = Chart.PeriodType;
            PeriodType seriesPeriodType = Chart.PeriodType;

            // An Undefined period leaves the instrument with an empty manager; the SeriesManager
            // setter also skips event wiring in this case.
            if (seriesPeriodType == PeriodType.Undefined)
            {
                SeriesManager = new SeriesManagerEmpty();
                return;
            }

            switch (seriesPeriodType)
            {
                case PeriodType.Daily:
                    SeriesManager = new SeriesManagerDaily(this);
                    break;
                case PeriodType.Weekly:
                    SeriesManager = new SeriesManagerWeekly(this);
                    break;
                case PeriodType.Monthly:
                    SeriesManager = new SeriesManagerMonthly(this);
                    break;
                // Every period type other than Daily, Weekly and Monthly, including intraday ones,
                // gets the intraday builder.
                default:
                    SeriesManager = new SeriesManagerIntraDay(this);
                    break;
            }
        }

        #region Serie manager event raisers

        /// <summary>
        /// Handles the OnSeriesBarClose event of the SeriesManager control
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The EventArgs into the event</param>
        private void SeriesManager_OnSeriesBarClose(object sender, SeriesBarEventArgs e)
        {
            // All three manager events lead to ApplyUpdate, told apart only by the event type
            // passed.
            ApplyUpdate(e.SeriesBar, e.Tick, SeriesUpdateEventType.Close);
        }

        /// <summary>
        /// Handles the OnSeriesBarUpdate event of the SeriesManager control
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The EventArgs into the event</param>
        private void SeriesManager_OnSeriesBarUpdate(object sender, SeriesBarEventArgs e)
        {
            ApplyUpdate(e.SeriesBar, e.Tick, SeriesUpdateEventType.Update);
        }

        /// <summary>
        /// Handles the OnNewSeriesBar event of the SeriesManager control
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The EventArgs into the event</param>
        private void SeriesManager_OnNewSeriesBar(object sender, SeriesBarEventArgs e)
        {
            this.ApplyUpdate(e.SeriesBar, e.Tick, SeriesUpdateEventType.New);
        }

        /// <summary>
        /// Each derived instrument decides how a new, updated or closed bar and its tick are
        /// applied.
        /// </summary>
        public abstract void ApplyUpdate(ISeriesBar bar, ITick tick, SeriesUpdateEventType eventType);

        #endregion
    }
}
