using JalvaDor.PaintObjects;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;

namespace JalvaDor
{
    /// <summary>
    /// An ISymbolInfo that stands for no symbol. IsEmpty is always true. It never subscribes,
    /// counts references, converts times or applies formulas, and most of its methods do nothing.
    /// Only the settable properties and the four events keep any state.
    /// </summary>
    public class SymbolInfoEmpty : ISymbolInfo, ITimerObserver
    {
        /// <summary>
        /// Chart, HistoryStartDate, DecimalPlaces, SeriesManager, Subscribed and several other
        /// properties live in this object. It also holds the handler lists of three of the four
        /// events.
        /// </summary>
        private ShapeHelper.Ⴈ state = new ShapeHelper.Ⴈ();
        private EventHandler<RequestErrorArgs> seriesRequestError;
        private int timeOffset;
        private int targetDateTimeOffset;
        private bool hasTradesOnWeekends;
        private string id;
        private double formulaLastCloseUsedHistory;
        private IDisposable token;

        public StockChartX Chart
        {
            get => state.nq;
            private set => state.nq = value;
        }

        public DateTime? HistoryStartDate
        {
            get => state.Ⴀ;
            set => state.Ⴀ = value;
        }

        public int TimeOffset
        {
            get => timeOffset;
            private set => timeOffset = value;
        }

        public int TargetDateTimeOffset
        {
            get => targetDateTimeOffset;
            set => targetDateTimeOffset = value;
        }

        public bool CanUpdateInDelayMode
        {
            get => state.Ⴗ;
            set => state.Ⴗ = value;
        }

        /// <summary>
        /// Code, LastTick, CurrentBar, CurrentRawBar and InitialContext always return fixed empty
        /// values, whatever has been set or applied.
        /// </summary>
        public string Code
        {
            get => string.Empty;
        }

        public int DecimalPlaces
        {
            get => state.Ⴐ;
            private set => state.Ⴐ = value;
        }

        public bool HasTradesOnWeekends
        {
            get => hasTradesOnWeekends;
            private set => hasTradesOnWeekends = value;
        }

        public string ID
        {
            get => id;
            private set => id = value;
        }

        public RequestContext InitialContext
        {
            get => RequestContext.Empty;
        }

        public bool IsDelayMode
        {
            get => false;
        }

        public bool IsEmpty
        {
            get => true;
        }

        public bool IsMain
        {
            get => false;
        }

        public ITick LastTick
        {
            get => Tick.Empty;
        }

        public ISeriesBar CurrentBar
        {
            get => SeriesBar.Empty;
        }

        public bool RequestHistoryAfterSubscription
        {
            get => false;
        }

        public ISeriesManager SeriesManager
        {
            get => state.Ⴍ;
            set => state.Ⴍ = value;
        }

        public bool CanConvertDateTimeOffset
        {
            get => false;
        }

        public double FormulaLastCloseUsedHistory
        {
            get => formulaLastCloseUsedHistory;
            set => formulaLastCloseUsedHistory = value;
        }

        public bool Subscribed
        {
            get => state.Ⴓ;
            set => state.Ⴓ = value;
        }

        public bool IsRealTimeUpdate
        {
            get => false;
        }

        /// <summary>
        /// Always 0, because AddReference and RemoveReference do nothing.
        /// </summary>
        public int ReferenceCount
        {
            get => 0;
        }

        public bool IsFormulaEnabled
        {
            get => false;
        }

        public bool CanProcessTicks
        {
            get => false;
        }

        public bool HasSimulatedSeries
        {
            get => true;
        }

        public IDisposable Token
        {
            get => token;
            set => token = value;
        }

        public DateTime? SettlementDate
        {
            get => state.Ⴜ;
            set => state.Ⴜ = value;
        }

        public bool IsValidLastSettlement
        {
            get => true;
        }

        public ISeriesBar CurrentRawBar
        {
            get => SeriesBar.Empty;
        }

        public int TradePeriodsTableId
        {
            get => 0;
        }

        public string ExchangeId
        {
            get => state.ႣႥ;
            set => state.ႣႥ = value;
        }

