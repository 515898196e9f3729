using System.Windows;
using System.Windows.Controls;

namespace JalvaDor
{
    /// <summary>
    /// The panel's parts: the toolbar row with its labels on top, and below it the canvas the
    /// series are painted on, with the overlay labels over it, and its price scale on the right
    /// (ChartPanel.Axis.cs). Pixels of the scales are canvas pixels. The labels are the work of the
    /// panel's <see cref="PanelsToolBar"/> (StockChartX.UpdatePanelLabels).
    /// </summary>
    public partial class ChartPanel
    {
        internal readonly PaintObjects.ExtendableCanvas _rootCanvas = new PaintObjects.ExtendableCanvas { ClipToBounds = true, Background = System.Windows.Media.Brushes.Transparent };
        private readonly Grid _toolBar = new Grid();
        private readonly Grid _toolBarLabels = new Grid();
        private readonly StackPanel _overlayLabels = new StackPanel
        {
            Orientation = Orientation.Horizontal,
            HorizontalAlignment = HorizontalAlignment.Left,
            VerticalAlignment = VerticalAlignment.Top
        };

        public ChartPanel()
        {
            var root = new Grid();
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            root.RowDefinitions.Add(new RowDefinition());
            AddYAxisColumns(root);
            Grid.SetColumn(_toolBar, PanelColumnDefinitions.RootCanvas);
            root.Children.Add(_toolBar);
            Grid.SetColumn(_toolBarLabels, PanelColumnDefinitions.RootCanvas);
            root.Children.Add(_toolBarLabels);
            Grid.SetRow(_rootCanvas, PanelRowDefinition.Main);
            Grid.SetColumn(_rootCanvas, PanelColumnDefinitions.RootCanvas);
            root.Children.Add(_rootCanvas);
            Grid.SetRow(_overlayLabels, PanelRowDefinition.Main);
            Grid.SetColumn(_overlayLabels, PanelColumnDefinitions.RootCanvas);
            root.Children.Add(_overlayLabels);
            Grid.SetRow(_yAxis, PanelRowDefinition.Main);
            Grid.SetColumn(_yAxis, PanelColumnDefinitions.RightYAxis);
            root.Children.Add(_yAxis);
            Content = root;

            // The scales follow the canvas: a new height changes the labels, a new width the
            // records in view.
            _rootCanvas.SizeChanged += (sender, e) => Chart.Update(true);
            PreviewMouseDown += (sender, e) => Chart.CurrentPanel = this;
        }

        public enum StateType
        {
            Normal,
            Maximized
        }

        public enum MoveDirectionEnum
        {
            Left,
            Right,
            Up,
            Down,
            Last
        }

        public StateType State { get; set; }

        public Canvas RootCanvas
        {
            get { return _rootCanvas; }
        }

        public Grid ToolBar
        {
            get { return _toolBar; }
        }

        public Grid ToolBarLabels
        {
            get { return _toolBarLabels; }
        }

        public Panel OverlayLabels
        {
            get { return _overlayLabels; }
        }

        public double PaintableHeight
        {
            get { return _rootCanvas.ActualHeight; }
        }

        /// <summary>
        /// The left and right of the canvas the records are painted on, in the panels' container.
        /// </summary>
        public double PaintableLeft
        {
            get { return _rootCanvas.TranslatePoint(new Point(), (UIElement)Parent ?? this).X; }
        }

        public double PaintableRight
        {
            get { return PaintableLeft + _rootCanvas.ActualWidth; }
        }

        internal PanelsToolBar PanelsToolBar { get; set; }

        /// <summary>
        /// Shows or hides the labels as the user's settings say (<see cref="GeneralConfig.ShowToolbarLabels"/>).
        /// </summary>
        public void ApplyToolbarLabelsConfig()
        {
            var visibility = GeneralConfig.Instance.ShowToolbarLabels ? Visibility.Visible : Visibility.Collapsed;
            _toolBarLabels.Visibility = visibility;
            _overlayLabels.Visibility = visibility;
        }
    }
}
