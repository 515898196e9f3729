/*
 * Draws a price series as a filled histogram on its panel's root canvas, with one rectangle per
 * visible bar running from the zero value to the bar's value, plus a horizontal base line at zero.
 * Each paint creates the two paths if needed and adds them to the canvas. It then resets their
 * brushes, gives them fresh geometry and fills that geometry from points computed over the visible
 * records. RemovePaint takes both paths off the canvas and clears the fields, so the next paint
 * builds them again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using JalvaDor.Extensions;
using JalvaDor.Framework;
using JalvaDor.PaintObjects;

namespace JalvaDor.PriceStyles
{
    internal sealed partial class Histogram : Style
    {
        /// <summary>
        /// Every bar is drawn into this one path as a single closed figure, not as separate shapes.
        /// </summary>
        private Path _histogramPath;
        private Path _baseLinePath;
        private const double StrokeThickness = 1;
        private const double BaseLineValue = 0;

        private StockChartX Chart
        {
            get { return BaseSeries.ChartX; }
        }

        private ExtendableCanvas Parent
        {
            get { return BaseSeries.Panel._rootCanvas; }
        }

        private ChartPanel Panel
        {
            get { return BaseSeries.Panel; }
        }

        #region Public Methods

        public Histogram(Series stock)
            : base(stock)
        {
        }

        #endregion Public Methods

        #region Override Methods

        /// <summary>
        /// Removes the indicator's paint.
        /// </summary>
        public override void RemovePaint()
        {
            base.RemovePaint();
            Parent.Children.Remove(_histogramPath);
            Parent.Children.Remove(_baseLinePath);
            // Setting both fields to null is what makes the next PaintInternal call Initialize
            // again.
            _histogramPath = null;
            _baseLinePath = null;
        }

        protected override bool PaintInternal()
        {
            if (_histogramPath == null || _baseLinePath == null)
            {
                Initialize();
            }
            // UpdatePaths must run before rendering because it replaces each path's Data with a
            // new, unfrozen StreamGeometry. The geometry from the previous paint was frozen and
            // cannot be opened again.
            UpdatePaths();

            // The base line is the pixel row for the value 0, so bars grow up or down from it.
            var yBaseLine = BaseSeries.GetY(BaseLineValue);

            var renderPoints = DefineRenderPoints(yBaseLine);
            // When no visible record has a value, the paths keep the empty geometries set by
            // UpdatePaths.
            if (renderPoints.Count > 0)
            {
                Render(renderPoints);
                RenderBaseLine(yBaseLine);
            }

            return true;
        }

        #endregion Override Methods

        #region Private Methods

        private void Render(PointCollection points)
        {
            var data = _histogramPath.Data as StreamGeometry;

            using (var ctx = data.Open())
            {
                // The figure starts at the first point, which sits on the base line, and is closed
                // and filled as one outline.
                ctx.BeginFigure(points[0], true, true);
                ctx.PolyLineTo(points, true, false);
                }
            data.FillRule = FillRule.EvenOdd;
            data.Freeze();
                }

        private void RenderBaseLine(double yBaseLine)
        {
            var data = _baseLinePath.Data as StreamGeometry;
            using (var ctx = data.Open())
            {
                ctx.BeginFigure(new Point(0, yBaseLine), false, false);
                // The line runs from the left edge to 20 pixels short of the canvas width.
                ctx.LineTo(new Point(Parent.ActualWidth - 20, yBaseLine), true, true);
            }
            data.Freeze();
        }

        private PointCollection DefineRenderPoints(double yBaseLine)
        {
            var points = new PointCollection();

            // Half-width of a bar: a BarWidth of 10 gives 4.5, so each bar is 9 pixels wide.
            var barWidth = Chart.BarWidth / 2 - 0.5;

            // Only the visible range is walked; LastVisibleRecord is exclusive and indexes below zero are
            // left as NaN and skipped.
            for (int index = Chart.FirstVisibleRecord; index < Chart.LastVisibleRecord; index++)
            {
                var value = double.NaN;
                if (index >= 0)
                {
                    var date = Chart.GetTimeStampByIndex(index, false);
                    // A settlement value is used where it applies. Otherwise the series value at
                    // the bar's timestamp is used, and NaN when there is no timestamp.
                    value = CanApplySettlement(index)
                                ? GetSettlementeValue(index)
                                : date.HasValue ? BaseSeries.GetValueByTimeStamp(date.Value) : double.NaN;
                }

                if (value.HasValue() && !double.IsNaN(value))
                {
                    // X is measured from the first visible bar, so the index is made relative to
                    // FirstVisibleRecord.
                    var x = Chart.GetXPixel(index - Chart.FirstVisibleRecord, false);
                    var y = Panel.GetYPixel(value);
                    // The corners go base-left, top-left, top-right, base-right, so consecutive
                    // bars are joined along the base line inside the one figure.
                    points.Add(new Point(x - barWidth, yBaseLine));
                    points.Add(new Point(x - barWidth, y));
                    points.Add(new Point(x + barWidth, y));
                    points.Add(new Point(x + barWidth, yBaseLine));
                    }
                }
            return points;
        }

        /// <summary>
        /// Updates the paths of the indicator.
        /// </summary>
        private void UpdatePaths()
        {
            _histogramPath.Stroke = Chart.PositiveHistogramColor;
            _histogramPath.StrokeThickness = StrokeThickness;
            _histogramPath.Stroke.TryFreeze();

            _histogramPath.Fill = Chart.PositiveHistogramColor;
            _histogramPath.Fill.TryFreeze();
            _histogramPath.Data = new StreamGeometry();
            // The base line reuses the histogram's stroke brush, so it always matches the bar
            // colour.
            _baseLinePath.Fill = _histogramPath.Stroke;
            _baseLinePath.Stroke = _histogramPath.Stroke;
            _baseLinePath.StrokeThickness = _histogramPath.StrokeThickness;
            _baseLinePath.Data = new StreamGeometry();
            }

        private void Initialize()
        {
            _histogramPath = CreatePath();
            _histogramPath.Data = new StreamGeometry();
            Parent.Children.Add(_histogramPath);
            _baseLinePath = CreatePath();
            _baseLinePath.Data = new StreamGeometry();
            Parent.Children.Add(_baseLinePath);
            // Both paths share one Z index, so their order among the canvas children decides
            // layering. The base line is added later, so it draws over the bars.
            Canvas.SetZIndex(_histogramPath, ZIndexConstants.PriceStyles1);
        Canvas.SetZIndex(_baseLinePath, ZIndexConstants.PriceStyles1);
            }

        private Path CreatePath()
        {
            var path = new Path();
            path.SnapsToDevicePixels = false;
            path.IsHitTestVisible = false;
        return path;
        }

        #endregion Private Methods
    }
}
