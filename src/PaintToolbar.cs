/*
 * A draggable floating toolbar of paint items, positioned on a Canvas inside the chart's panels
 * container. Pressing the left button captures the mouse and sets the chart status to
 * InfoPanelMoving. While the mouse is captured, each move shifts Canvas.Left and Top by the
 * pointer delta measured against the container. Releasing the button restores Ready status and
 * releases capture. Its brushes are copied from the chart once, at construction. Each
 * PaintToolbarItem loads its icon from the Paintbrush resource dictionary and passes its name to
 * the action it was given through a lazily created command.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using JalvaDor.Commands;

namespace JalvaDor
{
    [TemplatePart(Name = "PART_CloseButton", Type = typeof(Button))]
    public class PaintToolbar : Control
    {
        #region Private fields

        private StockChartX _chartX;

        /// <summary>
        /// True between left-button down and up; move events are ignored at other times.
        /// </summary>
        private bool _isMouseCaptured;
        /// <summary>
        /// Last pointer position relative to Container, used as the base for the next drag delta.
        /// </summary>
        private Point _mousePosition;
        /// <summary>
        /// Most recently computed top-left corner; it is only set during a drag.
        /// </summary>
        private Point? _leftTop;

        private Button _closeButton;

        private PanelsContainer _container;

        #endregion Private fields


        /// <summary>
        /// These brushes are copied from the chart in the constructor, so later reassignments on
        /// the chart are not reflected here.
        /// </summary>
        public Brush PaintToolBarBackground { get; set; }
        public Brush PaintToolBarBorderBrush { get; set; }
        public Brush PaintToolBarButtonMouseOverBrush { get; set; }
        public Brush PaintToolBarButtonPressBrush { get; set; }
        public Brush PaintToolBarButtonForeground { get; set; }

        internal PanelsContainer Container { get { return _container; } set { _container = value; } }
        public ObservableCollection<PaintToolbarItem> ItemsSource { get; set; }

        #region Constructors

        public PaintToolbar(StockChartX chartX, PanelsContainer container)
        {
            _chartX = chartX;
            _container = container;

            MouseLeftButtonDown += OnMouseLeftButtonDown;
            MouseLeftButtonUp += OnMouseLeftButtonUp;
            MouseMove += OnMouseMove;

            ItemsSource = new ObservableCollection<PaintToolbarItem>();

            PaintToolBarBackground = chartX.PaintToolBarBackground;
            PaintToolBarBorderBrush = chartX.PaintToolBarBorderBrush;
            PaintToolBarButtonMouseOverBrush = chartX.PaintToolBarButtonMouseOverBrush;
            PaintToolBarButtonPressBrush = chartX.PaintToolBarButtonPressBrush;
            PaintToolBarButtonForeground = chartX.PaintToolBarButtonForeground;
        }

        static PaintToolbar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PaintToolbar),
                                                     new FrameworkPropertyMetadata(typeof(PaintToolbar)));
        }

        #endregion Constructors

        #region Public methods

        internal void AddItem(PaintToolbarItem item)
        {
            ItemsSource.Add(item);
        }

        #endregion Public methods

        #region Private methods

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (!_isMouseCaptured)
                return;

            // Canvas.Left and Top must already be set, or the sums are NaN. Example: with Left
            // 100, a last pointer X of 50 and a current X of 58, the new Left is 100 + 58 - 50 =
            // 108. Storing dr afterwards makes the next move relative to this one.
            var dr = e.GetPosition(this.Container);

            _leftTop = new Point(Canvas.GetLeft(this) + dr.X
                                 - _mousePosition.X,
                                 Canvas.GetTop(this) + dr.Y
                                 - _mousePosition.Y);

            Canvas.SetLeft(this, _leftTop.Value.X);
            Canvas.SetTop(this, _leftTop.Value.Y);

            _mousePosition = dr;
        }

        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Ready is restored on any left-button release, even one without a prior press on this
            // toolbar.
            _chartX.Status = ChartStatus.Ready;

            _isMouseCaptured = false;

            ReleaseMouseCapture();
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The status tells the chart that a panel is being dragged, and the start point
            // recorded here is the base for the first move.
            _chartX.Status = ChartStatus.InfoPanelMoving;

            _isMouseCaptured = true;

            _mousePosition = e.GetPosition(this.Container);

            // Capture keeps move and up events coming to the toolbar when the pointer leaves it
            // during a fast drag.
            CaptureMouse();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _closeButton = GetTemplateChild("PART_CloseButton") as Button;

            // The template must supply PART_CloseButton as a Button; otherwise applying the
            // template throws.
            if (_closeButton == null)
                throw new NullReferenceException();
            _closeButton.Click += (sender, e) =>
            {
                // Closing only clears the chart's ShowPaintToolbar flag; this handler does not
                // hide the control itself.
                _chartX.ShowPaintToolbar = false;
            };
        }
        #endregion
    }

    /// <summary>
    /// A bindable toolbar entry: ItemName and Icon raise PropertyChanged only when their value
    /// actually changes, and ClickCommand forwards the current name to the supplied action.
    /// </summary>
    public class PaintToolbarItem : INotifyPropertyChanged
    {
        #region Private fields
        private RelayCommand _btnClickCommand;
        private Action<string> _action;
        private string _itemName;
        private Canvas _icon;
        #endregion

        /// <summary>
        /// The icon is resolved once here by iconKey; an entry that is not a Canvas leaves Icon
        /// null.
        /// </summary>
        public PaintToolbarItem(string itemName, Action<String> action,string iconKey)
        {
            _itemName = itemName;
            _action = action;
            ResourceDictionary dictionary = new ResourceDictionary();
            dictionary.Source = new Uri("/JalvaDor.StockChartX;component/Resources/Paintbrush.xaml", UriKind.Relative);
            _icon=dictionary[iconKey] as Canvas;
        }

        public string ItemName
        {
            get { return _itemName; }
            set
            {
                if (value != _itemName)
                {
                    _itemName = value;
                    InvokePropertyChanged("ItemName");
                }
            }
        }

        public Canvas Icon
        {
            get { return _icon; }
            set
            {
                if (value != _icon)
                {
                    _icon = value;
                    InvokePropertyChanged("Icon");
                }
            }
        }


        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void InvokePropertyChanged(string propertyName)
        {
            PropertyChangedEventArgs args = new PropertyChangedEventArgs(propertyName);
            if (PropertyChanged != null) PropertyChanged(this, args);
        }

        #endregion

        #region Implementation of ICommand

        public ICommand ClickCommand
        {
            get
            {
                // Created on first access and reused afterwards, so every binding gets the same
                // command instance.
                if (_btnClickCommand == null)
                {
                    _btnClickCommand = new RelayCommand(p => { DoAction(); });
                }
                return _btnClickCommand;
            }
        }

        /// <summary>
        /// A null action makes clicks do nothing. The action receives the current ItemName, so
        /// renaming the item changes what it gets.
        /// </summary>
        internal void DoAction()
        {
            if (_action != null)
            {
                _action(this.ItemName);
            }
        }

        #endregion
    }
}
