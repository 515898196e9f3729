using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using JalvaDor.Commands;
using JalvaDor.Extensions;
using JalvaDor.Markers;
using JalvaDor.Resources;

namespace JalvaDor.Example
{
    /// <summary>
    /// A window holding the chart: it gives the chart a symbol, answers the chart's requests for
    /// bars by their period and reason (DEMO's days from bars.csv, its weeks and months merged from
    /// them, its minutes from intraday.csv; IDX's days, the formula's second symbol and the studies'
    /// other symbol, from IDX.csv; with the formula, each bar combined with IDX's)
    /// and sends bars.csv's last rows as live trades, one every two seconds.
    /// </summary>
    public class MainWindow : Window
    {
        private const string MainCode = "DEMO";
        private const string SecondCode = "IDX";
        private const int LiveRows = 5;
        private static readonly CultureInfo FileDates = CultureInfo.GetCultureInfo("en-US");
        private static readonly IFormula[] Formulas =
        {
            new FormulaNoOperation(), new FormulaSum(), new FormulaSubtraction(), new FormulaMultiply(),
            new FormulaDivision(), new FormulaPercentual(), new FormulaDeflation()
        };
        private readonly StockChartX _chart = new StockChartX();
        private readonly DispatcherTimer _timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(2) };
        private readonly Dictionary<string, List<string[]>> _days = new Dictionary<string, List<string[]>>();
        private readonly List<string[]> _minutes;
        private readonly List<string[]> _live;
        private ISymbolInfo _symbol;
        private int _next;

        public MainWindow()
        {
            Title = "JalvaDor StockChartX";
            Content = _chart;
            // Date, Open, High, Low, Close, Volume; dates as M/d/yyyy, minutes as M/d/yyyy HH:mm:ss.
            var demo = ReadRows("bars.csv");
            _days[MainCode] = demo.Take(demo.Count - LiveRows).ToList();
            _live = demo.Skip(demo.Count - LiveRows).ToList();
            _days[SecondCode] = ReadRows("IDX.csv");
            _minutes = ReadRows("intraday.csv");
            _timer.Tick += (s, e) => SendLiveRow();
            _chart.SeriesRequested += OnSeriesRequested;
            _chart.SymbolSubscribed += (s, e) =>
            {
                // A symbol's first value, the last row sent of its file, asks for its bars: DEMO's
                // last minute on an intraday chart; IDX's last day, which an intraday chart takes
                // as empty (IDX has no minutes), still asks.
                var code = e.Value.Code;
                if (_days.ContainsKey(code))
                {
                    SendLiveRow(e.Value, (code == MainCode && _chart.IsIntraday ? _minutes : _days[code]).Last());
                }

                if (e.Value.IsMain)
                {
                    _symbol = e.Value;
                    _timer.Start();
                }
            };
            _chart.SymbolUnsubscribed += (s, e) =>
            {
                if (e.Value == _symbol)
                {
                    _timer.Stop();
                }
            };
            // The symbols the user may pick are the two the example has files of.
            _chart.SymbolSelectionRequested += (s, e) => e.Symbol = _days.Keys.FirstOrDefault(c => !e.Excluded.Contains(c));
            _chart.ContextMenu = CreateMenu();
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
            // News asked for (the related-news menu): the example has none and says so in its title.
            _chart.NewsRequested += (s, e) =>
                Title = string.Format("JalvaDor StockChartX: news of {0} from {1:d} to {2:d} asked for", e.Symbol ?? "all symbols", e.From, e.To);
            Closed += (s, e) => _chart.Dispose();
            // DEMO divided by IDX, turned on and off with Ctrl+=.
            _chart.FormulaConfig.Enabled = true;
            _chart.FormulaConfig.ApplyFormula = false;
            _chart.FormulaConfig.Operation = FormulaOperations.Division;
            _chart.FormulaConfig.Symbol2 = SecondCode;
            _chart.StartDateRequest = DateOf(demo[0]);
            _chart.ChangeMainSymbol(MainCode);
            // The drawing tools, in their toolbar over the panels.
            _chart.ShowPaintToolbar = true;
            // The line at the last close; markers: a sequential one every tenth day along the bottom
            // of the prices, and the events' icon in the labels, whose click the title tells of.
            _chart.HasGridLastClose = true;
            var events = new Marker { Type = MarkerTypeEnum.Events, Date = DateOf(demo[0]), Text = "Events" };
            events.MouseClick += (s, e) => Title = "JalvaDor StockChartX: events of " + MainCode + " asked for";
            _chart.MarkerList = demo.Where((r, i) => i % 10 == 9)
                .Select(r => new Marker { Type = MarkerTypeEnum.Sequentials, Date = DateOf(r), Text = "Sequential " + r[0] })
                .Concat(new[] { events }).ToList();
        }

