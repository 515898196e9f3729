/*
 * Draws one open, stroked segment between (X1, Y1) and (X2, Y2) after PrepareForDrawing may adjust
 * both endpoints by reference.
 */
namespace JalvaDor.PaintObjects;
using System.Windows;
using System.Windows.Media;

public class ExtendableLine : GeometryPolyline
{
    protected override Geometry DefiningGeometry
    {
        get
        {
            Point pointA;
            Point pointB;
            pointA = new(X1, Y1);
            pointB = new(X2, Y2);

            PrepareForDrawing(ref pointA, ref pointB);
            // The single StreamGeometry made in the constructor is cleared and refilled on every
            // read, and disposing the context commits the segment.
            _geometry.Clear();
            using var ctx = _geometry.Open();
            ctx.BeginFigure(pointA, true, false);
            ctx.LineTo(pointB, true, false);

            return _geometry;
        }
    }
    public ExtendableLine()
    {
        _geometry = new StreamGeometry();
        SnapsToDevicePixels = true;
        LineType = LineType.Inclined;
    }
}
