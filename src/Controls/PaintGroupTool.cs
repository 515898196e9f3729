/*
 * Shows a draggable toolbar of paint-tool groups for a StockChartX chart and keeps the chart's
 * tool selection in step with what the user picks. Each group is one ListBox entry whose template
 * holds a ComboBox named PART_Select, and that ComboBox is hooked once the template is applied and
 * the item containers exist. Picking a tool selects its group's list entry, which clears every
 * tool's IsSelected flag and marks the group's chosen tool. Dragging the control moves it on its
 * parent Canvas. Finishing a drawing, releasing the mouse or loading the control resets the
 * selection and puts the chart back to Ready.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using JalvaDor.Commands;

namespace JalvaDor.Controls
{
    /// <summary>
    /// OnApplyTemplate throws unless the template has this button and a ListBox named
    /// PART_PaintGroupTools.
    /// </summary>
    [TemplatePart(Name = "PART_CloseButton", Type = typeof(Button))]
    public class PaintGroupTool : Control
    {
        /// <summary>
        /// The groups shown in PART_PaintGroupTools. Groups added after load are only hooked up
        /// through AddPaintTool or AddPaintTools, which call RefreshValue.
        /// </summary>
        public ObservableCollection<PaintToolGroupItem> GroupItemsSource { get; set; }
        private ListBox PaintGroupToolsList;
        public Action<PaintToolGroupItem> SelectedItemChanged;
        /// <summary>
        /// Stays false until Loaded has run RefreshValue, so list selections made during template
        /// setup do not mark any tool.
        /// </summary>
        private bool isInit = false;
        /// <summary>
        /// Command bound to by the item template; its parameter is the clicked PaintToolItem,
        /// handled by Click.
        /// </summary>
        public ICommand ClickCommand { get; set; }
        /// <summary>
        /// All five brushes default to gray until the chart-bound constructor binds them to the
        /// chart.
        /// </summary>
        static PaintGroupTool()
        {
            PaintToolBarBackgroundProperty = DependencyProperty.Register("PaintToolBarBackground", typeof(Brush), typeof(PaintGroupTool), new PropertyMetadata(new SolidColorBrush(Colors.Gray)));
            PaintToolBarBorderBrushProperty = DependencyProperty.Register("PaintToolBarBorderBrush", typeof(Brush), typeof(PaintGroupTool), new PropertyMetadata(new SolidColorBrush(Colors.Gray)));
            PaintToolBarButtonMouseOverBrushProperty = DependencyProperty.Register("PaintToolBarButtonMouseOverBrush", typeof(Brush), typeof(PaintGroupTool), new PropertyMetadata(new SolidColorBrush(Colors.Gray)));
            PaintToolBarButtonPressBrushProperty = DependencyProperty.Register("PaintToolBarButtonPressBrush", typeof(Brush), typeof(PaintGroupTool), new PropertyMetadata(new SolidColorBrush(Colors.Gray)));
            PaintToolBarButtonForegroundProperty = DependencyProperty.Register("PaintToolBarButtonForeground", typeof(Brush), typeof(PaintGroupTool), new PropertyMetadata(new SolidColorBrush(Colors.Gray)));
            // Points the control at its default theme style, which is where PART_CloseButton and
            // PART_PaintGroupTools come from.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PaintGroupTool), new FrameworkPropertyMetadata(typeof(PaintGroupTool)));
        }
        public PaintGroupTool()
        {
            ClickCommand = new RelayCommand(Click);
            this.GroupItemsSource = new ObservableCollection<PaintToolGroupItem>();
            this.Loaded += PaintGroupTool_Loaded;
        }
        private void PaintGroupTool_Loaded(object sender, RoutedEventArgs e)
        {
            RefreshValue();
            isInit = true;
        }
        /// <summary>
        /// Runs when a group becomes the selected list entry, including when
        /// Select_SelectionChanged or Click selects it. Only tools with an Action get marked, so a
        /// group whose chosen tool has no Action leaves the old marks in place.
        /// </summary>
        private void PaintGroupToolsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isInit)
                return;
            var item = PaintGroupToolsList.SelectedItem as PaintToolGroupItem;
            if (item != null && item.SelectedPaintToolItems != null && item.SelectedPaintToolItems.Action != null)
            {
                // Clears every tool in every group first, so at most one tool is marked after this
                // handler.
                ResetCombox();
                item.SelectedPaintToolItems.IsSelected = true;
            }
        }
        /// <summary>
        /// Clears the list selection, which fires PaintGroupToolsList_SelectionChanged with no
        /// selected item, so nothing gets marked. It then clears all tool flags and sets the chart
        /// status back to Ready.
        /// </summary>
        internal void ResetPaintToolList()
        {
            if (PaintGroupToolsList == null) return;
            PaintGroupToolsList.SelectedIndex = -1;
            ResetCombox();
            _chartX.Status = ChartStatus.Ready;
        }
        private void ResetCombox()
        {
            // An empty collection simply clears nothing.
            if (GroupItemsSource == null)
                return;
            foreach (var groupItem in GroupItemsSource)
            {
                if (groupItem == null)
                    continue;
                foreach (PaintToolItem item in groupItem.PaintToolItems)
                {
                    item.IsSelected = false;
                }
            }
        }
        /// <summary>
        /// Depth-first search that tests each child before going into that child's subtree. It
        /// returns the first descendant of type T in that order, or null if there is none.
        /// </summary>
        private T GetChildByType<T>(DependencyObject element) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(element, i);
                if (child != null && child is T)
                {
                    return (T)child;
                }
                else
                {
                    T childOfChild = GetChildByType<T>(child);
                    if (childOfChild != null)
                        return childOfChild;
                }
            }
            return null;
        }

        #region 画笔的颜色设置
        public Brush PaintToolBarBackground
        {
            get { return (Brush)GetValue(PaintToolBarBackgroundProperty); }
            set { SetValue(PaintToolBarBackgroundProperty, value); }
        }
        public Brush PaintToolBarBorderBrush
        {
            get { return (Brush)GetValue(PaintToolBarBorderBrushProperty); }
            set { SetValue(PaintToolBarBorderBrushProperty, value); }
        }

        public Brush PaintToolBarButtonMouseOverBrush
        {
            get { return (Brush)GetValue(PaintToolBarButtonMouseOverBrushProperty); }
            set { SetValue(PaintToolBarButtonMouseOverBrushProperty, value); }
        }

        public Brush PaintToolBarButtonPressBrush
        {
            get { return (Brush)GetValue(PaintToolBarButtonPressBrushProperty); }
            set { SetValue(PaintToolBarButtonPressBrushProperty, value); }
        }

        public Brush PaintToolBarButtonForeground
        {
            get { return (Brush)GetValue(PaintToolBarButtonForegroundProperty); }
            set { SetValue(PaintToolBarButtonForegroundProperty, value); }
        }

        /// <summary>
        /// Registered in the static constructor. The chart-bound constructor binds each one two-way
        /// to the StockChartX property with the same name.
        /// </summary>
        public static readonly DependencyProperty PaintToolBarBackgroundProperty;

        public static readonly DependencyProperty PaintToolBarBorderBrushProperty;

        public static readonly DependencyProperty PaintToolBarButtonMouseOverBrushProperty;

        public static readonly DependencyProperty PaintToolBarButtonPressBrushProperty;

        public static readonly DependencyProperty PaintToolBarButtonForegroundProperty;

        #endregion
        /// <summary>
        /// Set only by the two-argument constructor. ResetPaintToolList and the mouse handlers use
        /// it.
        /// </summary>
        private StockChartX _chartX;
        private PanelsContainer _container;
        internal PanelsContainer container { get { return _container; } set { _container = value; } }
        /// <summary>
        /// Wires the drag handlers and the brush bindings and subscribes to the chart's
        /// drawing-complete event. Use this constructor for chart-hosted toolbars.
        /// </summary>
        public PaintGroupTool(StockChartX chartX, PanelsContainer container)
            : this()
        {
            _chartX = chartX;
            this.container = container;
            this.MouseLeftButtonDown += new MouseButtonEventHandler(InfoPanel_MouseLeftButtonDown);
            this.MouseLeftButtonUp += new MouseButtonEventHandler(InfoPanel_MouseLeftButtonUp);
            this.MouseMove += new MouseEventHandler(InfoPanel_MouseMove);
            // TwoWay means that a brush set on this control also changes the chart's property, and
            // the reverse.
            Binding bd = new Binding() { Path = new PropertyPath(StockChartX.PaintToolBarBackgroundProperty), Mode = BindingMode.TwoWay, Source = _chartX };
            BindingOperations.SetBinding(this, PaintToolBarBackgroundProperty, bd);
            Binding bd1 = new Binding() { Path = new PropertyPath(StockChartX.PaintToolBarBorderBrushProperty), Mode = BindingMode.TwoWay, Source = _chartX };
            BindingOperations.SetBinding(this, PaintToolBarBorderBrushProperty, bd1);
            Binding bd2 = new Binding() { Path = new PropertyPath(StockChartX.PaintToolBarButtonMouseOverBrushProperty), Mode = BindingMode.TwoWay, Source = _chartX };
            BindingOperations.SetBinding(this, PaintToolBarButtonMouseOverBrushProperty, bd2);
            Binding bd3 = new Binding() { Path = new PropertyPath(StockChartX.PaintToolBarButtonPressBrushProperty), Mode = BindingMode.TwoWay, Source = _chartX };
            BindingOperations.SetBinding(this, PaintToolBarButtonPressBrushProperty, bd3);
            Binding bd4 = new Binding() { Path = new PropertyPath(StockChartX.PaintToolBarButtonForegroundProperty), Mode = BindingMode.TwoWay, Source = _chartX };
            BindingOperations.SetBinding(this, PaintToolBarButtonForegroundProperty, bd4);
            // When the user finishes a drawing, the toolbar drops its selection, so the next
            // drawing needs a new pick.
            chartX.UserDrawingComplete += new EventHandler<StockChartX.UserDrawingCompleteEventArgs>(chartX_UserDrawingComplete);
        }
        void chartX_UserDrawingComplete(object sender, StockChartX.UserDrawingCompleteEventArgs e)
        {
            ResetPaintToolList();
        }
        /// <summary>
        /// The group's SelectedPaintToolItems is left as it is, unlike in AddPaintTools.
        /// </summary>
        internal void AddPaintTool(PaintToolGroupItem paintTool)
        {
            GroupItemsSource.Add(paintTool);
            RefreshValue();
        }
        internal void AddPaintTools(List<PaintToolGroupItem> paintTools)
        {
            if (paintTools == null) return;
            foreach (var pt in paintTools)
            {
                // Each group starts with its first tool chosen, or null if it has no tools.
                pt.SelectedPaintToolItems = pt.PaintToolItems.FirstOrDefault();
                GroupItemsSource.Add(pt);
            }
            RefreshValue();
        }
        /// <summary>
        /// Returns early until OnApplyTemplate has found the list. Otherwise it resets the
        /// selection and re-hooks every group's PART_Select ComboBox.
        /// </summary>
        private void RefreshValue()
        {
            if (PaintGroupToolsList == null)
                return;
            ResetPaintToolList();
            // Forces a layout pass so the ItemContainerGenerator has built containers. Without it,
            // ContainerFromItem can return null for new items.
            UpdateLayout();

            try
            {
                foreach (PaintToolGroupItem groupInfo in this.GroupItemsSource)
                {
                    var listBoxItem = (ListBoxItem)PaintGroupToolsList.ItemContainerGenerator.ContainerFromItem(groupInfo);
                    var presenter = GetChildByType<ContentPresenter>(listBoxItem);
                    // Looks the ComboBox up in the item's DataTemplate scope, because
                    // GetTemplateChild cannot reach inside item templates.
                    var select = presenter.ContentTemplate.FindName("PART_Select", presenter) as ComboBox;
                    // Removing before adding keeps exactly one subscription when RefreshValue runs
                    // more than once for the same group.
                    select.SelectionChanged -= Select_SelectionChanged;
                    select.SelectionChanged += Select_SelectionChanged;
                }
            }
            catch (Exception ex)
            {
                // Any failure while walking containers, such as a missing ComboBox, is reported as
                // a single WarningException with the cause inside.
                throw new WarningException("UI Load error!", ex);
            }
        }
        /// <summary>
        /// The ComboBox's DataContext is its PaintToolGroupItem, so choosing a tool selects that
        /// group's list entry. This triggers PaintGroupToolsList_SelectionChanged.
        /// </summary>
        void Select_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var CboxMain = sender as System.Windows.Controls.ComboBox;
            var item = (ListBoxItem)PaintGroupToolsList?.ItemContainerGenerator?.ContainerFromItem(CboxMain?.DataContext);
            if (item != null)
            {
                item.IsSelected = true;
            }
        }
        /// <summary>
        /// Moves only while the left button is down, as set by InfoPanel_MouseLeftButtonDown.
        /// </summary>
        private void InfoPanel_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (!isMove)
            {
                return;
            }
            Point currentPoint = e.GetPosition(container);
            // Adds the pointer delta to the current Canvas offsets. For example, Left 100 with the
            // pointer moving from x 50 to 60 gives Left 110. Canvas.Left and Top must already be
            // set on this control.
            var rpoint = new Point(Canvas.GetLeft(this) + currentPoint.X - oldPoint.X, Canvas.GetTop(this) + currentPoint.Y - oldPoint.Y);
            recordPoint = rpoint;
            Canvas.SetLeft(this, recordPoint.Value.X);
            Canvas.SetTop(this, recordPoint.Value.Y);
            // Storing the new point makes each move apply only the distance since the last event.
            oldPoint = currentPoint;
        }
        /// <summary>
        /// Ends a drag or a plain click on the toolbar and resets the tool selection.
        /// </summary>
        private void InfoPanel_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            _chartX.Status = ChartStatus.Ready;
            isMove = false;
            this.ReleaseMouseCapture();
            ResetPaintToolList();
        }
        private bool isMove = false;

        /// <summary>
        /// Marks the chart as moving the panel so the chart can tell the drag apart from drawing.
        /// It also captures the mouse so moves are still received when the pointer leaves the
        /// control.
        /// </summary>
        private void InfoPanel_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            _chartX.Status = ChartStatus.InfoPanelMoving;
            isMove = true;
            oldPoint = e.GetPosition(container);
            this.CaptureMouse();
        }
        /// <summary>
        /// Last pointer position relative to container.
        /// </summary>
        private Point oldPoint;
        /// <summary>
        /// Last Canvas position set by a drag; null until the first move.
        /// </summary>
        private Point? recordPoint;
        private Button _button;
        /// <summary>
        /// Throws NullReferenceException when either required template part is missing or has the
        /// wrong type.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _button = this.GetTemplateChild("PART_CloseButton") as Button;
            if (_button == null)
            {
                throw new NullReferenceException();
            }
            PaintGroupToolsList = this.Template.FindName("PART_PaintGroupTools", this) as ListBox;
            if (PaintGroupToolsList != null)
            {
                // Unsubscribing first keeps a single handler if the template is applied again.
                PaintGroupToolsList.SelectionChanged -= PaintGroupToolsList_SelectionChanged;
                PaintGroupToolsList.SelectionChanged += PaintGroupToolsList_SelectionChanged;
            }
            else
            {
                throw new NullReferenceException();
            }
            _button.Click += new RoutedEventHandler(_button_Click);
        }
        /// <summary>
        /// Finds the group that contains the clicked tool and selects its list entry, which marks
        /// the tool. It then runs the tool's Action with its ItemName. If no group contains the
        /// tool, ContainerFromItem returns null and only the Action runs.
        /// </summary>
        private void Click(Object item)
        {
            var paintToolItem = item as PaintToolItem;
            if (paintToolItem != null)
            {
                var groupItem = GroupItemsSource.FirstOrDefault<PaintToolGroupItem>((PaintToolGroupItem g) => g.PaintToolItems.Contains<Object>(item));
                var value = (ListBoxItem)PaintGroupToolsList.ItemContainerGenerator.ContainerFromItem(groupItem);
                if (value != null)
                {
                    value.IsSelected = true;
                }
                if (paintToolItem != null) { paintToolItem.Action(paintToolItem.ItemName); }
            }
        }
        /// <summary>
        /// Hides the toolbar through the chart's ShowPaintToolbar property.
        /// </summary>
        void _button_Click(object sender, RoutedEventArgs e)
        {
            _chartX.ShowPaintToolbar = false;
        }
    }
}
