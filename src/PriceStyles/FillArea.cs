/*
 * Fills the area between the series line and the bottom of its panel for the visible records. The
 * Path is created on first use and added to the panel's root canvas. PaintInternal checks the
 * chart state, then sets the fill, re-adds the path if it is missing and rebuilds its geometry.
 * RemovePaint takes the path off the canvas; disposal also drops it, so the next use makes a new
 * one.
 */
namespace JalvaDor.PriceStyles;
using JalvaDor.PaintObjects;
using System.Windows.Media;
using System.Windows.Shapes;
using Point = System.Windows.Point;

internal sealed class FillArea : Style
{
    Path _pathFillArea;


    ChartPanel Panel => BaseSeries.Panel;

    StockChartX Chart => Panel.Chart;

    /// <summary>
    /// Null when the series or its panel is missing, while RemovePaint, InitPath and UpdateSettings
    /// use it directly and so need an attached panel.
    /// </summary>
    private ExtendableCanvas Parent
    {
        get
        {
            if (BaseSeries == null)
                return null;
            if (BaseSeries.Panel == null)
                return null;

            return BaseSeries.Panel._rootCanvas;
        }
    }

    Path PathFillArea
    {
        get
        {
            if (_pathFillArea == null)
                InitPath();

            return _pathFillArea;
        }
    }

    public FillArea(Series series) : base(series)
    {
    }

    public override void RemovePaint()
    {
        Parent.Children.Remove(PathFillArea);
    }

    protected override void OnDispose()
    {
        base.OnDispose();
        if (_pathFillArea != null && Parent != null)
        {
            Parent.Children.Remove(_pathFillArea);
            // Clearing the field makes the next PathFillArea access build and add a fresh path.
            _pathFillArea = null;
        }
    }

    protected override bool PaintInternal()
    {
        var isValid = IsValid();
        if (isValid)
            UpdateSettings();

        return isValid;
    }

    /// <summary>
    /// When this fails, painting is skipped and the path keeps its previous geometry.
    /// </summary>
    private bool IsValid()
    {
        if (BaseSeries == null)
            return false;
        if (Chart.RecordCount == 0)
            return false;
        if (Chart.RecordCount < Chart.StartIndex)
            return false;
        if (Chart.IsFrozen)
            return false;

        return true;
    }

    void InitPath()
    {
        _pathFillArea = new Path();
        _pathFillArea.SnapsToDevicePixels = true;
        _pathFillArea.IsHitTestVisible = false;
        // A zero-width transparent stroke leaves only the fill visible, and turning off hit
        // testing lets mouse input pass through.
        _pathFillArea.StrokeThickness = 0;
        _pathFillArea.Stroke = GetStrokeTransparent();
        System.Windows.Controls.Panel.SetZIndex(_pathFillArea, ZIndexConstants.FillArea);
        Parent.Children.Add(_pathFillArea);
    }

    private Brush GetStrokeTransparent()
    {
        Brush transparentBrush = Brushes.Transparent;
        InternalUtils.TryFreeze(transparentBrush);

        return transparentBrush;
    }

    private Brush GetBackground()
    {
        Brush bgBrush = Panel.FillAreaBackground;
        InternalUtils.TryFreeze(bgBrush);

        return bgBrush;
    }

    private void UpdateSettings()
    {
        PathFillArea.Fill = GetBackground();
        // The path may have been taken off the canvas by RemovePaint, so it is added back before
        // drawing.
        if (!Parent.Children.Contains(PathFillArea))
        {
            Parent.Children.Add(PathFillArea);
        }

        PathFillArea.Data = RenderPoints();
    }

    private StreamGeometry RenderPoints()
    {
        var points = GetPoints();
        if (points == null)
            return null;
        if (points.Count == 0)
            return null;

        var geometry = new StreamGeometry();

        using (var ctx = geometry.Open())
        {
            // The figure is filled and closed, so the final baseline point joins back to the first
            // one along the panel bottom.
            ctx.BeginFigure(points[0], true, true);

            ctx.PolyLineTo(points, true, true);
        }

        if (geometry.CanFreeze)
            geometry.Freeze();

        return geometry;
    }

    private PointCollection GetPoints()
    {
        // The panel's bottom edge, in pixels, is the baseline of the filled shape.
        double offsetFillArea = Panel.ActualHeight;
        double prevX = 0;
        double prevValue = 0;
        var firstPoint = true;
        PointCollection rtVal = new PointCollection();

        int startIndex = Chart.StartIndex;
        int endIndex = Chart.EndIndex;

        // Records without a point are skipped, so a straight edge spans the gap.
        for (int i = startIndex; i < endIndex; i++)
        {
            if (!BaseSeries.DataPaint.GetPoint(i, out var date, out var value))
                continue;

            prevX = Panel.GetXPixel(i - Chart.StartIndex, false);
            if (CanApplySettlement(i))
                value = GetSettlementeValue(i);

            prevValue = Panel.GetYPixel(value);
            // The first drawn point is preceded by a point at the panel bottom, so the
            // shape starts on the baseline at the first X.
            if (firstPoint)
            {
                rtVal.Add(new Point(prevX, offsetFillArea));
                rtVal.Add(new Point(prevX, prevValue));
                firstPoint = false;
            }
            else
            {
                rtVal.Add(new Point(prevX, prevValue));
            }
        }

        // With points (10, 40) and (20, 30) and a height of 100, the list is (10,100), (10,40),
        // (20,30), (20,100); with no points it holds only (0,100).
        rtVal.Add(new Point(prevX, offsetFillArea));
        return rtVal;
    }
}