        /// <summary>
        /// Lock-free subscription. The loop retries the combine whenever another thread replaced
        /// the handler list between the read and the CompareExchange, so no concurrent add or
        /// remove is lost.
        /// </summary>
        public event EventHandler<SeriesArgs> SeriesReceived
        {
            add
            {
                EventHandler<SeriesArgs> original = state.Ⴅ;
                EventHandler<SeriesArgs> comparand;
                do
                {
                    comparand = original;
                    EventHandler<SeriesArgs> combined = (EventHandler<SeriesArgs>)Delegate.Combine(comparand, (Delegate)value);
                    original = Interlocked.CompareExchange(ref state.Ⴅ, combined, comparand);
                }
                while (original != comparand);
            }
            // Removing a handler that was never added leaves the list as it is, and the loop ends
            // after one pass.
            remove
            {
                EventHandler<SeriesArgs> original = state.Ⴅ;
                EventHandler<SeriesArgs> comparand;
                do
                {
                    comparand = original;
                    EventHandler<SeriesArgs> removed = (EventHandler<SeriesArgs>)Delegate.Remove(comparand, (Delegate)value);
                    original = Interlocked.CompareExchange(ref state.Ⴅ, removed, comparand);
                }
                while (original != comparand);
            }
        }

        public event EventHandler<HistoricalDataArgs> HistoricalDataReceived
        {
            add
            {
                EventHandler<HistoricalDataArgs> original = state.Ⴃ;
                EventHandler<HistoricalDataArgs> comparand;
                do
                {
                    comparand = original;
                    EventHandler<HistoricalDataArgs> combined = (EventHandler<HistoricalDataArgs>)Delegate.Combine(comparand, (Delegate)value);
                    original = Interlocked.CompareExchange(ref state.Ⴃ, combined, comparand);
                }
                while (original != comparand);
            }
            remove
            {
                EventHandler<HistoricalDataArgs> original = state.Ⴃ;
                EventHandler<HistoricalDataArgs> comparand;
                do
                {
                    comparand = original;
                    EventHandler<HistoricalDataArgs> removed = (EventHandler<HistoricalDataArgs>)Delegate.Remove(comparand, (Delegate)value);
                    original = Interlocked.CompareExchange(ref state.Ⴃ, removed, comparand);
                }
                while (original != comparand);
            }
        }

        /// <summary>
        /// Unlike the other three events, this one keeps its handlers in a field of this class.
        /// </summary>
        public event EventHandler<RequestErrorArgs> SeriesRequestError
        {
            add
            {
                EventHandler<RequestErrorArgs> original = seriesRequestError;
                EventHandler<RequestErrorArgs> comparand;
                do
                {
                    comparand = original;
                    EventHandler<RequestErrorArgs> combined = (EventHandler<RequestErrorArgs>)Delegate.Combine(comparand, (Delegate)value);
                    original = Interlocked.CompareExchange(ref seriesRequestError, combined, comparand);
                }
                while (original != comparand);
            }
            remove
            {
                EventHandler<RequestErrorArgs> original = seriesRequestError;
                EventHandler<RequestErrorArgs> comparand;
                do
                {
                    comparand = original;
                    EventHandler<RequestErrorArgs> removed = (EventHandler<RequestErrorArgs>)Delegate.Remove(comparand, (Delegate)value);
                    original = Interlocked.CompareExchange(ref seriesRequestError, removed, comparand);
                }
                while (original != comparand);
            }
        }

        public event EventHandler<SeriesManagerChangedEventArgs> SeriesManagerChanged
        {
            add
            {
                EventHandler<SeriesManagerChangedEventArgs> original = state.Ⴄ;
                EventHandler<SeriesManagerChangedEventArgs> comparand;
                do
                {
                    comparand = original;
                    EventHandler<SeriesManagerChangedEventArgs> combined = (EventHandler<SeriesManagerChangedEventArgs>)Delegate.Combine(comparand, (Delegate)value);
                    original = Interlocked.CompareExchange(ref state.Ⴄ, combined, comparand);
                }
                while (original != comparand);
            }
            remove
            {
                EventHandler<SeriesManagerChangedEventArgs> original = state.Ⴄ;
                EventHandler<SeriesManagerChangedEventArgs> comparand;
                do
                {
                    comparand = original;
                    EventHandler<SeriesManagerChangedEventArgs> removed = (EventHandler<SeriesManagerChangedEventArgs>)Delegate.Remove(comparand, (Delegate)value);
                    original = Interlocked.CompareExchange(ref state.Ⴄ, removed, comparand);
                }
                while (original != comparand);
            }
        }

