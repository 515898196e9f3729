/*
 * Draws a rectangle between corners (X1, Y1) and (X2, Y2): on each geometry request the fill is
 * painted into a separate drawing, then an unfilled, closed outline is built and returned.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace JalvaDor.PaintObjects
{
    public class RectanglePolyline : FigureShape
    {
        protected override Geometry DefiningGeometry
        {
            get
            {
                OnRenderRectangle();

                using (var sgc = _geometry.Open())
                {
                    // Add a rectangle
                    sgc.BeginFigure(new Point(X1, Y1), false, true);
                    sgc.LineTo(new Point(X1, Y2), true, false);
                    sgc.LineTo(new Point(X2, Y2), true, false);
                    sgc.LineTo(new Point(X2, Y1), true, false);
                }

                return _geometry;
            }
        }

        private void OnRenderRectangle()
        {
            // The fill is inset by half the stroke, e.g. X1=10, X2=110, thickness 4 gives left 12
            // and width 96.
            var width = Math.Abs(Math.Abs(X1 - X2) - StrokeThickness);
            var left = Math.Min(X1, X2) + StrokeThickness / 2;

            var height = Math.Abs(Math.Abs(Y1 - Y2) - StrokeThickness);
            var top = Math.Min(Y1, Y2) + StrokeThickness / 2;

            using (var dc = _drawingFigure.RenderOpen())
            {
                _drawingFigure.IsHitTestVisible = IsHitTestVisibleChild;
                _drawingFigure.Opacity = OpacityChild;
                dc.DrawRectangle(FillChild, null, new Rect(left, top, width, height));
            }
        }
    }
}
