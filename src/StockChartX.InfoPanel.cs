using System.Windows.Controls;
using System.Windows.Media;

namespace JalvaDor
{
    /// <summary>
    /// The inspector's window (<see cref="InfoPanel"/>): shown while the inspector is on, it
    /// follows the crosshair; its close button hides it until the inspector is turned on again.
    /// The colours of the info panels.
    /// </summary>
    public partial class StockChartX
    {
        private InfoPanel _infoPanel;

        /// <summary>
        /// Whether the inspector shows its window: the inspector turning on shows it, its close
        /// button hides it.
        /// </summary>
        public bool ShowInfoPanel { get; set; } = true;

        /// <summary>
        /// Whether the candles' info panel shows the traded amount.
        /// </summary>
        public bool IsShowCandlesInfoAmount { get; set; } = true;

        /// <summary>
        /// The candles' info panel's text for a zero amount.
        /// </summary>
        public string NullDisplayString { get; set; } = StockChartXConstants.NoValue;

        public Brush FontForeground
        {
            get { return TextColorToolBarHeader; }
        }

        public Brush InfoPanelLabelsBackground
        {
            get { return ResourceColorScheme.Get(ResourceColorScheme.ColorKey.BackGroundInspetor, this); }
        }

        public Brush InfoPanelValuesForeground
        {
            get { return ResourceColorScheme.Get(ResourceColorScheme.ColorKey.TextColorInspectorHeader, this); }
        }

        public Brush UpBrush
        {
            get { return new SolidColorBrush(ChartUpColor); }
        }

        public Brush DownBrush
        {
            get { return new SolidColorBrush(ChartDownColor); }
        }

        public Brush NormalBrush
        {
            get { return FontForeground; }
        }

        /// <summary>
        /// Shows the inspector's window with the values at the crosshair, or hides it.
        /// </summary>
        public void UpdateInfoPanel()
        {
            var visible = InspectorActive && ShowInfoPanel;
            if (_infoPanel == null)
            {
                if (!visible)
                {
                    return;
                }

                _infoPanel = new InfoPanel(this);
                Grid.SetRow(_infoPanel, RowDefinitions.GridPanelsContainer);
                ((Grid)Content).Children.Add(_infoPanel);
            }

            _infoPanel.Visible = visible;
            if (visible)
            {
                _infoPanel.X = CrossHairPanel.CrossHairPosition.XPixel;
                _infoPanel.Update();
            }
        }
    }
}