        /// <summary>
        /// ID is assigned only here. Its setter is private and nothing else in the class writes it.
        /// </summary>
        public SymbolInfoEmpty()
        {
            this.ID = TabFibonacciChannelAppearance.Ⴍ(356, 268).ToString();
        }

        public void ProcessMetaData(IDictionary<ChartMetadata, string> data)
        {
        }

        public void SetInitialContext(RequestContext context)
        {
        }

        public void ApplyUpdate(ISeriesBar bar, ITick tick, SeriesUpdateEventType eventType)
        {
        }

        /// <summary>
        /// Returns the date unchanged, in line with CanConvertDateTimeOffset being false.
        /// </summary>
        public DateTime GetDateTimeOffSet(DateTime date)
        {
            return date;
        }

        /// <summary>
        /// The arguments are ignored. Handlers always get this object as sender and
        /// SeriesArgs.Empty, and nothing is raised when no handler is attached.
        /// </summary>
        public void RaiseSeriesReceivedEvent(string contextID, IList<ISeriesBar> series)
        {
            if (this.state.Ⴅ == null)
                return;
            this.state.Ⴅ((object)this, SeriesArgs.Empty);
        }

        public void RaiseHistoricalDataReceivedEvent(string contextID, DateTime requestDate, DateTime date, double value)
        {
            if (this.state.Ⴃ == null)
                return;
            this.state.Ⴃ((object)this, HistoricalDataArgs.Empty);
        }

        /// <summary>
        /// The error code and message are dropped, so subscribers see only RequestErrorArgs.Empty.
        /// </summary>
        public void RaiseSeriesRequestErrorEvent(string contextID, string errorCode, string errorMsg)
        {
            if (this.seriesRequestError == null)
                return;
            this.seriesRequestError((object)this, RequestErrorArgs.Empty);
        }

        public void RaiseSeriesManagerChangedEvent(ISeriesManager refOld, ISeriesManager refNew)
        {
            if (this.state.Ⴄ == null)
                return;
            this.state.Ⴄ((object)this, SeriesManagerChangedEventArgs.Empty);
        }

        public void Subscribe()
        {
        }

        /// <summary>
        /// Returns false whatever force is.
        /// </summary>
        public bool Unsubscribe(bool force = false)
        {
            return false;
        }

        public void AddReference()
        {
        }

        public void RemoveReference()
        {
        }

        /// <summary>
        /// Returns null rather than the tick, so callers have to handle a null result.
        /// </summary>
        public ITick ApplyFormula(ITick tick)
        {
            return null;
        }

        public void Destroy()
        {
        }

        /// <summary>
        /// The ITimerObserver callback has nothing to refresh here.
        /// </summary>
        public void TimeElapsed()
        {
        }

        public void RefreshSettlementState(DateTime lastTickDate)
        {
        }

        public void Reset()
        {
        }

        public void SetCurrentRawBar(ISeriesBar bar)
        {
        }

        /// <summary>
        /// Returns the calendar's ShowToday setting. The calendar must not be null.
        /// </summary>
        internal static bool GetShowToday<TCalendar>(TCalendar calendar) where TCalendar : System.Windows.Forms.MonthCalendar
        {
            return calendar.ShowToday;
        }

        internal static void SetPenWidth(Pen pen, float width)
        {
            pen.Width = width;
        }

        /// <summary>
        /// The text is cast through object to string. A non-null TText that is not a string throws
        /// InvalidCastException.
        /// </summary>
        internal static void SetCommandText<TText, TCommand>(TCommand command, TText text) where TText : class where TCommand : System.Windows.Input.RoutedUICommand
        {
            command.Text = (string)(object)text;
        }

        /// <summary>
        /// Pairs a ZigZag type with a date. Until assigned, the fields hold the enum's default and
        /// DateTime.MinValue.
        /// </summary>
        internal sealed class ZigZagState
        {
            internal Indicators.ZigZag.ZigZagType Type;
            internal DateTime Date;

            internal ZigZagState()
            {
            }
        }
    }
}
