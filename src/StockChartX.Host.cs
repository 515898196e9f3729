using System;

namespace JalvaDor
{
    /// <summary>
    /// What the chart asks of its host program and tells it.
    /// </summary>
    public partial class StockChartX
    {
        /// <summary>
        /// A request for bars (<see cref="RequestSeries"/>). The host answers through the requesting
        /// symbol's manager, <c>e.Value.Symbol.SeriesManager</c>: OnReceiveSeries(e.Value.ID, rows,
        /// metadata) or OnReceiveSeriesError; a HistoricalData request through OnHistoricalData.
        /// </summary>
        public event EventHandler<EventArgs<RequestContext>> SeriesRequested;

        /// <summary>
        /// The host starts sending the symbol's live values to <c>e.Value.SeriesManager.Update(values)</c>.
        /// </summary>
        public event EventHandler<EventArgs<ISymbolInfo>> SymbolSubscribed;

        /// <summary>
        /// The host stops sending the symbol's live values.
        /// </summary>
        public event EventHandler<EventArgs<ISymbolInfo>> SymbolUnsubscribed;

        /// <summary>
        /// The chart asks for a fact about an instrument (<see cref="GetSymbolInfo"/>).
        /// </summary>
        public event EventHandler<SymbolInfoRequestEventArgs> SymbolInfoRequested;

        public event EventHandler<SeriesBarEventArgs> SeriesBarOpen;

        public event EventHandler<SeriesBarEventArgs> SeriesBarUpdate;

        public event EventHandler<SeriesBarEventArgs> SeriesBarClose;

        /// <summary>
        /// The host platform's offset from UTC in minutes; the local one unless the host sets it.
        /// </summary>
        public int AETimeOffset { get; set; }

        /// <summary>
        /// The host platform's current time.
        /// </summary>
        public DateTime AECurrentDateTime
        {
            get { return DateTime.UtcNow.AddMinutes(AETimeOffset); }
        }

        /// <summary>
        /// The host's answer to <see cref="SymbolInfoRequested"/>; null when it gives none.
        /// </summary>
        public string GetSymbolInfo(string code, string key)
        {
            var args = new SymbolInfoRequestEventArgs(code, key);
            var handler = SymbolInfoRequested;
            if (handler != null)
            {
                handler(this, args);
            }

            return args.Value;
        }

        public int GetDecimalPlaces(string code)
        {
            int value;
            return int.TryParse(GetSymbolInfo(code, "decimalplaces"), out value) ? value : 2;
        }

        public bool GetTradesOnWeekend(string code)
        {
            bool value;
            return bool.TryParse(GetSymbolInfo(code, "tradesonweekend"), out value) && value;
        }

        /// <summary>
        /// The instrument's offset from UTC in minutes; the platform's unless the host gives one.
        /// </summary>
        public int GetTimeOffset(string code)
        {
            int value;
            return int.TryParse(GetSymbolInfo(code, "timeoffset"), out value) ? value : AETimeOffset;
        }

        public bool IsDelayMode(string code)
        {
            bool value;
            return bool.TryParse(GetSymbolInfo(code, "delaymode"), out value) && value;
        }

        public string GetTradePeriodsTableId(string code)
        {
            return GetSymbolInfo(code, "tradeperiodstableid");
        }

        public bool IsValidSymbolCode(string code)
        {
            return !string.IsNullOrWhiteSpace(code);
        }

        public void FireSeriesBarOpenEvent(ISymbolInfo symbol)
        {
            RaiseSeriesBarEvent(SeriesBarOpen, symbol);
        }

        public void FireSeriesBarUpdateEvent(ISymbolInfo symbol)
        {
            RaiseSeriesBarEvent(SeriesBarUpdate, symbol);
        }

        public void FireSeriesBarCloseEvent(ISymbolInfo symbol)
        {
            RaiseSeriesBarEvent(SeriesBarClose, symbol);
        }

        private void RaiseSeriesBarEvent(EventHandler<SeriesBarEventArgs> handler, ISymbolInfo symbol)
        {
            if (handler != null)
            {
                handler(this, new SeriesBarEventArgs(symbol, symbol.CurrentBar, symbol.LastTick));
            }
        }
    }
}
