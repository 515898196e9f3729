using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaDor
{
    /// <summary>
    /// Symbols beside the main one, as the studies on another symbol (additional symbol, spread)
    /// use them: the chart's instance of a symbol, its series that no panel shows, its bars by
    /// the chart's records; and what the chart tells its host while such a study changes or waits
    /// for its bars.
    /// </summary>
    public partial class StockChartX
    {
        /// <summary>
        /// A panel's state changed, as when a study's configuration changed on it.
        /// </summary>
        public event EventHandler<ChartPanelStatusChangedEventArgs> ChartPanelStatusChanged;

        /// <summary>
        /// Whether the chart waits for a symbol's bars; the host shows its loading image while it
        /// does (PropertyChanged).
        /// </summary>
        public bool LoadingImageVisible { get; private set; }

        public void InvokeChartPanelStatusChanged(ChartPanelStatusChangedEventArgs e)
        {
            var handler = ChartPanelStatusChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public void SetVisibilityLoadingImage(bool visible)
        {
            if (LoadingImageVisible != visible)
            {
                LoadingImageVisible = visible;
                OnPropertyChanged(nameof(LoadingImageVisible));
            }
        }

        /// <summary>
        /// The columns of the table of values changed: the table, while it is shown, sizes them again
        /// (PropertyChanged tells of it).
        /// </summary>
        public void ResizeTableValuesColumns()
        {
            OnPropertyChanged(nameof(TableValuesColumns));
            if (ShowTableValues)
            {
                _tableValuesControl.RefreshColumnsWidth();
            }
        }

        /// <summary>
        /// The chart's instance of the symbol <paramref name="code"/> of the kind
        /// <paramref name="symbolType"/> (<see cref="AddSymbol"/>); the empty symbol when it has none.
        /// </summary>
        public ISymbolInfo GetSymbolByType(string code, Type symbolType)
        {
            return _addedSymbols.FirstOrDefault(s => s.Code == code && s.GetType() == symbolType) ?? EmptySymbolInfo;
        }

        /// <summary>
        /// Takes the symbol's series of <paramref name="seriesTypeOHLC"/> off its panel.
        /// </summary>
        public void RemoveOHLCSeries(ISymbolInfo symbol, SeriesTypeOHLC seriesTypeOHLC)
        {
            var series = GetSeries(symbol, seriesTypeOHLC);
            if (series != null)
            {
                series.RemovePaint();
                series.Panel.SeriesCollection.Remove(series);
            }
        }

        /// <summary>
        /// Whether a bar of the symbol's history has values the chart can put on a record.
        /// </summary>
        public bool IsValidSeriesHistoryItem(ISymbolInfo symbol, ISeriesBar item, out ISeriesBar bar)
        {
            bar = item;
            return item != null && !item.IsEmpty && !double.IsNaN(item.Close);
        }

        /// <summary>
        /// The symbol's bar that falls on the chart's record at <paramref name="recordDate"/>; the
        /// bars keep the dates they came with, the records the dates of their periods.
        /// </summary>
        public bool TryGetRecordBar(ISymbolInfo symbol, DateTime recordDate, out ISeriesBar bar)
        {
            if (symbol.SeriesManager.TryGetSeriesBar(recordDate, out bar))
            {
                return true;
            }

            bar = symbol.SeriesManager.Bars.Values.LastOrDefault(b => GetRecordDate(b.Date) == recordDate);
            return bar != null;
        }

        /// <summary>
        /// A series of <paramref name="seriesTypeOHLC"/> of the symbol's bars that no panel shows,
        /// on the main panel, with a record for each of the symbol's closes: filled from the bars
        /// it has, then kept with its other series (<see cref="AppendValues"/>).
        /// </summary>
        internal Series AddSourceSeries(ISymbolInfo symbol, SeriesTypeOHLC seriesTypeOHLC)
        {
            var bars = new Dictionary<DateTime, ISeriesBar>();
            foreach (var item in symbol.SeriesManager.Bars.Values)
            {
                bars[GetRecordDate(item.Date)] = item;
            }

            var close = GetSeries(symbol, SeriesTypeOHLC.Close);
            var dates = new List<DateTime>();
            if (close != null)
            {
                // Every record of the close, its gaps too, so that the series has them in either layout.
                close.DataCollection.ShowGaps = true;
                dates.AddRange(close.TimeStamps);
                close.DataCollection.ShowGaps = DataIndexType != DataColletionIndexType.NoGaps;
            }

            var series = AddSeries(symbol, 0, seriesTypeOHLC, SeriesTypeEnum.stUnknown);
            series.SeriesVisibility = SeriesVisibility.Hidden;
            foreach (var date in dates)
            {
                ISeriesBar bar;
                if (bars.TryGetValue(date, out bar))
                {
                    series.AppendValue(date, GetBarValue(bar, seriesTypeOHLC), bar.TradePeriodID);
                }
                else
                {
                    series.InsertGap(date, close.GetPeriodID(date));
                }
            }

            return series;
        }

        /// <summary>
        /// A panel's state changed from <see cref="OldStatus"/> to <see cref="NewStatus"/>.
        /// </summary>
        public class ChartPanelStatusChangedEventArgs : EventArgs
        {
            public ChartPanelStatusChangedEventArgs(ChartPanel panel, ChartStatus oldStatus, ChartStatus newStatus, object data)
            {
                Panel = panel;
                OldStatus = oldStatus;
                NewStatus = newStatus;
                Data = data;
            }

            public ChartPanel Panel { get; private set; }

            public ChartStatus OldStatus { get; private set; }

            public ChartStatus NewStatus { get; private set; }

            public object Data { get; private set; }
        }
    }
}
