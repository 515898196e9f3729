/*
 * Draws a three-line channel on a chart panel's canvas from a dragged segment: two lines through
 * the segment's ends and a third through the end point mirrored about the start, all perpendicular
 * to the segment, plus a dotted hit line along the segment itself. A BeginPaint pass creates the
 * WPF Line objects, adds them to the canvas and raises the creation event. Later passes position
 * those same objects. When the segment is nearly horizontal or nearly vertical, the lines fall
 * back to full-height vertical or full-width horizontal lines. The stroke, thickness, opacity and
 * cursor setters restyle the existing Line instances, so they expect BeginPaint to have filled the
 * fields first. The hit line's end points feed the selection handles and the context-line members.
 */
#region

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using JalvaDor;
using JalvaDor.LineStudies;
using JalvaDor.PaintObjects;
using JalvaDor.PaintObjects.Types;
using StockChartX;
using Line = System.Windows.Shapes.Line;
using Point = System.Windows.Point;

#endregion

namespace JalvaDor
{
    /// <summary>
    /// TChannel Line Study.
    /// </summary>
    public class TChannel : LineStudy, IContextAbleLineStudy
    {
        private readonly Line[] _extraLines;
        /// <summary>
        /// Three channel lines, null until BeginPaint: index 0 passes through the segment's start,
        /// 1 through its end, and 2 through the start mirrored away from the end.
        /// </summary>
        private readonly Line[] _channelLines;
        /// <summary>
        /// Line along the dragged segment itself; its end points give the selection points and the
        /// Segment value.
        /// </summary>
        private Line _hitLine;
        /// <summary>
        /// Created on the first BeginPaint and reused by later ones.
        /// </summary>
        private ContextLine _contextLine;

        /// <summary>
        /// Keeps 50 unless SetArgs receives a boxed double as its first argument.
        /// </summary>
        private double _argument = 50;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TChannel(string key, Brush stroke, ChartPanel chartPanel)
            : base(key, stroke, chartPanel)
        {
            _extraLines = new Line[8];
            _channelLines = new Line[3];
            StudyType = StudyType.TChannel;
        }

        /// <summary>
        /// Sets the Line Study's arguments.
        /// </summary>
        /// <param name="args">Arguments</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetArgs(params object[] args)
        {
            // DynamicArgs keeps the raw array even when it holds no usable value.
            DynamicArgs = args;

            if (args != null && args.Length > 0)
            {
                if (args[0] != null)
                {
                    // The `is double` test matches only a boxed double, so an int or string first
                    // argument leaves _argument at its previous value.
                    if (args[0] is double)
                    {
                        _argument = (double)args[0];
                    }
                }
            }
        }

