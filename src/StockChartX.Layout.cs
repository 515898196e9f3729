using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace JalvaDor
{
    /// <summary>
    /// The chart's rows (<see cref="RowDefinitions"/>): the panels; under them the calendar, as wide
    /// as the panels' canvases, with the dates of the records in view; and the scroll bar over the
    /// records. The rows of the drawing toolbar and of the table values stay empty.
    /// </summary>
    public partial class StockChartX
    {
        private readonly Canvas _calendar = new Canvas { ClipToBounds = true };
        private readonly ScrollBar _scroller = new ScrollBar { Orientation = Orientation.Horizontal, SmallChange = 1 };

        /// <summary>
        /// The format of the calendar's labels: the day and time of intraday bars, the month of
        /// monthly bars, the date of the others.
        /// </summary>
        private string CalendarFormat
        {
            get
            {
                if (IsIntraday)
                {
                    return FormatDefinition.ShortDayTimeFormat;
                }

                return PeriodType == PeriodType.Monthly ? FormatDefinition.AbreviatteMonthYearFormat : FormatDefinition.DayShortMonthYearFormat;
            }
        }

        private Grid CreateLayout()
        {
            var root = new Grid();
            for (var row = RowDefinitions.ToolBar; row <= RowDefinitions.TableValues; row++)
            {
                root.RowDefinitions.Add(new RowDefinition { Height = row == RowDefinitions.GridPanelsContainer ? new GridLength(1, GridUnitType.Star) : GridLength.Auto });
            }

            Grid.SetIsSharedSizeScope(root, true);
            Grid.SetRow(_panelsContainer, RowDefinitions.GridPanelsContainer);
            root.Children.Add(_panelsContainer);
            var calendar = new Grid();
            ChartPanel.AddYAxisColumns(calendar);
            Grid.SetColumn(_calendar, PanelColumnDefinitions.RootCanvas);
            calendar.Children.Add(_calendar);
            Grid.SetRow(calendar, RowDefinitions.Calendar);
            root.Children.Add(calendar);
            Grid.SetRow(_scroller, RowDefinitions.Scroller);
            root.Children.Add(_scroller);
            _scroller.Scroll += (sender, e) => ScrollTo((int)Math.Round(e.NewValue) + VisibleRecordCount);
            return root;
        }

        /// <summary>
        /// Labels every so many records in view, on the records whose index is a multiple of that
        /// step (so that a label keeps its record as the chart scrolls), as many as fit side by side.
        /// </summary>
        private void PaintCalendar()
        {
            var timeStamps = TimeStamps;
            var first = FirstVisibleRecord;
            var last = Math.Min(LastVisibleRecord, timeStamps.Count);
            var count = 0;
            if (last > first)
            {
                var format = CalendarFormat;
                var widest = GetCalendarLabel(0, timeStamps[last - 1].ToString(format)).DesiredSize.Width;
                var step = (int)Math.Ceiling((widest + AxisFontSize) / IntervalWidth);
                for (var i = (first + step - 1) / step * step; i < last; i += step)
                {
                    Canvas.SetLeft(GetCalendarLabel(count++, timeStamps[i].ToString(format)), GetXPixel(i - first));
                }
            }

            for (var i = count; i < _calendar.Children.Count; i++)
            {
                _calendar.Children[i].Visibility = Visibility.Collapsed;
            }
        }

        private FrameworkElement GetCalendarLabel(int index, string text)
        {
            if (index == _calendar.Children.Count)
            {
                _calendar.Children.Add(new TextBlock { FontFamily = AxisFontFamily, FontSize = AxisFontSize, FontWeight = AxisFontWeight });
            }

            var label = (TextBlock)_calendar.Children[index];
            label.Text = text;
            label.Visibility = Visibility.Visible;
            label.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            _calendar.Height = label.DesiredSize.Height;
            return label;
        }

        /// <summary>
        /// The scroll bar follows the view: its value the first record in view, its page the
        /// records in view.
        /// </summary>
        private void UpdateScroller()
        {
            var visible = LastVisibleRecord - FirstVisibleRecord;
            _scroller.Maximum = Math.Max(0, RecordCount - visible);
            _scroller.ViewportSize = visible;
            _scroller.LargeChange = Math.Max(1, visible);
            _scroller.Value = FirstVisibleRecord;
        }
    }
}
