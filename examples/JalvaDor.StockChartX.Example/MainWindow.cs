using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using JalvaDor.Markers;

namespace JalvaDor.Example
{
    /// <summary>
    /// A window holding the chart: it gives the chart a symbol, answers the chart's requests for
    /// bars from bars.csv (IDX's, a second symbol for the studies on another symbol, from IDX.csv)
    /// and sends bars.csv's last rows as live trades, one every two seconds.
    /// </summary>
    public class MainWindow : Window
    {
        private const string SecondCode = "IDX";
        private const int LiveRows = 5;
        private static readonly CultureInfo FileDates = CultureInfo.GetCultureInfo("en-US");
        private readonly StockChartX _chart = new StockChartX();
        private readonly DispatcherTimer _timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(2) };
        private readonly List<string[]> _rows;
        private readonly List<string[]> _secondRows;
        private ISymbolInfo _symbol;
        private int _next;

        public MainWindow()
        {
            Title = "JalvaDor StockChartX";
            Content = _chart;
            // Date, Open, High, Low, Close, Volume; dates as M/d/yyyy.
            _rows = ReadRows("bars.csv");
            _secondRows = ReadRows("IDX.csv");
            _next = _rows.Count - LiveRows;
            _timer.Tick += (s, e) => SendLiveRow();
            _chart.SeriesRequested += OnSeriesRequested;
            _chart.SymbolSubscribed += (s, e) =>
            {
                if (!e.Value.IsMain)
                {
                    // Another symbol's quote: its first one asks for its bars.
                    SendLiveRow(e.Value, RowsOf(e.Value.Code).Last());
                    return;
                }

                _symbol = e.Value;
                SendLiveRow();
                _timer.Start();
            };
            _chart.SymbolUnsubscribed += (s, e) =>
            {
                if (e.Value == _symbol)
                {
                    _timer.Stop();
                }
            };
            // F12 starts a bad-tick report; the example sends it nowhere and says so in its title.
            KeyDown += (s, e) =>
            {
                if (e.Key == Key.F12)
                {
                    _chart.EnabledBadTick = true;
                }
            };
            _chart.BadTickReported += (s, e) =>
            {
                Title = string.Format("JalvaDor StockChartX: bad tick of {0} at {1} reported", e.Value.Symbol, e.Value.Tick.Date);
                e.Success();
            };
            Closed += (s, e) => _chart.Dispose();
            _chart.StartDateRequest = DateOf(_rows[0]);
            _chart.ChangeMainSymbol("DEMO");
        }

        [STAThread]
        public static void Main()
        {
            var application = new Application();
            // The caption of the chart's group of studies, an application resource the chart reads.
            application.Resources["Resources_StockChart_GroupAddIndicator"] = "Add study";
            application.Run(new MainWindow());
        }

        private static List<string[]> ReadRows(string file)
        {
            return File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, file)).Skip(1).Select(l => l.Split(',')).ToList();
        }

        private List<string[]> RowsOf(string code)
        {
            return code == SecondCode ? _secondRows : _rows;
        }

        /// <summary>
        /// The symbol's bars between the dates asked for (a reference value: its last close on or
        /// before the date), with the date its file starts at.
        /// </summary>
        private void OnSeriesRequested(object sender, EventArgs<RequestContext> e)
        {
            var context = e.Value;
            var all = RowsOf(context.Symbol.Code);
            if (context.RequestReason == SeriesRequestReason.HistoricalData)
            {
                var date = context.BeginDate ?? DateTime.Now;
                var row = all.LastOrDefault(r => DateOf(r) <= date.Date) ?? all[0];
                context.Symbol.SeriesManager.OnHistoricalData(context.ID, date, DateOf(row), double.Parse(row[4], CultureInfo.InvariantCulture));
                return;
            }

            var rows = (all == _rows ? all.Take(all.Count - LiveRows) : all)
                .Where(r => DateOf(r) >= context.BeginDate.Value.Date && (context.EndDate == null || DateOf(r) <= context.EndDate.Value))
                .Select(r => (IDictionary<ChartValues, string>)ToValues(r))
                .ToList();
            var metadata = new Dictionary<ChartMetadata, string> { { ChartMetadata.StartDate, DateOf(all[0]).ToString("yyyyMMdd") } };
            context.Symbol.SeriesManager.OnReceiveSeries(context.ID, rows, metadata);
        }

        private void SendLiveRow()
        {
            if (_next >= _rows.Count)
            {
                _timer.Stop();
                return;
            }

            SendLiveRow(_symbol, _rows[_next++]);
        }

        private static void SendLiveRow(ISymbolInfo symbol, string[] row)
        {
            var values = ToValues(row);
            // The feed's own text for a trade, the one SeriesManagerBase compares with.
            values[ChartValues.EventType] = MarkerCollection.Ⴍ(null, 1943354163, 4, 3);
            symbol.SeriesManager.Update(values);
        }

        private static DateTime DateOf(string[] row)
        {
            return DateTime.Parse(row[0], FileDates);
        }

        private static Dictionary<ChartValues, string> ToValues(string[] row)
        {
            // The chart reads numbers in the current culture.
            Func<string, string> number = s => double.Parse(s, CultureInfo.InvariantCulture).ToString(CultureInfo.CurrentCulture);
            return new Dictionary<ChartValues, string>
            {
                { ChartValues.Date, row[0] },
                { ChartValues.Open, number(row[1]) },
                { ChartValues.High, number(row[2]) },
                { ChartValues.Low, number(row[3]) },
                { ChartValues.Last, number(row[4]) },
                { ChartValues.Volume, number(row[5]) },
                // The file's volumes are shares: the quantity the volume study shows for equities.
                { ChartValues.Quantity, number(row[5]) }
            };
        }
    }
}
