/*
 * A themed tool window for a StockChartX chart. It shows a record count, a list of statistic items
 * and a start/end date range. Its colours and font sizes are bound two-way to properties on the
 * shared chart. ShowStatistic fills in the data and, on the first show after HideStatistic, places
 * the window from DPI-scaled start coordinates. When the user changes a date, the window calls
 * back into the chart's UpdateStockStatistics, and _InputCode stops that callback when the code
 * sets the dates itself. ChangeDragState switches between free dragging and a mode where the
 * window follows the cursor across the main chart's paintable area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace JalvaDor
{
    /// <summary>
    /// ChartStatisticWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ChartStatisticWindow : Window
    {
        #region 对象
        /// <summary>
        /// The chart is the Source of every binding in SetSkinColor and the target of the hide and
        /// recompute calls. It is set once, in the constructor, before anything binds to it.
        /// </summary>
        StockChartX _sharedStockChart;
        /// <summary>
        /// Set only through ChangeDragState, and read only in wind_MouseMove while _dragAble is
        /// false. In that mode the cursor is measured against this container's main chart.
        /// </summary>
        PanelsContainer _PanelsContainer;
        /// <summary>
        /// True means the left button drags the window and InitialLocation centres it vertically on
        /// the owner. False means mouse moves make it follow the cursor horizontally. The
        /// constructor starts it as true.
        /// </summary>
        bool _dragAble = false;
        /// <summary>
        /// True while the window has been shown since the last HideStatistic. While it is set,
        /// further ShowStatistic calls only refresh the content and leave the position alone.
        /// </summary>
        bool visibilityChanged = false;
        /// <summary>
        /// Raised around code that assigns SelectedDate, so the date-changed handlers return early
        /// instead of asking the chart to recompute.
        /// </summary>
        bool _InputCode = false;
        /// <summary>
        /// Set by the theme-change handler and cleared at the end of every ShowStatistic call.
        /// </summary>
        public bool ThemeChangedFirstShow;
        /// <summary>
        /// Target Left in screen units. ShowStatistic sets it from DPI-scaled coordinates, and
        /// follow mode sets it beside the cursor.
        /// </summary>
        internal double X;
        /// <summary>
        /// Y and _ownerHeight give the top and height of the owner area; InitialLocation centres
        /// the window vertically within it.
        /// </summary>
        internal double Y;
        internal double _ownerHeight;
        /// <summary>
        /// wind_MouseMove invokes this when the cursor leaves the paintable area in follow mode, so
        /// it must be assigned before that mode is used.
        /// </summary>
        public Action StopZoomStatisticResize;

        #endregion

        #region 属性
        /// <summary>
        /// 文本框的前景色
        /// </summary>
        public Brush TextblockForeground
        {
            set { SetValue(TextblockForegroundProperty, value); }
            get { return (Brush)GetValue(TextblockForegroundProperty); }
        }
        /// <summary>
        /// Unlike the brushes below, this one is not bound. SetSkinColor copies the chart's
        /// FontForeground once, so later changes to that value on the chart do not reach this
        /// window.
        /// </summary>
        public static DependencyProperty TextblockForegroundProperty = DependencyProperty.Register("TextblockForeground", typeof(Brush)
           , typeof(ChartStatisticWindow), new FrameworkPropertyMetadata(
           new SolidColorBrush(Color.FromRgb(216, 223, 236))));

        /// <summary>
        /// 控件边线颜色
        /// </summary>
        public static readonly DependencyProperty DatePickerBorderBrushProperty = DependencyProperty.Register("DatePickerBorderBrush"
             , typeof(Brush), typeof(ChartStatisticWindow), new PropertyMetadata(new SolidColorBrush(
           Color.FromRgb(35, 35, 37))));
        public Brush DatePickerBorderBrush
        {
            set { SetValue(DatePickerBorderBrushProperty, value); }
            get { return (Brush)GetValue(DatePickerBorderBrushProperty); }
        }
        /// <summary>
        /// 控件背景色
        /// </summary>
        public static readonly DependencyProperty DatePickerBackgroundProperty = DependencyProperty.Register("DatePickerBackground"
             , typeof(Brush), typeof(ChartStatisticWindow), new PropertyMetadata(new SolidColorBrush(
           Color.FromRgb(51, 51, 55))));
        public Brush DatePickerBackground
        {
            set { SetValue(DatePickerBackgroundProperty, value); }
            get { return (Brush)GetValue(DatePickerBackgroundProperty); }
        }
        /// <summary>
        /// 控件前景色
        /// </summary>
        public static readonly DependencyProperty DatePickerForegroundProperty = DependencyProperty.Register("DatePickerForeground"
             , typeof(Brush), typeof(ChartStatisticWindow), new PropertyMetadata(new SolidColorBrush(
           Color.FromRgb(225, 225, 225))));
        public Brush DatePickerForeground
        {
            set { SetValue(DatePickerForegroundProperty, value); }
            get { return (Brush)GetValue(DatePickerForegroundProperty); }
        }
        /// <summary>
        /// 关闭按钮色
        /// </summary>
        public static readonly DependencyProperty CloseForegroundProperty = DependencyProperty.Register("CloseForeground"
             , typeof(Brush), typeof(ChartStatisticWindow), new PropertyMetadata(new SolidColorBrush(
           Color.FromRgb(140, 164, 182))));
        public Brush CloseForeground
        {
            set { SetValue(CloseForegroundProperty, value); }
            get { return (Brush)GetValue(CloseForegroundProperty); }
        }

        /// <summary>
        /// 窗体边线颜色
        /// </summary>
        public static readonly DependencyProperty MainBorderBrushProperty = DependencyProperty.Register("MainBorderBrush"
             , typeof(Brush), typeof(ChartStatisticWindow), new PropertyMetadata(new SolidColorBrush(
           Color.FromRgb(0, 0, 0))));
        public Brush MainBorderBrush
        {
            set { SetValue(MainBorderBrushProperty, value); }
            get { return (Brush)GetValue(MainBorderBrushProperty); }
        }

        /// <summary>
        /// 大窗体边线
        /// </summary>
        public static readonly DependencyProperty WindowBorderBrushProperty = DependencyProperty.Register("WindowBorderBrush"
             , typeof(Brush), typeof(ChartStatisticWindow), new PropertyMetadata(new SolidColorBrush(
           Color.FromRgb(0, 0, 0))));
        public Brush WindowBorderBrush
        {
            set { SetValue(WindowBorderBrushProperty, value); }
            get { return (Brush)GetValue(WindowBorderBrushProperty); }
        }

        /// <summary>
        /// 统计框体背景色
        /// </summary>
        public static readonly DependencyProperty PeriodBackgroundProperty = DependencyProperty.Register("PeriodBackground"
             , typeof(Brush), typeof(ChartStatisticWindow), new PropertyMetadata(new SolidColorBrush(
           Color.FromRgb(0, 0, 0))));
        public Brush PeriodBackground
        {
            set { SetValue(PeriodBackgroundProperty, value); }
            get { return (Brush)GetValue(PeriodBackgroundProperty); }
        }
        /// <summary>
        /// 文本框字体大小
        /// </summary>
        public static readonly DependencyProperty StatisticFontSizeProperty = DependencyProperty.Register("StatisticFontSize"
            , typeof(double), typeof(ChartStatisticWindow), new PropertyMetadata(14.0));
        public double StatisticFontSize
        {
            set { SetValue(StatisticFontSizeProperty, value); }
            get { return (double)GetValue(StatisticFontSizeProperty); }
        }

        /// <summary>
        /// 日期选择框是否显示
        /// </summary>
        public static readonly DependencyProperty ShowDatePickerProperty = DependencyProperty.Register("ShowDatePicker"
            , typeof(bool), typeof(ChartStatisticWindow), new PropertyMetadata(true));
        /// <summary>
        /// ShowStatistic sets this false when the chart's crosshair time format contains "MM", and
        /// fills the year text boxes instead.
        /// </summary>
        public bool ShowDatePicker
        {
            set { SetValue(ShowDatePickerProperty, value); }
            get { return (bool)GetValue(ShowDatePickerProperty); }
        }

        #endregion

        #region 构造函数

        public ChartStatisticWindow(StockChartX chartX)
        {
            // Drag mode is on by default, so the first placement also centres the window
            // vertically.
            _dragAble = true;
            // Must be stored before SetSkinColor, which uses it as the binding Source.
            // SetSkinColor also needs InitializeComponent to have created borderTitle and
            // borderMain.
            _sharedStockChart = chartX;
            InitializeComponent();
            // Fixed size; the window is only moved, never resized by the user.
            this.ResizeMode = System.Windows.ResizeMode.NoResize;
            // Placement is deferred to Loaded, see ChartStatisticWindow_Loaded.
            this.Loaded += new RoutedEventHandler(ChartStatisticWindow_Loaded);
            SetSkinColor();
            // The initial dates are set under the guard, so building the window never triggers
            // UpdateStockStatistics.
            _InputCode = true;
            DpStartTime.SelectedDate = DateTime.Now;
            DpEndTime.SelectedDate = DateTime.Now;
            _InputCode = false;
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// 设置信息窗默认样式
        /// </summary>
        public void SetSkinColor()
        {
            //日期选择框边线颜色   
            this.SetBinding(DatePickerBorderBrushProperty, new Binding
            {
                Path = new PropertyPath(StockChartX.ChartStatisticDatePickerBorderBrushProperty.Name),
                Mode = BindingMode.TwoWay,
                Source = _sharedStockChart
            });
            //日期选择框背景色
            this.SetBinding(DatePickerBackgroundProperty, new Binding
            {
                Path = new PropertyPath(StockChartX.ChartStatisticDatePickerBackgroundProperty.Name),
                Mode = BindingMode.TwoWay,
                Source = _sharedStockChart
            });
            //日期选择框前景色
            this.SetBinding(DatePickerForegroundProperty, new Binding
            {
                Path = new PropertyPath(StockChartX.ChartStatisticDatePickerForegroundProperty.Name),
                Mode = BindingMode.TwoWay,
                Source = _sharedStockChart
            });
            //关闭按钮色
            this.SetBinding(CloseForegroundProperty, new Binding
            {
                Path = new PropertyPath(StockChartX.ChartStatisticCloseForegroundProperty.Name),
                Mode = BindingMode.TwoWay,
                Source = _sharedStockChart
            });
            //窗体边线颜色
            this.SetBinding(MainBorderBrushProperty, new Binding
            {
                Path = new PropertyPath(StockChartX.ChartStatisticBorderBrushProperty.Name),
                Mode = BindingMode.TwoWay,
                Source = _sharedStockChart
            });
            //大窗体边线颜色
            this.SetBinding(WindowBorderBrushProperty, new Binding
            {
                Path = new PropertyPath(StockChartX.ChartStatisticWindowBorderBrushProperty.Name),
                Mode = BindingMode.TwoWay,
                Source = _sharedStockChart
            });
            //标题背景色
            this.borderTitle.SetBinding(Border.BackgroundProperty, new Binding
            {
                Path = new PropertyPath(StockChartX.ChartStatisticWindowTitleBackgroundProperty.Name),
                Mode = BindingMode.TwoWay,
                Source = _sharedStockChart
            });
            //主体背景色
            this.borderMain.SetBinding(Border.BackgroundProperty, new Binding
            {
                Path = new PropertyPath(StockChartX.ChartStatisticWindowBackgroundProperty.Name),
                Mode = BindingMode.TwoWay,
                Source = _sharedStockChart
            });
            //统计框背景色
            this.SetBinding(PeriodBackgroundProperty, new Binding
            {
                Path = new PropertyPath(StockChartX.ChartStatisticPeriodBackgroundProperty.Name),
                Mode = BindingMode.TwoWay,
                Source = _sharedStockChart
            });

            // Every binding in this method is TwoWay with the shared chart as Source, so assigning
            // any of these properties on the window also writes the value back to the chart. The
            // window's own FontSize follows the chart's info panel size.
            this.SetBinding(Control.FontSizeProperty, new Binding
            {
                Path = new PropertyPath(StockChartX.InfoPanelFontSizeProperty.Name),
                Mode = BindingMode.TwoWay,
                Source = _sharedStockChart
            });
            // Kept separate from FontSize above: statistic text follows the chart's
            // StatisticFontSize instead.
            this.SetBinding(StatisticFontSizeProperty, new Binding
            {
                Path = new PropertyPath(StockChartX.StatisticFontSizeProperty.Name),
                Mode = BindingMode.TwoWay,
                Source = _sharedStockChart
            });


            TextblockForeground = _sharedStockChart.FontForeground;
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// ChartStatisticWindow_Loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChartStatisticWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Placement waits for Loaded because InitialLocation centres the window using
            // ActualHeight, which is only measured after layout.
            InitialLocation();
            // The ThemeChanged event is not public, so its add accessor is fetched through
            // reflection with nonPublic set to true and invoked directly. WPF's Window has no such
            // event, so GetEvent returns null here and nothing is hooked.
            this.GetType().GetEvent("ThemeChanged", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetAddMethod(true).Invoke(this, new EventHandler[] { FrameworkElement_ThemeChanged });
        }
        private void FrameworkElement_ThemeChanged(object sender, EventArgs e)
        {
            // Records that a theme change happened; ShowStatistic clears the flag again.
            ThemeChangedFirstShow = true;
        }

        /// <summary>
        /// 初始化窗口位置
        /// </summary>
        private void InitialLocation()
        {
            // Left always comes from X. Top is changed only in drag mode, so in follow mode the
            // window moves sideways only. Example: with Y=100, _ownerHeight=600 and
            // ActualHeight=200, Top = 100 + (600 - 200) / 2 = 300.
            this.Left = X;
            if (_dragAble)
                this.Top = Y + (_ownerHeight - this.ActualHeight) / 2;
        }
        /// <summary>
        /// CloseCanvas_MouseEnter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CloseCanvas_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hover highlight for the close glyph.
            CloseCanvas.Background = Brushes.Red;
            ClosePath.Fill = Brushes.White;
        }
        /// <summary>
        /// CloseCanvas_MouseLeave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CloseCanvas_MouseLeave(object sender, MouseEventArgs e)
        {
            CloseCanvas.Background = Brushes.Transparent;
            // Restores the themed colour rather than a fixed one, so the glyph still matches the
            // chart's skin after hovering.
            ClosePath.Fill = CloseForeground;
        }
        /// <summary>
        /// CloseCanvas_MouseLeftButtonDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CloseCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Closing goes through the chart's HideStatisticWindow rather than calling Hide here.
            _sharedStockChart.HideStatisticWindow();
        }
        /// <summary>
        /// borderMain_MouseLeftButtonDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void borderMain_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }
        /// <summary>
        /// borderTitle_MouseLeftButtonDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void borderTitle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }
        /// <summary>
        /// wind_MouseMove
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void wind_MouseMove(object sender, MouseEventArgs e)
        {
            // Any exception from either branch is swallowed, so a failed move just skips that
            // mouse event.
            try
            {
                // In drag mode, holding the left button moves the window with the mouse.
                if (e.LeftButton == MouseButtonState.Pressed &&_dragAble)
                {
                    this.DragMove();
                }
                if (!_dragAble)
                {
                    // The cursor is converted to screen coordinates so it can be compared with
                    // Left, which is also in screen units.
                    Point point = _PanelsContainer.PointToScreen(new Point(e.GetPosition(_PanelsContainer).X,
                        e.GetPosition(_PanelsContainer).Y));
                    // The range check below uses container-relative X, with 5 px of slack past the
                    // right edge. Example: with PaintableRight=800, X=804 still follows, while
                    // X=805 stops.
                    double currentX = e.GetPosition(_PanelsContainer).X;
                    //当前位置小于plotcontent左边 或 大于plotContent右边
                    if (currentX < _PanelsContainer._mainViewChart.PaintableLeft || currentX >= _PanelsContainer._mainViewChart.PaintableRight+5)
                    {
                        // Leaving the paintable area ends follow mode through the owner's callback
                        // and does not move the window.
                        this.StopZoomStatisticResize();
                        return;
                    }
                    // If the cursor is in the window's left third, the window jumps to the right
                    // of the cursor; otherwise its right edge goes 5 px left of it. Example: with
                    // Left=400 and Width=300, a cursor at 450 gives X=455, and a cursor at 600
                    // gives X=600-300-5=295.
                    if (point.X >= Left && point.X < Left + this.Width / 3)
                    {
                        X = point.X +5;
                    }
                    else
                    {
                        X = point.X - Width-5;
                    }
                    InitialLocation();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 向上查找父对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public T GetParentObject<T>(DependencyObject obj, string name) where T : FrameworkElement
        {
            // The search starts at the parent, so obj itself is never returned. It returns null if
            // no ancestor matches.
            DependencyObject parent = VisualTreeHelper.GetParent(obj);
            while (parent != null)
            {
                // A null or empty name matches the first ancestor of type T. The non-short-circuit
                // | still evaluates both sides, which is harmless because parent has already been
                // cast-checked.
                if (parent is T && (((T)parent).Name == name | string.IsNullOrEmpty(name)))
                {
                    return (T)parent;
                }
                parent = VisualTreeHelper.GetParent(parent);
            }
            return null;
        }
        /// <summary>
        /// 改变拖动状态
        /// </summary>
        /// <param name="value"></param>
        public void ChangeDragState(bool value, PanelsContainer obj)
        {
            // Must be called with a non-null container before switching to follow mode (false),
            // because wind_MouseMove reads it there.
            _dragAble = value;
            _PanelsContainer = obj;
        }
        /// <summary>
        /// 显示统计窗口
        /// </summary>
        /// <param name="e"></param>
        /// <param name="startX"></param>
        /// <param name="startY"></param>
        /// <param name="ownerHeight"></param>
        public void ShowStatistic(StockChartX.ChartStatisticEventArgs e, double startX, double startY, double ownerHeight)
        {
            // The check is case-sensitive, so only "MM" matters and a format containing just "mm"
            // keeps the date pickers. When it matches, both boxes show only the four-digit year.
            if (_sharedStockChart.CrossHairsTextTimeFormat.Contains("MM"))
            {
                TxtStartTime.Text = e.StartTime.ToString("yyyy");
                TxtEndTime.Text = e.EndTime.ToString("yyyy");
                ShowDatePicker = false;
            }
            else
            {
                ShowDatePicker = true;
            }
            // The pickers are filled under the guard even when hidden, so the handlers see this as
            // a code change and do not call back into the chart.
            _InputCode = true;

            DpStartTime.SelectedDate = e.StartTime;
            DpEndTime.SelectedDate = e.EndTime;
            _InputCode = false;
            tbRecordCount.Text = e.RecordCount.ToString();
            // The list is replaced on each call rather than merged with the previous one.
            itemsControl.ItemsSource = e.StatisticInfo;
            // Position is computed only on the first show since the last hide. Later calls while
            // visible leave wherever the user or follow mode put the window.
            if (!visibilityChanged)
            {
                float dpi = ScreenHelper.GetDpiRatio();
                // Start coordinates are multiplied by the ratio from ScreenHelper.GetDpiRatio,
                // plus 5 px of horizontal offset. Example: startX=100 with a ratio of 1.5 gives
                // X=155.
                X = (double)startX * dpi + 5;
                Y = (double)startY * dpi;
                _ownerHeight = ownerHeight;
                // The window is placed directly only when it has already been measured and hidden.
                // On the very first show ActualHeight is still 0, so placement is left to the
                // Loaded handler.
                if (this.ActualHeight > 0 && this.Visibility == System.Windows.Visibility.Hidden)
                    InitialLocation();
                this.Show();
                visibilityChanged = true;
            }
            ThemeChangedFirstShow = false;
        }
        /// <summary>
        /// 隐藏统计窗口
        /// </summary>
        public void HideStatistic()
        {
            // Clearing the flag makes the next ShowStatistic recompute the position.
            this.Hide();
            visibilityChanged = false;
        }

        /// <summary>
        /// DpStartTime_SelectedDateChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DpStartTime_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // Both dates must be set and the change must come from the user. Because both HasValue
            // checks have passed, the MinValue and MaxValue fallbacks below are never used. No
            // start-before-end check is made here; the pair is passed as is.
            if (!DpStartTime.SelectedDate.HasValue || !DpEndTime.SelectedDate.HasValue || _InputCode)
                return;
            _sharedStockChart.UpdateStockStatistics(DpStartTime.SelectedDate.GetValueOrDefault(DateTime.MinValue), DpEndTime.SelectedDate.GetValueOrDefault(DateTime.MaxValue));
        }
        /// <summary>
        /// DpEndTime_SelectedDateChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DpEndTime_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same rule as the start picker: a change to either date sends the full current pair
            // to the chart.
            if (!DpStartTime.SelectedDate.HasValue || !DpEndTime.SelectedDate.HasValue || _InputCode)
                return;
            _sharedStockChart.UpdateStockStatistics(DpStartTime.SelectedDate.GetValueOrDefault(DateTime.MinValue), DpEndTime.SelectedDate.GetValueOrDefault(DateTime.MaxValue));
        }
        /// <summary>
        /// wind_KeyDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void wind_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Escape closes the window the same way as the close button, through the chart.
            if (e.Key == Key.Escape)
            {
                _sharedStockChart.HideStatisticWindow();

            }
        }

        #endregion

    }
}
