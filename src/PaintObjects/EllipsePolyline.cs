/*
 * Draws an ellipse inscribed in the rectangle spanned by X1,Y1 and X2,Y2. The geometry getter
 * rebuilds the outline as four cubic Bezier arcs and then calls OnRenderEllipse, which repaints
 * the fill as a true ellipse into _drawingFigure. Both use the centre and radii derived from the
 * corner coordinates.
 */
#region Using Directives

using System;
using System.Windows;
using System.Windows.Media;

using JalvaDor.Framework.Extensions;
using JalvaDor.CalculatingAlgorithms;

#endregion

namespace JalvaDor.PaintObjects
{
    public class EllipsePolyline : FigureShape
    {
        #region Private Fields

        /// <summary>
        /// Fraction of the radius at which the Bezier control points sit. It is about 0.5523, the
        /// usual factor that lets one cubic curve approximate a quarter ellipse.
        /// </summary>
        private readonly double _cubicOffset;

        #endregion Private Fields

        #region Private Properties

        private Point CenterPoint { get { return new Point(CenterX, CenterY); } }

        private double CenterX { get { return (X1 + X2) / 2.0; } }

        private double CenterY { get { return (Y1 + Y2) / 2.0; } }

        #endregion Private Properties

        #region Protected Properties

        protected override Geometry DefiningGeometry
        {
            get
            {
                // Without a parent, the last built geometry is returned unchanged and the fill is
                // not redrawn.
                if (Parent == null)
                    return _geometry;

                _geometry.Clear();

                double centerX = CenterX;
                double centerY = CenterY;

                double r_x = RadiusX;
                double r_y = RadiusY;

                // These are the bounding box edges and the control point columns and rows.
                // Example: X1 = 0 and X2 = 100 give centre 50, radius 50, left 0 and right 100,
                // and control columns at 50 ± 50 × 0.5523, about 22.4 and 77.6.
                double horizLeft = centerX - r_x;
                double horizBezierLeft = centerX - r_x * _cubicOffset;
                double horizBezierRight = centerX + r_x * _cubicOffset;
                double horizRight = centerX + r_x;

                double vertTop = centerY - r_y;
                double vertBezierTop = centerY - r_y * _cubicOffset;
                double vertBezierBottom = centerY + r_y * _cubicOffset;
                double vertBottom = centerY + r_y;

                using (StreamGeometryContext stmGeoCtx = _geometry.Open())
                {
                    // Starts at the top centre as an unfilled, closed figure. The four arcs run
                    // clockwise through right, bottom and left back to the top, and each arc's
                    // control points sit one offset step in from its two ends.
                    stmGeoCtx.BeginFigure(new Point(centerX, vertTop),
                        false, true);

                    stmGeoCtx.BezierTo(new Point(horizBezierRight, vertTop),
                        new Point(horizRight, vertBezierTop),
                        new Point(horizRight, centerY), true, true);

                    stmGeoCtx.BezierTo(new Point(horizRight, vertBezierBottom),
                        new Point(horizBezierRight, vertBottom),
                        new Point(centerX, vertBottom), true, true);

                    stmGeoCtx.BezierTo(new Point(horizBezierLeft, vertBottom),
                        new Point(horizLeft, vertBezierBottom),
                        new Point(horizLeft, centerY), true, true);

                    stmGeoCtx.BezierTo(new Point(horizLeft, vertBezierTop),
                        new Point(horizBezierLeft, vertTop),
                        new Point(centerX, vertTop), true, true);
                }

                OnRenderEllipse();

                return _geometry;
            }
        }

        #endregion Protected Properties

        #region Public Properties

        public double RadiusX { get { return Math.Abs(X1 - X2) / 2.0f; } }

        public double RadiusY { get { return Math.Abs(Y1 - Y2) / 2.0f; } }

        #endregion Public Properties

        #region Constructors

        public EllipsePolyline()
        {
            _cubicOffset = ((Math.Sqrt(2.0) - 1.0) * 4.0) / 3.0;
            SnapsToDevicePixels = true;
        }

        #endregion Constructors

        #region Private Methods

        private void OnRenderEllipse()
        {
            DrawingContext drawingContext = _drawingFigure.RenderOpen();
            _drawingFigure.IsHitTestVisible = IsHitTestVisibleChild;

            _drawingFigure.Opacity = OpacityChild;

            // Each fill radius is reduced by half the stroke thickness, so the fill meets the
            // inner edge of the stroke. Math.Abs keeps the radius non-negative: RadiusX 2 with
            // stroke 10 gives 3.
            double r_x = Math.Abs(RadiusX - StrokeThickness / 2.0f);
            double r_y = Math.Abs(RadiusY - StrokeThickness / 2.0f);

            drawingContext.DrawEllipse(FillChild, null, CenterPoint, r_x, r_y);

            drawingContext.Close();
        }

        #endregion Private Methods
    }
}
