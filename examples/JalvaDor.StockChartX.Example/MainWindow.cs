using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using JalvaDor.Markers;

namespace JalvaDor.Example
{
    /// <summary>
    /// A window holding the chart: it gives the chart a symbol, answers the chart's requests for
    /// bars from bars.csv and sends the file's last rows as live trades, one every two seconds.
    /// </summary>
    public class MainWindow : Window
    {
        private const int LiveRows = 5;
        private static readonly CultureInfo FileDates = CultureInfo.GetCultureInfo("en-US");
        private readonly StockChartX _chart = new StockChartX();
        private readonly DispatcherTimer _timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(2) };
        private readonly List<string[]> _rows;
        private ISymbolInfo _symbol;
        private int _next;

        public MainWindow()
        {
            Title = "JalvaDor StockChartX";
            Content = _chart;
            // Date, Open, High, Low, Close, Volume; dates as M/d/yyyy.
            _rows = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "bars.csv")).Skip(1).Select(l => l.Split(',')).ToList();
            _next = _rows.Count - LiveRows;
            _timer.Tick += (s, e) => SendLiveRow();
            _chart.SeriesRequested += OnSeriesRequested;
            _chart.SymbolSubscribed += (s, e) =>
            {
                _symbol = e.Value;
                SendLiveRow();
                _timer.Start();
            };
            _chart.SymbolUnsubscribed += (s, e) => _timer.Stop();
            Closed += (s, e) => _chart.Dispose();
            _chart.StartDateRequest = DateOf(_rows[0]);
            _chart.ChangeMainSymbol("DEMO");
        }

        [STAThread]
        public static void Main()
        {
            // The chart looks up the application resources of ChartResources.xaml when its first
            // instance is made.
            var application = new Application();
            application.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/JalvaDor.StockChartX;component/Themes/ChartResources.xaml") });
            application.Run(new MainWindow());
        }

        private void OnSeriesRequested(object sender, EventArgs<RequestContext> e)
        {
            var context = e.Value;
            var rows = _rows.Take(_rows.Count - LiveRows)
                .Where(r => DateOf(r) >= context.BeginDate.Value.Date && (context.EndDate == null || DateOf(r) <= context.EndDate.Value))
                .Select(r => (IDictionary<ChartValues, string>)ToValues(r))
                .ToList();
            context.Symbol.SeriesManager.OnReceiveSeries(context.ID, rows, null);
        }

        private void SendLiveRow()
        {
            if (_next >= _rows.Count)
            {
                _timer.Stop();
                return;
            }

            var values = ToValues(_rows[_next++]);
            // The feed's own text for a trade, the one SeriesManagerBase compares with.
            values[ChartValues.EventType] = MarkerCollection.Ⴍ(null, 1943354163, 4, 3);
            _symbol.SeriesManager.Update(values);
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
                { ChartValues.Volume, number(row[5]) }
            };
        }
    }
}
