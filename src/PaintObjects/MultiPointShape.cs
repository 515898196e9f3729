/*
 * Abstract WPF shape base that keeps two anchor points and left/right extension flags as
 * render-affecting dependency properties, and turns a pair of pixel points into a segment ready to
 * draw. PrepareForDrawing takes start and end by ref and first clips them to the pixel bounds
 * inherited from BaseShape, choosing the vertical, horizontal or inclined rule. It then stretches
 * the segment to the left or right edge when a flag is set. Clipping an inclined segment
 * recomputes each Y on the original line, so the slope is kept. Extension reads X1 and X2, not the
 * passed points, to decide which of start and end lies on the left.
 */
using System;
using System.Windows;

namespace JalvaDor.PaintObjects
{
    public abstract class MultiPointShape : BaseShape
    {
        #region Dependency properties
        
        /// <summary>
        /// Anchor coordinates. AffectsRender makes any change schedule a re-render; X1 and X2 also
        /// pick the extension direction, and Y1 feeds the edge Y in GetYAxisValid.
        /// </summary>
        public static readonly DependencyProperty X1Property = DependencyProperty.Register("X1", typeof(double), typeof(MultiPointShape), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty Y1Property = DependencyProperty.Register("Y1", typeof(double), typeof(MultiPointShape), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty X2Property = DependencyProperty.Register("X2", typeof(double), typeof(MultiPointShape), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty Y2Property = DependencyProperty.Register("Y2", typeof(double), typeof(MultiPointShape), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsRender));
        /// <summary>
        /// Both flags default to false, so a line is only extended once one is set; either one
        /// alone makes CanExtendLine true.
        /// </summary>
        public static readonly DependencyProperty ExtendLeftProperty = DependencyProperty.Register("ExtendLeft", typeof(bool), typeof(MultiPointShape), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty ExtendRightProperty = DependencyProperty.Register("ExtendRight", typeof(bool), typeof(MultiPointShape), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

        #endregion
        
        #region Variables
        internal ChartPanel _panel;
        internal SeriesDisplayFormatType displayType;
        internal string seriesSynchronizationGroup;
        #endregion        

        #region Internal Properties
        protected bool CanExtendLine
        {
            get
            {
                return ExtendLeft || ExtendRight;
            }
        }
        #endregion

        #region Public Properties
        public double X1
        {
            get { return (double)GetValue(X1Property); }
            set { SetValue(X1Property, value); }
        }
        public double Y1
        {
            get { return (double)GetValue(Y1Property); }
            set { SetValue(Y1Property, value); }
        }
        public double X2
        {
            get { return (double)GetValue(X2Property); }
            set { SetValue(X2Property, value); }
        }
        public double Y2
        {
            get { return (double)GetValue(Y2Property); }
            set { SetValue(Y2Property, value); }
        }
        public bool ExtendLeft
        {
            get { return (bool)GetValue(ExtendLeftProperty); }
            set { SetValue(ExtendLeftProperty, value); }
        }
        public bool ExtendRight
        {
            get { return (bool)GetValue(ExtendRightProperty); }
            set { SetValue(ExtendRightProperty, value); }
        }
        /// <summary>
        /// A plain CLR property, not a dependency property, so setting it does not by itself cause
        /// a re-render. Ray always takes the horizontal extension path.
        /// </summary>
        public LineType LineType { get; set; }
        #endregion


        protected MultiPointShape()
            : base()
        {
        }

        /// <summary>
        /// Does nothing with no flag set. A Ray, or points with equal Y, only get their X moved to
        /// an edge with Y kept; any other line gets new edge Ys computed along its slope.
        /// </summary>
        protected virtual void ExtendLine(ref Point start, ref Point end)
        {
            if (!CanExtendLine)
                return;

            var keyPointsAreHorizontal = start.Y == end.Y;

            if (LineType == LineType.Ray || keyPointsAreHorizontal)
                ExtendHorizontalLine(ref start, ref end);
            else
                ExtendInclinedLine(ref start, ref end);
        }

        protected bool IsVertical(Point start, Point end)
        {
            return start.X == end.X;
        }
        protected bool IsHorizontal(Point start, Point end)
        {
            return start.Y == end.Y;
        }
        protected bool IsInclined(Point start, Point end)
        {
            return !IsVertical(start, end) && !IsHorizontal(start, end);
        }
        /// <summary>
        /// Inclined segments always count as inside. Vertical ones test only X against the X
        /// bounds, and horizontal ones only Y against the Y bounds. Identical points take the
        /// vertical test.
        /// </summary>
        protected bool IsInsideBoundaries(Point start, Point end)
        {
            if (IsInclined(start, end))
                return true;

            if (IsVertical(start, end))
                return start.X >= MinimumXPixel && start.X <= MaximumXPixel;

            return start.Y >= MinimumYPixel && start.Y <= MaximumYPixel;
        }

        /// <summary>
        /// Clipping runs before extension, so a set flag overrides the clipped X on its side, while
        /// the other end keeps its clipped value.
        /// </summary>
        protected void PrepareForDrawing(ref Point start, ref Point end)
        {
            if (IsVertical(start, end))
            {
                FitVertical(ref start, ref end);
            }
            else if (IsHorizontal(start, end))
            {
                FitHorizontal(ref start, ref end);
            }
            else
            {
                FitInclined(ref start, ref end);
            }

            ExtendLine(ref start, ref end);
        }

        /// <summary>
        /// Linear interpolation on the line through both points. For example, start (0,0), end
        /// (10,20), newX 5 gives k = -10 / -5 = 2 and newY = -20 / 2 + 20 = 10.
        /// </summary>
        private double CalculateInclinedY(Point originalStart, Point originalEnd, double newX)
        {
            double newY;

            double k = (originalStart.X - originalEnd.X) / (newX - originalEnd.X);
            // An infinite ratio means newX is the end point's X, so its Y is returned as it is.
            if (double.IsInfinity(k))
                return originalEnd.Y;

            newY = (originalStart.Y - originalEnd.Y) / k + originalEnd.Y;
            // A vertical input gives k = 0 and an infinite quotient. NaN and negative infinity map
            // to 0, and positive infinity maps to MaximumYPixel.
            newY = double.IsNaN(newY) || double.IsNegativeInfinity(newY) ? 0 : (double.IsPositiveInfinity(newY) ? MaximumYPixel : newY);
            return newY;
        }
        /// <summary>
        /// Clips X to the range 0 to MaximumXPixel, not to MinimumXPixel, then moves each Y onto
        /// the original line. For example, start (-10,0) and end (10,20) become start (0,10).
        /// </summary>
        private void FitInclined(ref Point start, ref Point end)
        {
            var originalStart = start; var originalEnd = end;

            if (start.X < end.X)
            {
                if (start.X < 0)
                    start.X = 0.0;

                if (end.X > MaximumXPixel)
                    end.X = MaximumXPixel;
            }

            // These clamps run for both point orders. When start lies right of end, they are the
            // only clipping applied.
            end.X = Math.Max(end.X, 0);
            start.X = Math.Min(start.X, MaximumXPixel);

            // Ys come from the saved originals, because start and end were already changed above
            // and would no longer describe the true line.
            start.Y = CalculateInclinedY(originalStart, originalEnd, start.X);
            end.Y = CalculateInclinedY(originalStart, originalEnd, end.X);
        }
        /// <summary>
        /// Only the outer side of each point is clamped: the left point is raised to MinimumXPixel
        /// and the right point is lowered to MaximumXPixel. When both X values are equal, nothing
        /// changes.
        /// </summary>
        private void FitHorizontal(ref Point start, ref Point end)
        {
            if (start.X < end.X)
            {
                if (start.X < MinimumXPixel)
                    start.X = MinimumXPixel;

                if (end.X > MaximumXPixel)
                    end.X = MaximumXPixel;
            }
            else if (start.X > end.X)
            {
                end.X = Math.Max(end.X, MinimumXPixel);
                start.X = Math.Min(start.X, MaximumXPixel);
            }
        }
        /// <summary>
        /// The same rule applied to Y: the lower Y is raised to MinimumYPixel and the higher Y is
        /// lowered to MaximumYPixel. When both Y values are equal, nothing changes.
        /// </summary>
        private void FitVertical(ref Point start, ref Point end)
        {
            if (start.Y < end.Y)
            {
                if (start.Y < MinimumYPixel)
                    start.Y = MinimumYPixel;

                end.Y = Math.Min(end.Y, MaximumYPixel);
            }
            else if (start.Y > end.Y)
            {
                end.Y = Math.Max(end.Y, MinimumYPixel);
                start.Y = Math.Min(start.Y, MaximumYPixel);
            }
        }

        /// <summary>
        /// Start is treated as the X1 point. When X1 &lt; X2, start is the left end; otherwise
        /// start is the right end. Y values are never touched.
        /// </summary>
        private void ExtendHorizontalLine(ref Point start, ref Point end)
        {
            if (X1 < X2)
            {
                if (ExtendLeft)
                    start.X = MinimumXPixel;
                if (ExtendRight)
                    end.X = MaximumXPixel;
            }
            else
            {
                if (ExtendLeft)
                    end.X = MinimumXPixel;
                if (ExtendRight)
                    start.X = MaximumXPixel;
            }
            
            // Both ends are floored at MinimumXPixel after extension. The right edge is not
            // rechecked.
            if (start.X < MinimumXPixel) start.X = MinimumXPixel;
            if (end.X < MinimumXPixel) end.X = MinimumXPixel;
        }
        /// <summary>
        /// Each extended end moves to X 0 or MaximumXPixel. Its Y lies on the line through (X1,Y1)
        /// and (X2, k), evaluated by GetYAxisValid at that edge X.
        /// </summary>
        private void ExtendInclinedLine(ref Point start, ref Point end)
        {
            // The Y at X2 is read before either branch moves start or end; every edge Y below is
            // computed from this value.
            var k = CalculateInclinedY(start, end, X2);

            if (X1 < X2)
            {
                if (ExtendLeft)
                {
                    start.Y = GetYAxisValid(0, k);
                    start.X = GetXAxisValid(0);
                }
                
                if (ExtendRight)
                {
                    end.Y = GetYAxisValid(MaximumXPixel, k);
                    end.X = GetXAxisValid(MaximumXPixel);
                }
            }
            else if (X1 > X2)
            {
                if (ExtendLeft)
                {
                    end.Y = GetYAxisValid(0, k);
                    end.X = GetXAxisValid(0);
                }
                
                if (ExtendRight)
                {
                    start.Y = GetYAxisValid(MaximumXPixel, k);
                    start.X = GetXAxisValid(MaximumXPixel);
                }
            }
            else
            {
                // This is the equal-X case. With both flags set, only Y changes, spanning 0 to
                // MaximumYPixel. With one flag, both X values become that X. GetYAxisValid then
                // divides 0 by 0 and returns 0, so start.Y becomes 0.
                if (ExtendLeft && ExtendRight)
                {
                    start.Y = 0;
                    end.Y = MaximumYPixel;
                }
                else if (ExtendLeft)
                {
                    var x = GetXAxisValid(X2);
                    end.X = x;
                    start.X = x;
                    start.Y = GetYAxisValid(X2, k);
                }
                else if (ExtendRight)
                {
                    var x = GetXAxisValid(X1);
                    end.X = x;
                    start.X = x;
                    start.Y = GetYAxisValid(X1, k);
                }
            }
        }

        /// <summary>
        /// Evaluates at xPixel the line through (X1,Y1) and (X2,yPixel). For example, X1 0, Y1 0,
        /// X2 10, yPixel 20 and xPixel 30 give k = -10 / 20 = -0.5 and newY = -20 / -0.5 + 20 = 60.
        /// When xPixel equals X2, yPixel is returned.
        /// </summary>
        private double GetYAxisValid(double xPixel, double yPixel)
        {
            var k = (X1 - X2) / (xPixel - X2);
            if (double.IsInfinity(k))
                return yPixel;
            var newY = (Y1 - yPixel) / k + yPixel;
            newY = double.IsNaN(newY) || double.IsNegativeInfinity(newY) ? 0 : (double.IsPositiveInfinity(newY) ? MaximumYPixel : newY);

            return newY;
        }
        /// <summary>
        /// Finite values pass through unchanged. NaN and negative infinity become 0, and positive
        /// infinity becomes MaximumXPixel.
        /// </summary>
        private double GetXAxisValid(double x)
        {
            var result = x;

            if (double.IsNaN(x) || double.IsNegativeInfinity(x))
            {
                result = 0;
            }
            else if (double.IsInfinity(x) || double.IsPositiveInfinity(x))
            {
                result = MaximumXPixel;
            }

            return result;
        }
    }
}
