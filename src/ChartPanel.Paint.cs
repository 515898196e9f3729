using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace JalvaDor
{
    /// <summary>
    /// The panel paints its series and studies on its root canvas, and its price scale, each time
    /// it is rendered: after the chart's Update and when its size changes.
    /// </summary>
    public partial class ChartPanel
    {
        private readonly List<Rectangle> _gaps = new List<Rectangle>();
        private Path _grid;
        private int _gapsInUse;

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            Paint();
        }

        /// <summary>
        /// Paints the series in their order, then the studies and the drawings; a style that draws a symbol's whole
        /// bar marks its other series painted, and a series hidden from the canvas loses its paint.
        /// </summary>
        internal virtual void Paint()
        {
            if (Chart == null || Chart.IsFrozen)
            {
                return;
            }

            var series = AllSeries.ToList();
            series.ForEach(s => s.Painted = false);
            _gapsInUse = 0;
            foreach (var item in series)
            {
                if (!item.GetVisibilityState(SeriesVisibility.Canvas))
                {
                    item.RemovePaint();
                }
                else if (!item.Painted)
                {
                    item.Paint();
                }
            }

            for (var i = _gapsInUse; i < _gaps.Count; i++)
            {
                _gaps[i].Visibility = Visibility.Collapsed;
            }

            PaintXGrid();
            PaintYAxis();
            PaintLastCloses();
            PaintLineStudies();
            PaintMarkers();
            PaintGridLastClose();
            UpdateCrossHair();
        }

        /// <summary>
        /// The lines across the canvas at the values of the price scale's labels, when its
        /// configuration shows the grid.
        /// </summary>
        internal virtual void PaintXGrid()
        {
            if (_grid == null)
            {
                _grid = new Path { Stroke = Brushes.LightGray, StrokeThickness = 1, IsHitTestVisible = false, SnapsToDevicePixels = true };
                _rootCanvas.Children.Add(_grid);
            }

            var geometry = new StreamGeometry();
            if (ScaleConfig.GridVisible == YesNoOption.Yes)
            {
                using (var context = geometry.Open())
                {
                    foreach (var value in YScaleValues)
                    {
                        var y = GetYPixel(value);
                        context.BeginFigure(new Point(0, y), false, false);
                        context.LineTo(new Point(_rootCanvas.ActualWidth, y), true, false);
                    }
                }
            }

            geometry.Freeze();
            _grid.Data = geometry;
        }

        /// <summary>
        /// A box for the next price gap of this paint.
        /// </summary>
        internal Rectangle GetGap()
        {
            if (_gapsInUse == _gaps.Count)
            {
                var gap = new Rectangle();
                Panel.SetZIndex(gap, ZIndexConstants.Markers);
                _rootCanvas.Children.Add(gap);
                _gaps.Add(gap);
            }

            return _gaps[_gapsInUse++];
        }

        /// <summary>
        /// Places <paramref name="gap"/> over the price range from <paramref name="yLow"/> to
        /// <paramref name="yHigh"/> between <paramref name="left"/> and <paramref name="right"/>,
        /// in the chart's rising or falling colour, with <paramref name="text"/> as its tooltip.
        /// </summary>
        internal void DrawGap(Rectangle gap, double left, double right, double yLow, double yHigh, string text, bool up)
        {
            var color = up ? Chart.ChartUpColor : Chart.ChartDownColor;
            gap.Fill = new SolidColorBrush(Color.FromArgb(0x40, color.R, color.G, color.B));
            gap.ToolTip = text;
            gap.Width = Math.Abs(right - left);
            gap.Height = Math.Abs(yHigh - yLow);
            Canvas.SetLeft(gap, Math.Min(left, right));
            Canvas.SetTop(gap, Math.Min(yLow, yHigh));
            gap.Visibility = Visibility.Visible;
        }
    }
}
