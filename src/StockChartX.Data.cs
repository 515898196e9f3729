using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace JalvaDor
{
    /// <summary>
    /// Symbols, their requests and the records their bars make.
    /// </summary>
    public partial class StockChartX
    {
        /// <summary>
        /// Its name is the PropertyChanged name raised when the formula settings change.
        /// </summary>
        public static readonly DependencyProperty FormulaConfigChangedProperty =
            DependencyProperty.Register("FormulaConfigChanged", typeof(bool), typeof(StockChartX));

        private static readonly SeriesTypeOHLC[] MainSeriesTypes =
            { SeriesTypeOHLC.Open, SeriesTypeOHLC.High, SeriesTypeOHLC.Low, SeriesTypeOHLC.Close, SeriesTypeOHLC.Volume };

        private static ISymbolInfo _emptySymbolInfo;
        private readonly ConcurrentDictionary<string, RequestContext> _requestContexts = new ConcurrentDictionary<string, RequestContext>();
        private readonly SymbolCollection _subscribedSymbols = new SymbolCollection();
        private readonly List<ISymbolInfo> _addedSymbols = new List<ISymbolInfo>();
        private ISymbolInfo _mainSymbol;
        private DateTime? _startDateRequest;

        public static ISymbolInfo EmptySymbolInfo
        {
            get { return _emptySymbolInfo ?? (_emptySymbolInfo = new SymbolInfoEmpty()); }
        }

        public ISymbolInfo MainSymbol
        {
            get { return _mainSymbol ?? EmptySymbolInfo; }
        }

        /// <summary>
        /// The main symbol's closes: the chart's time axis.
        /// </summary>
        public Series MainSeries
        {
            get { return GetSeries(MainSymbol, SeriesTypeOHLC.Close); }
        }

        public int RecordCount
        {
            get { return MainSeries == null ? 0 : MainSeries.RecordCount; }
        }

        public bool IsDataLoaded { get; private set; }

        /// <summary>
        /// True while the main symbol's received bars are being put into its series.
        /// </summary>
        public bool IsProcessingReceivedSeries { get; private set; }

        public bool IsLoadedWithNoData
        {
            get { return IsDataLoaded && RecordCount == 0; }
        }

        public FormulaConfig FormulaConfig { get; private set; }

        /// <summary>
        /// The first date the main symbol's bars are requested from; a year back unless set.
        /// </summary>
        public DateTime StartDateRequest
        {
            get { return _startDateRequest ?? AECurrentDateTime.Date.AddYears(-1); }
            set { _startDateRequest = value; }
        }

        /// <summary>
        /// Whether the strike price that live values carry is shown with the symbol.
        /// </summary>
        public bool ShowStrikePrice { get; set; } = true;

        /// <summary>
        /// The main symbol as the toolbar shows it: its code, and the strike price when shown.
        /// </summary>
        public string SymbolDescription { get; private set; }

        /// <summary>
        /// Whether after-market quotes update the bars, where the chart takes them
        /// (<see cref="HasAfterMarketQuoteUpdate"/>).
        /// </summary>
        public bool AfterMarketQuoteUpdate { get; set; }

        /// <summary>
        /// After-market quotes reach the day's bar on charts of a day or longer; intraday bars follow
        /// the trade periods instead.
        /// </summary>
        public bool HasAfterMarketQuoteUpdate()
        {
            return HasAfterMarketQuoteUpdate(PeriodType);
        }

        public bool HasAfterMarketQuoteUpdate(PeriodType periodType)
        {
            return periodType.IsDaily();
        }

        /// <summary>
        /// Shows <paramref name="code"/>: the old main symbol and its series go, the new one gets its
        /// open, high, low, close and volume series on the main panel and is subscribed; its first
        /// live value asks for its bars (SeriesManagerBase.Update).
        /// </summary>
        public void ChangeMainSymbol(string code)
        {
            var old = MainSymbol;
            if (!old.IsEmpty)
            {
                old.SeriesReceived -= OnMainSeriesReceived;
                old.Unsubscribe(true);
                RemoveSeries(old);
                old.Destroy();
            }

            IsDataLoaded = false;
            Status = ChartStatus.Building;
            var symbol = new SymbolInfoMain(code, this);
            _mainSymbol = symbol;
            foreach (var type in MainSeriesTypes)
            {
                AddSeries(symbol, 0, type, type == SeriesTypeOHLC.Volume ? SeriesTypeEnum.stVolumeChart : SeriesTypeSelected);
            }

            symbol.SetInitialContext(CreateInitialContext(symbol));
            symbol.SeriesReceived += OnMainSeriesReceived;
            UpdateToolbarSymbolDescription();
            OnPropertyChanged(nameof(MainSymbol));
            symbol.Subscribe();
        }

        /// <summary>
        /// Turns the formula on or off for the main symbol and asks for its bars again.
        /// </summary>
        public void ApplyFormula(bool apply)
        {
            FormulaConfig.ApplyFormula = apply;
            OnPropertyChanged(FormulaConfigChangedProperty.Name);
            ReloadMainSymbol();
        }

        public ISymbolInfo CreateFormulaSymbol(string code)
        {
            return new SymbolInfoFormula(code, this);
        }

        /// <summary>
        /// Gives back the chart's instance for the symbol's code and kind, the given one when it
        /// is the first, with one more reference.
        /// </summary>
        public ISymbolInfo AddSymbol(ISymbolInfo symbol)
        {
            var shared = _addedSymbols.FirstOrDefault(s => s.Code == symbol.Code && s.GetType() == symbol.GetType());
            if (shared == null)
            {
                shared = symbol;
                _addedSymbols.Add(shared);
            }

            shared.AddReference();
            return shared;
        }

        public void SubscribeSymbol(ISymbolInfo symbol)
        {
            _subscribedSymbols.Add(symbol);
            RaiseSymbolEvent(SymbolSubscribed, symbol);
        }

        public void UnsubscribeSymbol(ISymbolInfo symbol)
        {
            _subscribedSymbols.Remove(symbol);
            RaiseSymbolEvent(SymbolUnsubscribed, symbol);
        }

        /// <summary>
        /// Keeps the request until its reply is handled (<see cref="RemoveContext"/>) and hands it to
        /// the host (<see cref="SeriesRequested"/>).
        /// </summary>
        public void RequestSeries(RequestContext context)
        {
            _requestContexts[context.ID] = context;
            var handler = SeriesRequested;
            if (handler != null)
            {
                handler(this, new EventArgs<RequestContext>(context));
            }
        }

        public RequestContext GetRequestContext(string contextID)
        {
            RequestContext context;
            return contextID != null && _requestContexts.TryGetValue(contextID, out context) ? context : RequestContext.Empty;
        }

        public void RemoveContext(string contextID)
        {
            RequestContext context;
            _requestContexts.TryRemove(contextID, out context);
        }

        public Series AddSeries(ISymbolInfo symbol, int panelIndex, SeriesTypeOHLC seriesTypeOHLC, SeriesTypeEnum seriesType)
        {
            var panel = _panelsContainer.Panels[panelIndex];
            var series = new Series(symbol.Code + "." + seriesTypeOHLC, seriesType, seriesTypeOHLC, panel) { Symbol = symbol };
            series.DataCollection.ShowGaps = DataIndexType != DataColletionIndexType.NoGaps;
            panel.AddSeries(series);
            return series;
        }

        public Series GetSeries(ISymbolInfo symbol, SeriesTypeOHLC seriesTypeOHLC)
        {
            return AllSeries.FirstOrDefault(s => s.Symbol == symbol && s.OHLCType == seriesTypeOHLC);
        }

        /// <summary>
        /// Sets the bar's values in the symbol's series at the bar's record (see GetRecordDate): a
        /// new record, or the one the bar's period already has.
        /// </summary>
        public void AppendValues(ISymbolInfo symbol, ISeriesBar bar, bool update)
        {
            var date = GetRecordDate(bar.Date);
            foreach (var series in GetSymbolSeries(symbol))
            {
                series.AppendValue(date, GetBarValue(bar, series.OHLCType), bar.TradePeriodID);
            }

            if (update)
            {
                Update(true);
            }
        }

        /// <summary>
        /// A live bar of the symbol: its record is set and the main symbol's last close follows it,
        /// and its row of the table of values while that follows the bars.
        /// </summary>
        public void ApplyUpdate(ISymbolInfo symbol, ISeriesBar bar)
        {
            AppendValues(symbol, bar, false);
            if (symbol == MainSymbol)
            {
                UpdateLastCloseLabel(symbol);
                if (UpdateTableValues)
                {
                    AddOrUpdateTableValues(bar, true, false, true);
                }
            }
        }

        /// <summary>
        /// On an intraday chart, fills the intervals of the day between the symbol's last record and
        /// the bar its last tick opens with gaps.
        /// </summary>
        public void InsertGapsBeforeNewBar(ISymbolInfo symbol)
        {
            var close = GetSeries(symbol, SeriesTypeOHLC.Close);
            if (!IsIntraday || Interval <= 0 || close == null || close.RecordCount == 0 || symbol.LastTick.IsEmpty)
            {
                return;
            }

            var next = GetIntradayBarDate(symbol.LastTick);
            for (var date = close.TimeStamps[close.RecordCount - 1].AddMinutes(Interval); date < next && date.Date == next.Date; date = date.AddMinutes(Interval))
            {
                foreach (var series in GetSymbolSeries(symbol))
                {
                    series.InsertGap(date, string.Empty);
                }
            }
        }

        public void UpdateToolbarSymbolDescription()
        {
            var symbol = MainSymbol as SymbolInfoMain;
            SymbolDescription = symbol != null && ShowStrikePrice && !string.IsNullOrEmpty(symbol.StrikePrice)
                ? symbol.Code + " " + symbol.StrikePrice
                : MainSymbol.Code;
            OnPropertyChanged(nameof(SymbolDescription));
            foreach (var panel in GetAllChartPanels())
            {
                UpdatePanelLabels(panel);
            }
        }

        private RequestContext CreateInitialContext(ISymbolInfo symbol)
        {
            return new RequestContext(symbol)
            {
                BeginDate = StartDateRequest,
                EndDate = AECurrentDateTime,
                NominalValues = ShowNominalValues,
                RequestReason = SeriesRequestReason.NormalRequest,
                TradePeriodTableId = symbol.TradePeriodsTableId
            };
        }

        /// <summary>
        /// Asks for the main symbol's bars again, for the chart's current period and formula.
        /// </summary>
        private void ReloadMainSymbol()
        {
            var symbol = MainSymbol;
            if (symbol.IsEmpty)
            {
                return;
            }

            IsDataLoaded = false;
            Status = ChartStatus.Building;
            symbol.SetInitialContext(CreateInitialContext(symbol));
            symbol.Reset();
            symbol.SeriesManager.HistoryRequested = true;
            RequestSeries(symbol.InitialContext);
        }

        /// <summary>
        /// The main symbol's bars arrived: a normal request replaces the records, a back
        /// navigation adds older ones; then the ticks that waited for them are applied.
        /// </summary>
        private void OnMainSeriesReceived(object sender, SeriesArgs e)
        {
            var symbol = (ISymbolInfo)sender;
            var context = GetRequestContext(e.ContextID);
            if (context.IsEmpty)
            {
                return;
            }

            var symbolSeries = GetSymbolSeries(symbol).ToList();
            switch (context.RequestReason)
            {
                case SeriesRequestReason.NormalRequest:
                    symbolSeries.ForEach(s => s.ClearValues());
                    _appendedRecords = 0;
                    break;
                case SeriesRequestReason.BackNavigation:
                    break;
                default:
                    return;
            }

            try
            {
                IsProcessingReceivedSeries = true;
                symbolSeries.ForEach(s => s.DataCollection.SuspendUpdate());
                foreach (var bar in e.Series)
                {
                    AppendValues(symbol, bar, false);
                }

                symbolSeries.ForEach(s => s.DataCollection.ResumeUpdate());
                RecalculateIndicators();
                IsDataLoaded = true;
                Status = ChartStatus.Ready;
                if (context.RequestReason == SeriesRequestReason.NormalRequest)
                {
                    ResetZoom();
                }

                UpdateLastCloseLabel(symbol);
                symbol.SeriesManager.ProcessTicks();
            }
            finally
            {
                IsProcessingReceivedSeries = false;
            }
        }

        private IEnumerable<Series> GetSymbolSeries(ISymbolInfo symbol)
        {
            return AllSeries.Where(s => s.Symbol == symbol);
        }

        private void RemoveSeries(ISymbolInfo symbol)
        {
            foreach (var panel in _panelsContainer.Panels)
            {
                panel.SeriesCollection.FindAll(s => s.Symbol == symbol).ForEach(s => s.RemovePaint());
                panel.SeriesCollection.RemoveAll(s => s.Symbol == symbol);
            }
        }

        private void RaiseSymbolEvent(EventHandler<EventArgs<ISymbolInfo>> handler, ISymbolInfo symbol)
        {
            if (handler != null)
            {
                handler(this, new EventArgs<ISymbolInfo>(symbol));
            }
        }

        private static double GetBarValue(ISeriesBar bar, SeriesTypeOHLC seriesTypeOHLC)
        {
            switch (seriesTypeOHLC)
            {
                case SeriesTypeOHLC.Open: return bar.Open;
                case SeriesTypeOHLC.High: return bar.High;
                case SeriesTypeOHLC.Low: return bar.Low;
                case SeriesTypeOHLC.Close: return bar.Close;
                case SeriesTypeOHLC.Volume: return bar.Volume;
                case SeriesTypeOHLC.OpenInterest: return bar.OpenInterest;
                case SeriesTypeOHLC.Quantity: return bar.Quantity;
                case SeriesTypeOHLC.TradeCount: return bar.TradeCount;
                case SeriesTypeOHLC.TradedContracts: return bar.TradeContracts;
                case SeriesTypeOHLC.TypicalPrice: return bar.TypicalPrice;
                case SeriesTypeOHLC.WeightedClose: return bar.WeightedClose;
                default: return double.NaN;
            }
        }
    }
}
