using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace JalvaDor
{
    /// <summary>
    /// The statistics of the custom zoom's area (<see cref="ChartStatisticWindow"/>): the area's menu
    /// opens them on the main symbol's records in the area, the window's dates move the area onto
    /// other records, and hiding the area hides them. The window's colours and font sizes are the
    /// chart's.
    /// </summary>
    public partial class StockChartX
    {
        /// <summary>
        /// Each brush has a default, so the window has colours before any is set.
        /// </summary>
        public static readonly DependencyProperty ChartStatisticDatePickerBorderBrushProperty = RegisterStatisticBrush("ChartStatisticDatePickerBorderBrush", Brushes.Gray);
        public static readonly DependencyProperty ChartStatisticDatePickerBackgroundProperty = RegisterStatisticBrush("ChartStatisticDatePickerBackground", Brushes.White);
        public static readonly DependencyProperty ChartStatisticDatePickerForegroundProperty = RegisterStatisticBrush("ChartStatisticDatePickerForeground", Brushes.Black);
        public static readonly DependencyProperty ChartStatisticCloseForegroundProperty = RegisterStatisticBrush("ChartStatisticCloseForeground", Brushes.Gray);
        public static readonly DependencyProperty ChartStatisticBorderBrushProperty = RegisterStatisticBrush("ChartStatisticBorderBrush", Brushes.Gray);
        public static readonly DependencyProperty ChartStatisticWindowBorderBrushProperty = RegisterStatisticBrush("ChartStatisticWindowBorderBrush", Brushes.Gray);
        public static readonly DependencyProperty ChartStatisticWindowTitleBackgroundProperty = RegisterStatisticBrush("ChartStatisticWindowTitleBackground", Brushes.Gainsboro);
        public static readonly DependencyProperty ChartStatisticWindowBackgroundProperty = RegisterStatisticBrush("ChartStatisticWindowBackground", Brushes.White);
        public static readonly DependencyProperty ChartStatisticPeriodBackgroundProperty = RegisterStatisticBrush("ChartStatisticPeriodBackground", Brushes.WhiteSmoke);
        /// <summary>
        /// The two font sizes default to 12 and 14.
        /// </summary>
        public static readonly DependencyProperty InfoPanelFontSizeProperty =
            DependencyProperty.Register("InfoPanelFontSize", typeof(double), typeof(StockChartX), new PropertyMetadata(12.0));
        public static readonly DependencyProperty StatisticFontSizeProperty =
            DependencyProperty.Register("StatisticFontSize", typeof(double), typeof(StockChartX), new PropertyMetadata(14.0));

        private ChartStatisticWindow _statisticWindow;

        public Brush ChartStatisticDatePickerBorderBrush
        {
            get { return (Brush)GetValue(ChartStatisticDatePickerBorderBrushProperty); }
            set { SetValue(ChartStatisticDatePickerBorderBrushProperty, value); }
        }

        public Brush ChartStatisticDatePickerBackground
        {
            get { return (Brush)GetValue(ChartStatisticDatePickerBackgroundProperty); }
            set { SetValue(ChartStatisticDatePickerBackgroundProperty, value); }
        }

        public Brush ChartStatisticDatePickerForeground
        {
            get { return (Brush)GetValue(ChartStatisticDatePickerForegroundProperty); }
            set { SetValue(ChartStatisticDatePickerForegroundProperty, value); }
        }

        public Brush ChartStatisticCloseForeground
        {
            get { return (Brush)GetValue(ChartStatisticCloseForegroundProperty); }
            set { SetValue(ChartStatisticCloseForegroundProperty, value); }
        }

        public Brush ChartStatisticBorderBrush
        {
            get { return (Brush)GetValue(ChartStatisticBorderBrushProperty); }
            set { SetValue(ChartStatisticBorderBrushProperty, value); }
        }

        public Brush ChartStatisticWindowBorderBrush
        {
            get { return (Brush)GetValue(ChartStatisticWindowBorderBrushProperty); }
            set { SetValue(ChartStatisticWindowBorderBrushProperty, value); }
        }

        public Brush ChartStatisticWindowTitleBackground
        {
            get { return (Brush)GetValue(ChartStatisticWindowTitleBackgroundProperty); }
            set { SetValue(ChartStatisticWindowTitleBackgroundProperty, value); }
        }

        public Brush ChartStatisticWindowBackground
        {
            get { return (Brush)GetValue(ChartStatisticWindowBackgroundProperty); }
            set { SetValue(ChartStatisticWindowBackgroundProperty, value); }
        }

        public Brush ChartStatisticPeriodBackground
        {
            get { return (Brush)GetValue(ChartStatisticPeriodBackgroundProperty); }
            set { SetValue(ChartStatisticPeriodBackgroundProperty, value); }
        }

        public double InfoPanelFontSize
        {
            get { return (double)GetValue(InfoPanelFontSizeProperty); }
            set { SetValue(InfoPanelFontSizeProperty, value); }
        }

        public double StatisticFontSize
        {
            get { return (double)GetValue(StatisticFontSizeProperty); }
            set { SetValue(StatisticFontSizeProperty, value); }
        }

        /// <summary>
        /// Moves the zoom area onto the records from <paramref name="start"/> to
        /// <paramref name="end"/> (their days) and shows their statistics; nothing while none is
        /// there.
        /// </summary>
        public void UpdateStockStatistics(DateTime start, DateTime end)
        {
            // Only calendar days are compared, so every bar on the start day and on the end day is
            // included. The records come in index order.
            var records = Enumerable.Range(0, RecordCount).Where(i => TimeStamps[i].Date >= start.Date && TimeStamps[i].Date <= end.Date).ToList();
            // The area is moved only when there are records and a zoom area. Otherwise nothing
            // changes and no window opens.
            if (records.Count == 0 || _zoomArea == null)
            {
                return;
            }

            // The first record becomes the anchor and the last the end, so the area runs forwards.
            _zoomAreaAnchor = records[0];
            _zoomAreaEnd = records[records.Count - 1];
            ArrangeZoomArea();
            ShowZoomAreaStatistics();
        }

        public void HideStatisticWindow()
        {
            if (_statisticWindow != null)
            {
                _statisticWindow.HideStatistic();
            }
        }

        /// <summary>
        /// Shows the statistics of the zoom area's records: first shown beside the area's right
        /// edge, then only their values follow.
        /// </summary>
        private void ShowZoomAreaStatistics()
        {
            if (_statisticWindow == null)
            {
                // Owned by the chart's window. Closing it clears the field, so the next call
                // builds a fresh one.
                _statisticWindow = new ChartStatisticWindow(this) { Owner = Window.GetWindow(this) };
                _statisticWindow.Closed += (sender, e) => _statisticWindow = null;
            }

            var canvas = GetMainPanel().RootCanvas;
            // The window's corner is the area's right edge at the top of the main panel, in screen
            // coordinates.
            var corner = canvas.PointToScreen(new Point(Canvas.GetLeft(_zoomArea) + _zoomArea.Width, 0));
            // Anchor and end are ordered here because the area can run backwards from its anchor.
            _statisticWindow.ShowStatistic(GetStatistics(Math.Min(_zoomAreaAnchor, _zoomAreaEnd), Math.Max(_zoomAreaAnchor, _zoomAreaEnd)), corner.X, corner.Y, canvas.ActualHeight);
        }

        /// <summary>
        /// The statistics of the main symbol's bars from record <paramref name="first"/> to
        /// <paramref name="last"/>: the first open, the highest high, the lowest low, the last close,
        /// the change from that open to that close, and the volume traded.
        /// </summary>
        private ChartStatisticEventArgs GetStatistics(int first, int last)
        {
            var close = GetSeries(MainSymbol, SeriesTypeOHLC.Close);
            // Only bars that have a close count. RecordCount is the number of these bars, not the
            // span from first to last.
            var dates = Enumerable.Range(first, last - first + 1).Select(i => TimeStamps[i]).Where(close.HasValue).ToList();
            // Start and end come from the records themselves, even when those records have no
            // close.
            var args = new ChartStatisticEventArgs { StartTime = TimeStamps[first], EndTime = TimeStamps[last], RecordCount = dates.Count, StatisticInfo = new List<StatisticInfo>() };
            // Without any close the window gets the dates and no statistics.
            if (dates.Count == 0)
            {
                return args;
            }

            var open = GetStatisticValues(SeriesTypeOHLC.Open, dates);
            var high = GetStatisticValues(SeriesTypeOHLC.High, dates);
            var low = GetStatisticValues(SeriesTypeOHLC.Low, dates);
            var volume = GetStatisticValues(SeriesTypeOHLC.Volume, dates);
            // A missing open counts as 0, so the change is then the last close itself.
            var change = close[dates[dates.Count - 1]] - open.FirstOrDefault();
            // ScalePrecision 2 gives "F2", which writes 12.345 as "12.35" in the current culture.
            var format = "F" + ScalePrecision;
            args.StatisticInfo.Add(new StatisticInfo { Key = CultureResource.DATA_TABLE_OPEN, Value = open.FirstOrDefault().ToString(format, CultureInfo.CurrentCulture) });
            // DefaultIfEmpty shows 0 when no bar has a high (and the same for lows below).
            args.StatisticInfo.Add(new StatisticInfo { Key = CultureResource.DATA_TABLE_HIGH, Value = high.DefaultIfEmpty().Max().ToString(format, CultureInfo.CurrentCulture) });
            args.StatisticInfo.Add(new StatisticInfo { Key = CultureResource.DATA_TABLE_LOW, Value = low.DefaultIfEmpty().Min().ToString(format, CultureInfo.CurrentCulture) });
            args.StatisticInfo.Add(new StatisticInfo { Key = CultureResource.DATA_TABLE_LAST, Value = close[dates[dates.Count - 1]].ToString(format, CultureInfo.CurrentCulture) });
            args.StatisticInfo.Add(new StatisticInfo
            {
                Key = "Change",
                Value = change.ToString(format, CultureInfo.CurrentCulture) + (open.FirstOrDefault() == 0 ? string.Empty : " (" + (change / open[0]).ToString("P2", CultureInfo.CurrentCulture) + ")"),
                Foreground = change < 0 ? DownBrush : UpBrush
            });
            // Summed over the counted bars and shown without decimals.
            args.StatisticInfo.Add(new StatisticInfo { Key = CultureResource.DATA_TABLE_VOLUME, Value = volume.Sum().ToString("N0", CultureInfo.CurrentCulture) });
            return args;
        }

        /// <summary>
        /// The main symbol's values of <paramref name="type"/> at <paramref name="dates"/>, where it
        /// has them.
        /// </summary>
        private List<double> GetStatisticValues(SeriesTypeOHLC type, IEnumerable<DateTime> dates)
        {
            var series = GetSeries(MainSymbol, type);
            // A symbol without this series gives an empty list. Only dates where the series has a
            // value are kept, so the lists can be shorter than the dates.
            return series == null ? new List<double>() : dates.Where(series.HasValue).Select(d => series[d]).ToList();
        }

        private static DependencyProperty RegisterStatisticBrush(string name, Brush brush)
        {
            return DependencyProperty.Register(name, typeof(Brush), typeof(StockChartX), new PropertyMetadata(brush));
        }

        /// <summary>
        /// What the statistics window shows: the dates of the first and last records, how many
        /// bars they span and the statistics as captions and values.
        /// </summary>
        public class ChartStatisticEventArgs : EventArgs
        {
            public DateTime StartTime { get; set; }

            public DateTime EndTime { get; set; }

            public int RecordCount { get; set; }

            public List<StatisticInfo> StatisticInfo { get; set; }
        }
    }
}
