using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JalvaDor.Controls;

namespace JalvaDor
{
    /// <summary>
    /// The inspector's window over the chart's panels: the values of the record under the
    /// crosshair, panel by panel (<see cref="InfoPanelAble"/>), the panels' rows apart by a blank
    /// row; its top left corner at the main panel's.
    /// </summary>
    public class InfoPanel : Canvas
    {
        private const double CornerOffset = 4;
        internal readonly StockChartX _chartX;
        private readonly InfoPanelContent _content;

        public InfoPanel(StockChartX chartX)
        {
            _chartX = chartX;
            _content = new InfoPanelContent(chartX) { Orientation = InfoPanelItemsOrientation.Vertical };
            Children.Add(_content);
        }

        /// <summary>
        /// The crosshair's pixel on the panels' canvases.
        /// </summary>
        internal double X { get; set; }

        internal bool Visible
        {
            get { return Visibility == Visibility.Visible; }
            set { Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// The inspected record, counted from the first in view.
        /// </summary>
        internal int GetReverseX()
        {
            return _chartX.GetReverseX(X);
        }

        internal void Update()
        {
            var items = new List<InfoPanelItem>();
            foreach (var panel in _chartX.GetAllChartPanels())
            {
                if (items.Count > 0)
                {
                    items.Add(new LineSeperatorInfoPanelItem());
                }

                items.AddRange(new InfoPanelAble { ChartPanel = panel }.InfoPanelItems);
            }

            items.ForEach(i => i._infoPanel = this);
            _content.Background = _chartX.InfoPanelLabelsBackground;
            _content.SetItems(items);
            var corner = _chartX.GetMainPanel().RootCanvas.TranslatePoint(new Point(CornerOffset, CornerOffset), this);
            SetLeft(_content, corner.X);
            SetTop(_content, corner.Y);
        }
    }
}
