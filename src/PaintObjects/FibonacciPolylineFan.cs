/*
 * Draws a fan of straight segments that all start at the anchor (X1, Y1) and end at X2, each at
 * the y-pixel of a Fibonacci-level price between StartPrice and EndPrice. The geometry is rebuilt
 * on every read and writes each line's price and end point back onto it. The constructor seeds 14
 * levels, and ResetFibonacciLines restores the default active set.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace JalvaDor.PaintObjects
{
    /// <summary>
    /// FibonacciPolylineFan class
    /// </summary>
    public class FibonacciPolylineFan : FibonacciShape
    {
        #region Properties

        #region protected override Geometry DefiningGeometry

        /// <summary>
        /// Geometry defining outline of the shape.
        /// </summary>
        protected override Geometry DefiningGeometry
        {
            get
            {
                // The same geometry object is reused, so old figures are cleared first; otherwise
                // segments from earlier passes would pile up.
                _geometry.Clear();
                using (var context = _geometry.Open())
                {
                    double y2 = 0;
                    foreach (FibonacciLine line in ActiveLines)
                    {
                        // Each line keeps the price and end point from the latest pass, and
                        // rendering after this can read them.
                        line.Price = CalculateFibonacci(StartPrice, EndPrice, line.Percentage);
                        y2 = GetYPixel(line.Price);
                        // Every segment shares the start point, which is what makes it a fan.
                        var p1 = new Point(X1, Y1);
                        var p2 = new Point(X2, y2);
                        line.Position = p2;
                        PrepareForDrawing(ref p1, ref p2);
                        // Each level is its own open figure with a stroked segment.
                        context.BeginFigure(p1, true, false);
                        context.LineTo(p2, true, false);
                    }
                }
                return _geometry;
            }
        }

        #endregion

        #endregion

        #region Constructors

        public FibonacciPolylineFan()
        {
            // Of the 14 levels, only 0, 0.382, 0.5, 0.618 and 1 start active, the same set that
            // ResetFibonacciLines restores.
            _lines.Add(new FibonacciLine(0, true));
            _lines.Add(new FibonacciLine(0.146, false));
            _lines.Add(new FibonacciLine(0.191, false));
            _lines.Add(new FibonacciLine(0.236, false));
            _lines.Add(new FibonacciLine(0.382, true));
            _lines.Add(new FibonacciLine(0.5, true));
            _lines.Add(new FibonacciLine(0.618, true));
            _lines.Add(new FibonacciLine(0.764, false));
            _lines.Add(new FibonacciLine(0.809, false));
            _lines.Add(new FibonacciLine(0.854, false));
            _lines.Add(new FibonacciLine(1, true));
            _lines.Add(new FibonacciLine(1.618, false));
            _lines.Add(new FibonacciLine(2.618, false));
            _lines.Add(new FibonacciLine(4.236, false));
            LineType = PaintObjects.LineType.Inclined;
        }

        #endregion

        #region Methods

        public void ResetFibonacciLines()
        {
            var list = new System.Collections.Generic.List<double>()
            {
                0,
                0.382,
                0.5,
                0.618,
                1
            };

            foreach (FibonacciLine line in _lines)
            {
                // Exact double matching works because the list holds the same literals the
                // constructor used.
                if (list.Contains(line.Percentage))
                    line.Active = true;
                else
                    line.Active = false;
            }

            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // Labels are drawn after the base render, so they sit on top of the lines.
            ShowLabelsPricePercentage(drawingContext);
        }

        #endregion
    }
}