        /// <summary>
        /// Draws the LineStudy.
        /// </summary>
        /// <param name="rect">The internal rectangle .</param>
        /// <param name="lineStatus">State specifies whether the line study is being painted or used to identify an existing one.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void DrawLineStudy(RectEx rect, LineStatus lineStatus)
        {
            if (lineStatus == LineStatus.BeginPaint)
            {
                // A repeated BeginPaint takes the previous lines off the canvas first, because the
                // fields are about to be overwritten with new Line objects and the old ones would
                // otherwise stay drawn with no reference left to remove them.
                if (_hitLine != null)
                {
                    RemoveLineStudy();
                }

                for (int i = 0; i < _channelLines.Length; i++)
                {
                    _channelLines[i] = new Line { Tag = this };
                    Panel.SetZIndex(_channelLines[i], ZIndexConstants.LineStudies);
                    GetCanvas().Children.Add(_channelLines[i]);
                }

                _hitLine = new Line { Tag = this };
                Panel.SetZIndex(_hitLine, ZIndexConstants.LineStudies);
                GetCanvas().Children.Add(_hitLine);

                if (_contextLine == null)
                    _contextLine = new ContextLine(this);

                // Painted is set and the created event raised here on BeginPaint; the other passes
                // only reposition the existing lines.
                Painted = true;
                _chartX.OnLineStudyCreated(new LineStudyCreatedEventArgs(this));
            }
            else
            {
                // All positions below come from the reversed-X rectangle, with Left/Top as the
                // segment start and Right/Bottom as its end.
                RectEx _rect = GetReverseXInternalRect(rect);

                double x1 = _rect.Left;
                double y1 = _rect.Top;
                double x2 = _rect.Right;
                double y2 = _rect.Bottom;
                double Xa = 0;
                double Ya = 0;
                double Xb = 0;
                double Yb = 0;

                // height is Top minus Bottom, so it is positive when the end lies above the start
                // on screen; width is positive when the end lies to the right.
                var height = (_rect.Top - _rect.Bottom);
                var width = (_rect.Right - _rect.Left);

                // For a near-horizontal segment the perpendicular channel is vertical. The height
                // test runs first, so it also wins when both sizes are tiny. For example, x1 = 100
                // and x2 = 160 give width 60, so lines sit at x = 100, 160 and 40.
                if (Math.Abs(height) <= 1)
                {
                    TrendLine.DrawLine(x1, 0, x1, GetCanvas().ActualHeight,
                        Stroke, StrokeType, StrokeThickness, Opacity, _channelLines[0]);

                    TrendLine.DrawLine(x2, 0, x2, GetCanvas().ActualHeight,
                        Stroke, StrokeType, StrokeThickness, Opacity, _channelLines[1]);

                    TrendLine.DrawLine(x1 - width, 0, x1 - width, GetCanvas().ActualHeight,
                        Stroke, StrokeType, StrokeThickness, Opacity, _channelLines[2]);

                    SetLineStyle(lineStatus, _rect);
                }
                else if (Math.Abs(width) <= 1)
                {
                    // For a near-vertical segment the lines are horizontal. For example, y1 = 50
                    // and y2 = 80 give height -30, so the third line sits at y = 20, which yields
                    // 20, 50 and 80, spaced evenly.
                    TrendLine.DrawLine(0, y1, GetCanvas().ActualWidth, y1,
                       Stroke, StrokeType, StrokeThickness, Opacity, _channelLines[0]);

                    TrendLine.DrawLine(0, y2, GetCanvas().ActualWidth, y2,
                       Stroke, StrokeType, StrokeThickness, Opacity, _channelLines[1]);

                    TrendLine.DrawLine(0, y1 + height, GetCanvas().ActualWidth, y1 + height,
                       Stroke, StrokeType, StrokeThickness, Opacity, _channelLines[2]);

                    SetLineStyle(lineStatus, _rect);
                }
                else if (Math.Abs(height) > 1 && Math.Abs(width) > 1)
                {
                    // On EndPaint the slanted lines keep the positions from the last Painting or
                    // Moving pass, and only the hit line is restyled.
                    if (lineStatus == LineStatus.EndPaint)
                    {
                        SetLineStyle(lineStatus, _rect);
                        return;
                    }
                    // The third anchor (x1 - width, y1 + height) equals (2·x1 - x2, 2·y1 - y2),
                    // the end point reflected through the start, so the three parallel lines are
                    // evenly spaced.
                    Calculate(x1, y1, height, width, ref Xa, ref Ya, ref Xb, ref Yb);
                    TrendLine.DrawLine(Xa, Ya, Xb, Yb,
                       Stroke, StrokeType, StrokeThickness, Opacity, _channelLines[0]);

                    Calculate(x2, y2, height, width, ref Xa, ref Ya, ref Xb, ref Yb);
                    TrendLine.DrawLine(Xa, Ya, Xb, Yb,
                       Stroke, StrokeType, StrokeThickness, Opacity, _channelLines[1]);

                    Calculate(x1 - width, y1 + height, height, width, ref Xa, ref Ya, ref Xb, ref Yb);
                    TrendLine.DrawLine(Xa, Ya, Xb, Yb,
                       Stroke, StrokeType, StrokeThickness, Opacity, _channelLines[2]);

                    SetLineStyle(lineStatus, _rect);
                }
            }
        }

        /// <summary>
        /// Sets the line study's style according to the LineStatus
        /// </summary>
        /// <param name="lineStatus">The line's status.</param>
        /// <param name="rect">The applied rectangle.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetLineStyle(LineStatus lineStatus, RectEx rect)
        {
            // While drawing or dragging, the segment shows as a dotted line at double thickness.
            // In every other state it keeps the same geometry with a transparent brush, which in
            // WPF still takes part in hit testing, so the wide segment stays clickable.
            if (lineStatus == LineStatus.Moving || lineStatus == LineStatus.Painting)
            {
                TrendLine.DrawLine(rect.Left, rect.Top, rect.Right, rect.Bottom, Stroke, LinePattern.Dot,
                    StrokeThickness * 2, Opacity, _hitLine);
            }
            else
            {
                TrendLine.DrawLine(rect.Left, rect.Top, rect.Right, rect.Bottom,
                    new SolidColorBrush(Colors.Transparent), LinePattern.Dot, StrokeThickness * 2, Opacity, _hitLine);
            }
        }

