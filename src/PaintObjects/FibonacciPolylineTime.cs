/*
 * Draws vertical Fibonacci time lines, one per active ratio, at x positions computed from X1 and
 * X2, each running between Y1 and Y2 and optionally stretched to the top or bottom of the screen.
 * Building DefiningGeometry writes each line's adjusted end point into line.Position, and the
 * percentage labels drawn in OnRender read those positions, so labels follow the geometry last
 * built. Label placement depends on CrossPosition and on the ExtendTop and ExtendBottom flags,
 * which are registered with AffectsRender so that changing them redraws the shape.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace JalvaDor.PaintObjects
{
    public class FibonacciPolylineTime : FibonacciShape
    {
        public static readonly DependencyProperty ExtendTopProperty = DependencyProperty.Register("ExtendTop", typeof (bool), typeof (FibonacciPolylineTime), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty ExtendBottomProperty = DependencyProperty.Register("ExtendBottom", typeof (bool), typeof (FibonacciPolylineTime), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

        protected override Geometry DefiningGeometry
        {
            get
            {
                // The same geometry object is reused, so it is cleared first; otherwise figures
                // from earlier builds would pile up.
                _geometry.Clear();
                var x1 = 0.0;
                using (var ctx = _geometry.Open())
                {
                    foreach (FibonacciLine line in ActiveLines)
                    {
                        // Both points share this x, so every line is vertical; only the ratio
                        // decides where it sits between X1 and X2.
                        x1 = CalculateFibonacci(X2, X1, line.Percentage);
                        var pt1 = new Point(x1, Y1);
                        var pt2 = new Point(x1, Y2);
                        // The points may be changed here, and the stored Position is the adjusted
                        // second point, not the raw Y2.
                        PrepareForDrawing(ref pt1, ref pt2);
                        // GetLabelXPixel reads this to place the line's label.
                        line.Position = pt2;
                        // Each line is its own open two-point figure, so lines are not joined to
                        // each other.
                        ctx.BeginFigure(pt1, true, false);
                        ctx.LineTo(pt2, true, false);
                    }
                }
                return _geometry;
            }
        }

        public bool ExtendTop
        {
            get
            {
                return (bool) GetValue(ExtendTopProperty);
            }
            set
            {
                SetValue(ExtendTopProperty, value);
            }
        }

        public bool ExtendBottom
        {
            get
            {
                return (bool) GetValue(ExtendBottomProperty);
            }
            set
            {
                SetValue(ExtendBottomProperty, value);
            }
        }

        public FibonacciPolylineTime()
        {
            // Fourteen ratios; the second argument is true for exactly the five ratios that
            // ResetFibonacciLines turns back on.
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
        }

        public void ResetFibonacciLines()
        {
            List<double> values = new List<double>();
            values.Add(0);
            values.Add(0.382);
            values.Add(0.5);
            values.Add(0.618);
            values.Add(1);
            foreach (FibonacciLine line in _lines)
            {
                // This is an exact double match, so it works because these literals equal the
                // constructor's; a ratio of 0.3820001 would be switched off.
                if (values.Contains(line.Percentage))
                {
                    line.Active = true;
                }
                else
                {
                    line.Active = false;
                }
            }
            // Forces a redraw with the new active set.
            InvalidateVisual();
        }

        protected override void ExtendLine(ref Point pointInitial, ref Point pointFinal)
        {
            // With Y1 above Y2 the initial point is the upper end, otherwise the final point is.
            // Example: Y1=50, Y2=200 with both flags set gives initial Y=0 and final
            // Y=VirtualScreenHeight.
            if (Y1 < Y2)
            {
                if (ExtendTop)
                {
                    pointInitial.Y = 0;
                }
                if (ExtendBottom)
                {
                    pointFinal.Y = SystemParameters.VirtualScreenHeight;
                }
            }
            else
            {
                if (ExtendTop)
                {
                    pointFinal.Y = 0;
                }
                if (ExtendBottom)
                {
                    pointInitial.Y = SystemParameters.VirtualScreenHeight;
                }
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            ShowLabelsPricePercentage(drawingContext);
        }

        protected override void ShowLabelsPricePercentage(DrawingContext drawingContext)
        {
            if (!VisibleReference) return;
            FormattedText label;
            var point = new Point();
            foreach (FibonacciLine line in ActiveLines)
            {
                label = GetFormattedText(Utils.FormateToStringAppo(line.Percentage));
                point = GetLabelPosition(line, label);
                // Text is rotated -90 degrees about its anchor, so it runs upward by label.Width
                // and rightward by label.Height from the anchor. For a left label, X starts at
                // Position.X-width-3; adding width-height gives Position.X-height-3, so the text
                // ends 3 pixels left of the line. For top labels, adding the width moves the text
                // down so it begins at the top edge instead of above it.
                switch (CrossPosition)
                {
                    case CrossPosition.TopLeft:
                        point.Y += label.Width;
                        point.X += label.Width - label.Height;
                        break;
                    case CrossPosition.TopRight:
                        point.Y += label.Width;
                        break;
                    case CrossPosition.BottomLeft:
                        point.X += label.Width - label.Height;
                        break;
                    case CrossPosition.BottomRight:
                        break;
                    // Any other position is treated like a left-side label.
                    default:
                        point.X += label.Width - label.Height;
                        break;
                }
                var transform = new RotateTransform(-90, point.X, point.Y);
                drawingContext.PushTransform(transform);
                drawingContext.DrawText(label, point);
                drawingContext.Pop();
            }
        }

        protected override Point GetLabelPosition(FibonacciLine line, FormattedText formattedText)
        {
            // X comes from the line's position; the text height only affects the bottom-anchored
            // Y.
            return new Point(GetLabelXPixel(formattedText.Width, line), GetLabelYPixel(formattedText.Height));
        }

        protected double GetLabelXPixel(double width, FibonacciLine line)
        {
            double x = 0;
            switch (CrossPosition)
            {
                case CrossPosition.TopLeft:
                case CrossPosition.BottomLeft:
                    var posA = line.Position;
                    // The unrotated width is subtracted here and partly added back in
                    // ShowLabelsPricePercentage.
                    x = posA.X - width - 3;
                    break;
                case CrossPosition.TopRight:
                case CrossPosition.BottomRight:
                    var posB = line.Position;
                    x = posB.X + 3;
                    break;
                // An unknown position leaves the label at x 0.
                default:
                    return x;
            }
            return x;
        }

        protected double GetLabelYPixel(double height)
        {
            double bc_y1 = 0;
            double bc_y2 = 0;
            double y = 0;
            // bc_y1 is the upper (smaller) Y and bc_y2 the lower, whichever of Y1 and Y2 each is.
            bc_y1 = (Y1 < Y2) ? Y1 : Y2;
            bc_y2 = (Y1 < Y2) ? Y2 : Y1;
            switch (CrossPosition)
            {
                case CrossPosition.TopLeft:
                case CrossPosition.TopRight:
                    // An extended line reaches y 0, so the label starts there, pushed down by the
                    // stroke thickness.
                    y = ExtendTop ? 0 : bc_y1;
                    y += GetStrokeThicknessSelectedObject(this);
                    return y;
                case CrossPosition.BottomLeft:
                case CrossPosition.BottomRight:
                    var canvas = Parent as ExtendableCanvas;
                    // Without an ExtendableCanvas parent, bottom labels are placed at y 0.
                    if (canvas == null) return 0;
                    // The extended bottom is taken from the canvas height, not the screen height
                    // used in ExtendLine, and the label is raised by its own height plus the
                    // stroke thickness.
                    y = ExtendBottom ? Utils.GetValidHeight(canvas) : bc_y2;
                    y -= GetStrokeThicknessSelectedObject(this) + height;
                    return y;
                default:
                    return y;
            }
        }
    }
}