        [STAThread]
        public static void Main()
        {
            // The chart looks up the application resources of ChartResources.xaml when its first
            // instance is made.
            var application = new Application();
            // The platform's native logger (RaloAE.dll), which the chart's log writes to, is not here.
            Logger.SkipLogging = true;
            application.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/JalvaDor.StockChartX;component/Themes/ChartResources.xaml") });
            // The markers' images, which the host gives under the skin's keys.
            SkindatConstants.SequentialMarker = "SequentialMarker";
            SkindatConstants.EventMarker = "EventMarker";
            application.Resources[SkindatConstants.SequentialMarker] = Dot(Colors.Black);
            application.Resources[SkindatConstants.EventMarker] = Dot(Colors.Purple);
            application.Run(new MainWindow());
        }

        /// <summary>
        /// A round dot of 9 by 9 pixels.
        /// </summary>
        private static BitmapSource Dot(Color color)
        {
            var pixels = new byte[9 * 9 * 4];
            for (var i = 0; i < 81; i++)
            {
                var x = i % 9 - 4;
                var y = i / 9 - 4;
                if (x * x + y * y <= 16)
                {
                    pixels[i * 4] = color.B;
                    pixels[i * 4 + 1] = color.G;
                    pixels[i * 4 + 2] = color.R;
                    pixels[i * 4 + 3] = 255;
                }
            }

            return BitmapSource.Create(9, 9, 96, 96, PixelFormats.Bgra32, null, pixels, 9 * 4);
        }

