using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace JalvaDor
{
    /// <summary>
    /// The chart's content: its panels, one row each, the main panel on top.
    /// </summary>
    public partial class PanelsContainer : Grid
    {
        internal ChartPanel _mainViewChart;
        private readonly List<ChartPanel> _panels = new List<ChartPanel>();

        public PanelsContainer(StockChartX chart)
        {
            Chart = chart;
            SetRowSpan(Overlay, int.MaxValue);
            SetZIndex(Overlay, ZIndexConstants.ToolBarMeterTitleArea);
            Children.Add(Overlay);
        }

        /// <summary>
        /// A canvas over all the panels for what floats on them (the paint toolbar).
        /// </summary>
        internal Canvas Overlay { get; } = new Canvas();

        public StockChartX Chart { get; private set; }

        public IList<ChartPanel> Panels
        {
            get { return _panels; }
        }

        public ChartPanel AddPanel()
        {
            var panel = new ChartPanel { Chart = Chart, Index = _panels.Count };
            RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            SetRow(panel, panel.Index);
            Children.Add(panel);
            _panels.Add(panel);
            if (_mainViewChart == null)
            {
                _mainViewChart = panel;
            }

            return panel;
        }
    }
}
