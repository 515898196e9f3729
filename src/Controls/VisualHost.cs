/*
 * Draws into a single DrawingVisual hosted by a FrameworkElement. Callers bracket drawing with
 * RenderOpen, then any number of Add or AddEllipse calls, then RenderClose; every drawing method
 * writes into the DrawingContext stored by RenderOpen, so calling one outside that window uses a
 * closed or null context. VisualHostConfig carries the brushes and the frozen pen these calls
 * share. All point-based drawing methods drop points whose X or Y is NaN.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace JalvaDor.Controls
{
    /// <summary>
    /// Setting Stroke rebuilds Pen from it; Fill, StrokeThickness and StrokeDashArray are plain
    /// stored values, and StrokeThickness does not feed into Pen.
    /// </summary>
    public class VisualHostConfig
    {
        private Brush _stroke;
        private Brush _fill;
        private double _strokeThickness;
        private DoubleCollection _strokeDashArray;
        private Pen _pen;

        public Brush Fill { get { return _fill; } set { _fill = value; } }
        public Brush Stroke
        {
            get { return _stroke; }
            set
            {
                // Assigning the same brush again is a no-op, so the existing pen is kept.
                if (_stroke != value)
                {
                    _stroke = value;

                    // The brush is frozen before it is wrapped, so the caller's brush object
                    // becomes read-only too; Freeze throws if the brush cannot be frozen, while a
                    // null brush still yields a pen.
                    if (_stroke != null) _stroke.Freeze();
                    // The pen thickness is the reciprocal of AdjustWidth.Instance().Width: for
                    // example, a Width of 2 gives a pen 0.5 units thick.
                    Pen = new Pen(_stroke, 1 / AdjustWidth.Instance().Width);
                    Pen.Freeze();
                }
            }
        }

        public double StrokeThickness { get { return _strokeThickness; } set { _strokeThickness = value; } }
        public DoubleCollection StrokeDashArray { get { return _strokeDashArray; } set { _strokeDashArray = value; } }
        public Pen Pen { get { return _pen; } set { _pen = value; } }
    }

    public class VisualDrawingVisual : DrawingVisual
    {
    }

    public class VisualHost : FrameworkElement
    {
        private readonly VisualCollection _children;
        private VisualDrawingVisual _drawingContext;
        /// <summary>
        /// Holds the open context between RenderOpen and RenderClose; it stays null until
        /// RenderOpen first runs.
        /// </summary>
        private DrawingContext _renderOpen;

        public VisualHost(Int32 width, Int32 height) : this()
        {
            Width = width;
            Height = height;
        }

        public VisualHost()
        {
            _drawingContext = new VisualDrawingVisual();
            // The collection is parented to this element, and its one child is the visual that all
            // drawing goes into, so VisualChildrenCount is 1.
            _children = new VisualCollection(this) { _drawingContext };
        }

        protected override Visual GetVisualChild(Int32 index)
        {
            if (index < 0 || index >= _children.Count)
            {
                throw new ArgumentOutOfRangeException();
            }

            return _children[index];
        }

        public void RenderOpen(Boolean antiAlias=true)
        {
            // Opening and closing an empty context first clears whatever was drawn on the previous
            // pass.
            _drawingContext.RenderOpen().Close();

            RenderOptions.SetEdgeMode(this, EdgeMode.Unspecified);

            _renderOpen = _drawingContext.RenderOpen();
        }

        public void RenderClose()
        {
            // Must follow RenderOpen; closing commits everything added since then to the visual.
            _renderOpen.Close();
        }

        public void Resize(Int32 width, Int32 height)
        {
            if (width != Width || height != Height)
            {
                Width = width;
                Height = height;
            }
        }

        /// <summary>
        /// Draws only when Fill is set: a null Fill skips the rectangle entirely, outline included.
        /// </summary>
        public void Add(VisualHostConfig config, Rect rect)
        {
            if (config.Fill != null)
            {
                // A rect at most 1 by 1 becomes a dot. For example, a 1x1 rect at (10,20) gives
                // centre (10.5, 19.5) and radius 0.5, with Y taken as Top minus half the height.
                if (rect.Height <= 1 && rect.Width <= 1)
                {
                    var p = new Point(rect.TopLeft.X + rect.Width / 2, rect.Top - rect.Height / 2);
                    var r = Math.Max(rect.Width, rect.Height) / 2;
                    _renderOpen.DrawEllipse(config.Fill, config.Pen, p, r, r);
                }
                else if (rect.Height <= 1)
                {
                    // A flat rect, with a height of 1 or less, is drawn with the pen only, as a
                    // line along its top edge.
                    _renderOpen.DrawLine(config.Pen, rect.TopLeft, rect.TopRight);
                }
                else if (rect.Width <= 1)
                {
                    // A narrow rect is drawn with the pen only, as a line down its left edge.
                    _renderOpen.DrawLine(config.Pen, rect.TopLeft, rect.BottomLeft);
                }
                else
                {
                    // Fill and outline are drawn as two separate rectangles, fill first, so the
                    // outline sits on top.
                    _renderOpen.DrawRectangle(config.Fill, null, rect);
                    _renderOpen.DrawRectangle(null, config.Pen, rect);
                }
            }
        }

        public void Add(VisualHostConfig config, Point start, Point end, Double width = 1)
        {
            if (!IsValidPoint(start) || !IsValidPoint(end)) { return; }

            if (start == end)
            {
                // Identical endpoints produce a dot of radius 0.5 filled with the stroke brush,
                // instead of a zero-length line.
                _renderOpen.DrawEllipse(config.Stroke, null, start, 0.5, 0.5);
            }
            else
            {
                // A new pen of the given width is built for each segment rather than using
                // config.Pen, and the width is narrowed to float.
                _renderOpen.DrawLine(new Pen(config.Stroke, (float)width), start, end);
            }
        }

        public void Add(VisualHostConfig config, Point point)
        {
            if (!IsValidPoint(point)) { return; }

            // The as cast yields null for any brush that is not a SolidColorBrush; the ellipse is
            // then unfilled and shows only config.Pen's outline.
            var stroke = config.Stroke as SolidColorBrush;

            // Radii of 2 and 1 make a flat ellipse 4 wide and 2 high.
            _renderOpen.DrawEllipse(stroke, config.Pen, point, 2, 1);
        }

        public void Add(VisualHostConfig config, List<Point> points)
        {
            // NaN points are removed first, so the polyline joins the remaining points straight
            // across any gaps; with fewer than two valid points nothing is drawn.
            var ps = points.Where(p => IsValidPoint(p)).ToArray();
            if (ps.Length > 1)
            {
                var duildGometry = new StreamGeometry();
                using (var context = duildGometry.Open())
                {
                    // The figure is open and unfilled, so it is only stroked with config.Pen.
                    context.BeginFigure(ps[0], false, false);
                    for (int i = 1; i < ps.Length; i++)
                    {
                        context.LineTo(ps[i], true, true);
                    }
                }

                duildGometry.Freeze();
                _renderOpen.DrawGeometry(null, config.Pen, duildGometry);
            }
        }

        public void Add(VisualHostConfig config, List<Point> points, Boolean isFill)
        {
            var ps = points.Where(p => IsValidPoint(p)).ToArray();
            if (ps.Length > 1)
            {
                var duildGometry = new StreamGeometry();
                using (var context = duildGometry.Open())
                {
                    // The figure is filled and closed, so the last point joins back to the first;
                    // it is painted with Fill and no pen.
                    context.BeginFigure(ps[0], true, true);
                    for (int i = 1; i < ps.Length; i++)
                    {
                        context.LineTo(ps[i], true, true);
                    }
                }

                duildGometry.Freeze();
                _renderOpen.DrawGeometry(config.Fill, null, duildGometry);
            }
        }

        public void AddEllipse(VisualHostConfig config, List<Point> points)
        {
            var ps = points.Where(p => IsValidPoint(p)).ToArray();
            // At least two valid points are needed, so a single valid point draws no dot at all.
            if (ps.Length > 1)
            {
                foreach (var p in ps)
                {
                    // Each point gets a circle of radius 2, filled with the stroke brush and
                    // outlined by Pen.
                    _renderOpen.DrawEllipse(config.Stroke, config.Pen, p, 2, 2);
                }
            }
        }

        private Boolean IsValidPoint(Point a)
        {
            // Only NaN is rejected; infinite coordinates pass.
            return !(Double.IsNaN(a.X) || Double.IsNaN(a.Y));
        }

        protected override Int32 VisualChildrenCount { get { return _children.Count; } }

        public void Dispose()
        {

        }
    }
}