        private static List<string[]> ReadRows(string file)
        {
            return File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, file)).Skip(1).Select(l => l.Split(',')).ToList();
        }

        /// <summary>
        /// The chart's periods and its commands that have no key.
        /// </summary>
        private ContextMenu CreateMenu()
        {
            var menu = new ContextMenu();
            foreach (var period in new[] { PeriodType.Daily, PeriodType.Weekly, PeriodType.Monthly, PeriodType.IntradayCustom })
            {
                var item = new MenuItem { Header = period.ToString() };
                item.Click += (s, e) => _chart.PeriodType = period;
                menu.Items.Add(item);
            }

            menu.Items.Add(new Separator());
            // The studies' group caption (IndicatorTypeCommand.Instance) adds no study of its own.
            foreach (var command in ChartCommands.Commands.Where(c => c.KeyGestures.Count == 0 && c != IndicatorTypeCommand.Instance))
            {
                menu.Items.Add(new MenuItem { Header = string.IsNullOrEmpty(command.Text) ? command.GetType().Name : command.Text, Command = command, CommandTarget = _chart });
            }

            return menu;
        }

        private void OnSeriesRequested(object sender, EventArgs<RequestContext> e)
        {
            var context = e.Value;
            var manager = context.Symbol.SeriesManager;
            var code = context.Symbol.Code;
            // The formula's second symbol, which the main symbol's requests carry while the formula
            // is applied (RequestContext).
            var second = context.FormulaEnabled ? context.ReferenceSymbol : null;
            var missing = new[] { code, second }.FirstOrDefault(c => c != null && !_days.ContainsKey(c));
            if (missing != null)
            {
                manager.OnReceiveSeriesError(context.ID, "1", missing + " has no file");
                return;
            }

            var end = context.EndDate ?? DateTime.MaxValue;
            var historical = context.RequestReason == SeriesRequestReason.HistoricalData;
            var bars = historical ? _days[code] : GetBars(code, context.PeriodInfo);
            if (context.FormulaEnabled)
            {
                // The library combines only live values (SymbolInfoMain.ApplyFormula): each bar is
                // combined here by the formula's class with the second symbol's bar of its date (of
                // its day on an intraday chart, as IDX has no minutes); a bar without one is left out.
                var formula = Formulas.First(f => ((Enum)f.Operation).ToStringDescription() == context.FormulaOperation);
                formula.Factor1 = context.FormulaFactor1.Value;
                formula.Factor2 = context.FormulaFactor2.GetValueOrDefault();
                var secondBars = second == null ? null : (historical || context.PeriodInfo.Periodicity.IsIntraday() ? _days[second] : GetBars(second, context.PeriodInfo)).ToDictionary(r => DateOf(r));
                bars = bars.Where(r => secondBars == null || secondBars.ContainsKey(DateOf(r).Date))
                    .Select(r => Combine(formula, r, secondBars == null ? null : secondBars[DateOf(r).Date])).ToList();
            }

            if (historical)
            {
                // The last close on or before the date asked for.
                var requestDate = context.BeginDate ?? end;
                var row = bars.LastOrDefault(r => DateOf(r) <= requestDate.Date);
                if (row == null)
                {
                    manager.OnReceiveSeriesError(context.ID, "1", code + " has no close before " + requestDate);
                    return;
                }

                manager.OnHistoricalData(context.ID, requestDate, DateOf(row), Number(row[4]));
                return;
            }

            var begin = context.BeginDate.HasValue ? context.BeginDate.Value.Date : DateTime.MinValue;
            var rows = bars.Where(r => DateOf(r) >= begin && DateOf(r) <= end).ToList();
            if (context.Limit.HasValue)
            {
                rows = rows.Skip(Math.Max(0, rows.Count - context.Limit.Value)).ToList();
            }

            var metadata = new Dictionary<ChartMetadata, string> { { ChartMetadata.StartDate, DateOf(_days[code][0]).ToString("yyyyMMdd") } };
            manager.OnReceiveSeries(context.ID, rows.Select(r => (IDictionary<ChartValues, string>)ToValues(r)).ToList(), metadata);
        }

        /// <summary>
        /// The symbol's bars of the period: its days; its weeks or months merged from its days; its
        /// minutes merged into bars of the period's interval.
        /// </summary>
        private IEnumerable<string[]> GetBars(string code, ChartPeriodInfo period)
        {
            switch (period.Periodicity)
            {
                case PeriodType.Daily:
                    return _days[code];
                case PeriodType.Weekly:
                    return Merge(_days[code], d => d.StartOfWeek().Date);
                case PeriodType.Monthly:
                    return Merge(_days[code], d => d.FirstDay().Date);
                default:
                    var interval = Math.Max(period.Interval, 1);
                    return code == MainCode ? Merge(_minutes, d => d.Date.AddMinutes((int)d.TimeOfDay.TotalMinutes / interval * interval)) : Enumerable.Empty<string[]>();
            }
        }

        /// <summary>
        /// One bar for each run of rows with the same key: the first row's date and open, the
        /// highest high, the lowest low, the last close and the volumes' sum.
        /// </summary>
        private static IEnumerable<string[]> Merge(IEnumerable<string[]> rows, Func<DateTime, DateTime> key)
        {
            return rows.GroupBy(r => key(DateOf(r))).Select(g => new[]
            {
                g.First()[0],
                g.First()[1],
                g.Max(r => Number(r[2])).ToString(CultureInfo.InvariantCulture),
                g.Min(r => Number(r[3])).ToString(CultureInfo.InvariantCulture),
                g.Last()[4],
                g.Sum(r => Number(r[5])).ToString(CultureInfo.InvariantCulture)
            });
        }

        /// <summary>
        /// DEMO's live trades are its days, so they go to charts of days or longer.
        /// </summary>
        private void SendLiveRow()
        {
            if (_next >= _live.Count || _symbol.Code != MainCode || _chart.IsIntraday)
            {
                _timer.Stop();
                return;
            }

            // A day sent is one of DEMO's days in every later answer.
            _days[MainCode].Add(_live[_next]);
            SendLiveRow(_symbol, _live[_next++]);
        }

        private static void SendLiveRow(ISymbolInfo symbol, string[] row)
        {
            var values = ToValues(row);
            // The feed's own text for a trade, the one SeriesManagerBase compares with.
            values[ChartValues.EventType] = MarkerCollection.Ⴍ(null, 1943354163, 4, 3);
            symbol.SeriesManager.Update(values);
        }

        /// <summary>
        /// The row's bar combined by the formula, with the second symbol's row when it has one.
        /// </summary>
        private static string[] Combine(IFormula formula, string[] row, string[] second)
        {
            var bar = second == null ? formula.Calculate(ToBar(row)) : formula.Calculate(ToBar(row), ToBar(second));
            return new[] { row[0] }.Concat(new[] { bar.Open, bar.High, bar.Low, bar.Close }.Select(v => v.ToString(CultureInfo.InvariantCulture))).Concat(new[] { row[5] }).ToArray();
        }

        /// <summary>
        /// A row as a bar of history (SeriesManagerBase.ProcessReceiveSeries makes them so).
        /// </summary>
        private static ITick ToBar(string[] row)
        {
            return new SeriesBar { Date = DateOf(row), Open = Number(row[1]), High = Number(row[2]), Low = Number(row[3]), Close = Number(row[4]), DataType = SeriesDataType.History };
        }

        private static DateTime DateOf(string[] row)
        {
            return DateTime.Parse(row[0], FileDates);
        }

        private static double Number(string text)
        {
            return double.Parse(text, CultureInfo.InvariantCulture);
        }

        private static Dictionary<ChartValues, string> ToValues(string[] row)
        {
            // The chart reads numbers in the current culture.
            Func<string, string> number = s => Number(s).ToString(CultureInfo.CurrentCulture);
            var values = new Dictionary<ChartValues, string>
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
            // A minute's date holds its time, so its Time is empty: the library joins a Time to the
            // date with a separator of its own (SeriesManagerBase.TryGetTickDateTime).
            if (row[0].Contains(' '))
            {
                values[ChartValues.Time] = string.Empty;
            }

            return values;
        }
    }
}
