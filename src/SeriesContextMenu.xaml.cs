/*
 * Context menu for a chart series whose delete button raises a superposition-deleted event on the
 * owning StockChartX, passing the stored VarietyInfo. Assigning ChartX builds the delete button's
 * style and binds its colours to that chart's properties. ChartX must therefore be set before the
 * button is used. Show stretches the control over its parent panel and moves the inner
 * gridContainer to the requested point. As a result, clicks across the panel reach this control's
 * mouse handlers, which collapse it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using JalvaDor.LineStudies;
using JalvaDor.Indicators;

namespace JalvaDor
{
    public partial class SeriesContextMenu : UserControl
    {
        StockChartX _parent = null;
        public StockChartX ChartX
        {
            get { return _parent; }
            // Each assignment builds a new style. The bindings read ChartX, which already returns
            // the new value, so they track the chart just assigned.
            set
            {
                _parent = value;
                Style btn_style = new Style();
                btn_style.TargetType = typeof(Button);
                // Dynamic resources let the background and foreground follow later changes to
                // those resource keys.
                btn_style.Setters.Add(new Setter(Control.BackgroundProperty, new DynamicResourceExtension("ContextMenuBackground")));
                btn_style.Setters.Add(new Setter(Control.ForegroundProperty, new DynamicResourceExtension("ContextMenuForeground")));
                btn_style.Setters.Add(new Setter(Control.BorderBrushProperty, new Binding("BorderColor") { Source = ChartX }));
                Trigger trigger = new Trigger();
                trigger.Property = ButtonBase.IsPressedProperty;
                trigger.Value = true;
                trigger.Setters.Add(new Setter(Control.BackgroundProperty, new Binding("ContextMenuMouseDownBackground") { Source = ChartX }));
                trigger.Setters.Add(new Setter(Control.ForegroundProperty, new Binding("ContextMenuMouseDownForeground") { Source = ChartX }));

                Trigger trigger2 = new Trigger();
                trigger2.Property = UIElement.IsMouseOverProperty;
                trigger2.Value = true;
                trigger2.Setters.Add(new Setter(Control.BackgroundProperty, new Binding("ContextMenuMouseOverBackground") { Source = ChartX }));
                trigger2.Setters.Add(new Setter(Control.ForegroundProperty, new Binding("ContextMenuMouseOverForeground") { Source = ChartX }));

                // Both triggers set Background and Foreground. When both are active, WPF lets the
                // later-added hover trigger win.
                btn_style.Triggers.Add(trigger);
                btn_style.Triggers.Add(trigger2);

                DeleteItem.Style = btn_style;
            }
        }

        VarietyInfo _varietyInfo;
        public VarietyInfo VarietyInfo
        {
            get { return _varietyInfo; }
            set { _varietyInfo = value; }
        }
        public SeriesContextMenu()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(SeriesContextMenu_Loaded);
        }
        void SeriesContextMenu_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaching here means the z-index and mouse handlers are attached only once, even if
            // the control is loaded again.
            this.Loaded -= new RoutedEventHandler(SeriesContextMenu_Loaded);
            Panel.SetZIndex(this, StockChartX.ZINDEX_CONTEXTMENU);

            this.MouseLeftButtonUp += new MouseButtonEventHandler(SeriesContextMenu_MouseLeftButtonUp);
            this.MouseRightButtonDown += new MouseButtonEventHandler(SeriesContextMenu_MouseRightButtonDown);
        }
        void DeleteItem_Click(object sender, RoutedEventArgs e)
        {
            // Hides the menu before raising the event, so handlers see it already closed.
            Visibility = Visibility.Collapsed;
            SuperpositionDeletedEventArgs arg = new SuperpositionDeletedEventArgs(VarietyInfo);
            ChartX.RaiseSuperpositionDeletedEvent(arg);
        }
        public void Show(Point position)
        {
            Canvas.SetLeft(this, 0);
            Canvas.SetTop(this, 0);
            // The cast throws if Parent is not a Panel. ActualWidth and ActualHeight are zero
            // before the parent has been laid out.
            this.Width = ((Panel)Parent).ActualWidth;
            this.Height = ((Panel)Parent).ActualHeight;

            // The control was just pinned at the parent's origin, so position is read relative to
            // the parent's top-left corner.
            Canvas.SetLeft(gridContainer, position.X);
            Canvas.SetTop(gridContainer, position.Y);

            this.Visibility = System.Windows.Visibility.Visible;
        }
        void SeriesContextMenu_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // 点击区域外自动关闭菜单
            this.Visibility = System.Windows.Visibility.Collapsed;
        }
        void SeriesContextMenu_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // 点击区域外自动关闭菜单
            this.Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}
