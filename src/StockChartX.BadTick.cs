using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace JalvaDor
{
    /// <summary>
    /// Bad-tick reports: the host turns <see cref="EnabledBadTick"/> on, the user reads the
    /// instructions, clicks the wrong bar and sends its report, which the chart hands to the host
    /// (<see cref="BadTickReported"/>).
    /// </summary>
    public partial class StockChartX
    {
        private BadTick _badTick;
        private bool _enabledBadTick;

        /// <summary>
        /// A report the user sends. The host transmits <c>e.Value</c> (its Tick, ContentFormatted and
        /// contact details) and then calls <c>e.Success</c> or <c>e.Error</c>; unanswered, the
        /// report is not sent.
        /// </summary>
        public event EventHandler<BadTickReportEventArgs> BadTickReported;

        /// <summary>
        /// The user's logon on the host platform, put in each bad-tick report.
        /// </summary>
        public static string UserLogin { get; set; }

        /// <summary>
        /// The host program's version, put in each bad-tick report when set.
        /// </summary>
        public string VersionCode { get; set; }

        /// <summary>
        /// The report, with the contact details and the instructions' choice of the user's settings.
        /// </summary>
        public BadTick BadTick
        {
            get
            {
                if (_badTick == null)
                {
                    _badTick = new BadTick(this);
                    _badTick.Deserialize(UserSettings.BadTick);
                }

                return _badTick;
            }
        }

        /// <summary>
        /// Turned on, a bad-tick report starts (the instructions, unless the user turned them off,
        /// then the collection of the clicked bar); turned off, it stops and the user's settings
        /// keep the contact details and the instructions' choice.
        /// </summary>
        public bool EnabledBadTick
        {
            get { return _enabledBadTick; }
            set
            {
                if (value == _enabledBadTick)
                {
                    return;
                }

                _enabledBadTick = value;
                OnPropertyChanged(nameof(EnabledBadTick));
                if (value)
                {
                    PreviewMouseLeftButtonDown += OnBadTickMouseDown;
                    BadTick.Start();
                }
                else
                {
                    PreviewMouseLeftButtonDown -= OnBadTickMouseDown;
                    BadTick.Stop();
                    BadTick.Serialize(UserSettings.BadTick);
                    SaveUserSettings();
                }
            }
        }

        public bool CanShowTradesOnSaturdays
        {
            get { return ShowTradesOnWeekends; }
        }

        public bool CanShowTradesOnSundays
        {
            get { return ShowTradesOnWeekends; }
        }

        /// <summary>
        /// The format of the main panel's prices.
        /// </summary>
        public string DefaultNumericFormat
        {
            get { return FormatDefinition.GetFormat(GetMainPanel().DecimalPrecision); }
        }

        /// <summary>
        /// The period's name; the chart's own when <paramref name="periodInfo"/> is null.
        /// </summary>
        public string GetPeriodDescription(ChartPeriodInfo periodInfo)
        {
            var info = periodInfo ?? PeriodInfo;
            return info.Periodicity == PeriodType.IntradayCustom ? info.GetShortDescription() : info.Periodicity.ToDescriptionAndShortcut();
        }

        /// <summary>
        /// The symbol's value of the given kind at <paramref name="date"/>; NaN where it has none.
        /// </summary>
        public double GetValueByTimeStamp(ISymbolInfo symbol, SeriesTypeOHLC seriesTypeOHLC, DateTime date)
        {
            var series = GetSeries(symbol, seriesTypeOHLC);
            return series == null ? double.NaN : series.GetValueByTimeStamp(date);
        }

        public void ResetCursor()
        {
            Cursor = null;
        }

        /// <summary>
        /// Hands the report to the host; with no host to send it, it fails.
        /// </summary>
        public void ReportBadTick(BadTick badTick, Action success, Action error)
        {
            var handler = BadTickReported;
            if (handler == null)
            {
                error();
                return;
            }

            handler(this, new BadTickReportEventArgs(badTick, success, error));
        }

        /// <summary>
        /// While the bar is being collected, a click on a panel collects the bar under it.
        /// </summary>
        private void OnBadTickMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (BadTick.BadTickMode != BadTickMode.Collect || !GetAllChartPanels().Any(p => p.RootCanvas.IsMouseOver))
            {
                return;
            }

            e.Handled = true;
            BadTick.Collect(e.GetPosition(GetMainPanel().RootCanvas));
        }
    }

    /// <summary>
    /// A bad-tick report for the host to send, with the answers it gives when it is done.
    /// </summary>
    public class BadTickReportEventArgs : EventArgs<BadTick>
    {
        public BadTickReportEventArgs(BadTick badTick, Action success, Action error)
            : base(badTick)
        {
            Success = success;
            Error = error;
        }

        public Action Success { get; private set; }

        public Action Error { get; private set; }
    }
}