        /// <summary>
        /// Calculates the coordinates for the line studies.
        /// </summary>
        /// <param name="x1">The original x1 point.</param>
        /// <param name="y1">The original y1 point.</param>
        /// <param name="height">The applied height.</param>
        /// <param name="width">The applied width.</param>
        /// <param name="x">The upper x.</param>
        /// <param name="y">The upper y.</param>
        /// <param name="x0">The lower x.</param>
        /// <param name="y0">The lower y.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Calculate(double x1, double y1, double height, double width,
            ref double x, ref double y, ref double x0, ref double y0)
        {
            // Works in the flipped coordinate Y' = ActualHeight - y, so each line is Y' =
            // safeHeightCoord + angle·x through (x1, ActualHeight - y1). The segment's flipped
            // slope is height/width, and angle is its perpendicular: -|width|/|height| when the
            // signs match, +|width|/|height| otherwise. Neither is zero, since callers only reach
            // this with both sizes above 1.
            double angle;
            double safeHeightCoord;

            // A negative slope runs from the left edge to where it meets the bottom edge (Y' = 0).
            // For example, ActualHeight 400, height 30, width 40 and anchor (100, 200) give angle
            // ≈ -1.333 and safeHeightCoord ≈ 333.3, so the line runs from (0, 66.7) to (250, 400)
            // through (100, 200).
            if (Math.Sign((height * width)) == 1)
            {
                angle = Math.Tan(Math.Atan((Math.Abs(height) / Math.Abs(width))) + (Math.PI / 2));
                safeHeightCoord = GetCanvas().ActualHeight - y1 - (angle * x1);
                x = 0;
                y = GetCanvas().ActualHeight - safeHeightCoord;
                x0 = -(safeHeightCoord / angle);
                y0 = GetCanvas().ActualHeight;
            }
            else
            {
                // For a positive slope, tan(atan(v)) returns v, and the line is evaluated at the
                // left edge and at x = ActualWidth.
                angle = Math.Tan(Math.Atan((Math.Abs(width) / Math.Abs(height))));
                safeHeightCoord = GetCanvas().ActualHeight - y1 - (angle * x1);
                x = 0;
                y = GetCanvas().ActualHeight - safeHeightCoord;
                x0 = GetCanvas().ActualWidth;
                y0 = GetCanvas().ActualHeight - ((angle * GetCanvas().ActualWidth) + safeHeightCoord);
            }
        }

        /// <summary>
        /// Set the mouse cursor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void SetCursor()
        {
            if (_channelLines.Length == 0) return;

            Line line = _channelLines[0];

            // On a hit, every line, the hit line included, takes the hand cursor. Otherwise the
            // arrow is restored only if the first channel line shows something else, which avoids
            // reassigning cursors on every call.
            if (HitTest)
            {
                foreach (Line channel in _channelLines)
                {
                    channel.Cursor = Cursors.Hand;
                }
                _hitLine.Cursor = Cursors.Hand;
                return;
            }

            if (!HitTest && line.Cursor != Cursors.Arrow)
            {
                foreach (Line channel in _channelLines)
                {
                    channel.Cursor = Cursors.Arrow;
                }
                _hitLine.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Gets the coordinate points of the line study.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override List<SelectionPoint> GetSelectionPoints()
        {
            // The handles are the hit line's two ends, which are the Left/Top and Right/Bottom
            // corners of the rectangle last passed to SetLineStyle.
            return new List<SelectionPoint>
                       {
                           new SelectionPoint
                               {
                                   Shape = Shape.LeftTop,
                                   Point = new Point(_hitLine.X1, _hitLine.Y1)
                               },
                           new SelectionPoint
                               {
                                   Shape = Shape.RightBottom,
                                   Point = new Point(_hitLine.X2, _hitLine.Y2)
                               }
                       };
        }

        /// <summary>
        /// Sets the stroke thickness.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void SetStrokeThickness()
        {
            foreach (Line channel in _channelLines)
            {
                channel.StrokeThickness = StrokeThickness;
            }
            // The hit line keeps twice the channel thickness, matching what SetLineStyle draws.
            _hitLine.StrokeThickness = StrokeThickness * 2;
        }

        /// <summary>
        /// Sets the stroke.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void SetStroke()
        {
            foreach (Line channel in _channelLines)
            {
                channel.Stroke = Stroke;
            }

            // The hit line becomes visible with the study's stroke until the next SetLineStyle
            // call sets its brush again.
            _hitLine.Stroke = Stroke;
        }

        /// <summary>
        /// Sets the stroke type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void SetStrokeType()
        {
            foreach (Line channel in _channelLines)
            {
                channel.SetStrokeType(StrokeType);
            }
            // Only the channel lines take the new pattern; the hit line is made transparent
            // instead, so it is invisible but still hit-testable.
            _hitLine.Stroke = new SolidColorBrush(Colors.Transparent);
        }

        /// <summary> 
        /// Removes the line study.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void RemoveLineStudy()
        {
            // Removes the Line objects from the canvas but leaves the fields set, so the setters
            // still act on the detached objects until a BeginPaint replaces them.
            foreach (Line line in _channelLines)
            {
                GetCanvas().Children.Remove(line);
            }
            GetCanvas().Children.Remove(_hitLine);
        }

        /// <summary>
        /// Sets the opacity.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void SetOpacity()
        {
            foreach (Line t in _channelLines)
            {
                t.Opacity = Opacity;
            }
            _hitLine.Opacity = Opacity;
        }

        /// <summary>
        /// The context-line members describe the study through the hit line: Element is that line,
        /// and Segment is built from its end points.
        /// </summary>
        public UIElement Element
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _hitLine; }
        }

        public Segment Segment
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new Segment(_hitLine.X1, _hitLine.Y1, _hitLine.X2, _hitLine.Y2).Inflate(-10); }
        }

        public Canvas Parent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetCanvas(); }
        }

        public bool IsSelected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Selected; }
        }

        public int ZIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ZIndexConstants.LineStudies; }
        }

        public StockChartX Chart
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _chartX; }
        }

        public LineStudy LineStudy
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this; }
        }

        /// <summary>
        /// Null until the first BeginPaint.
        /// </summary>
        public ContextLine ContextLine
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _contextLine; }
        }
    }
}
