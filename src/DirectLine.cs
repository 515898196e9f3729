/*
 * Draws a straight-line study as two WPF Line shapes on the LineGroup canvas: a base line between
 * the two user points, and an extender stretched across the canvas through those points.
 * DrawLineStudy creates both shapes on the first StartPaint, or on any earlier draw, and binds the
 * shared Segment to the base line. On each later draw it copies the rectangle's corners into that
 * segment and recomputes the extender's ends. The selection dots and the bar-intersection query
 * read their endpoints from the segment, and the style setters change both shapes together once
 * they exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using JalvaDor.LineStudies;
using System.Windows.Shapes;
using System.Windows.Media;
using JalvaDor.PaintObjects;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;

namespace JalvaDor
{
    public class DirectLine : LineStudy, JalvaDor.PaintObjects.IContextAbleLineStudy
    {
        //延长线
        Line _extender;

        //原始线段
        Line line;

        //菜单
        ContextLine _ContextLine;

        /// <summary>
        /// Holds the user's two endpoints in canvas pixels; it is created once and rewritten on
        /// each draw, and it feeds the selection dots and BarsIntersection.
        /// </summary>
        readonly Segment segment;

        /// <summary>
        /// Backing value for Clip; when false, SetClipingAreaInternal leaves the base line
        /// unclipped.
        /// </summary>
        bool clip;

        /// <summary>
        /// Backing value for WatchAble, whose setter also flips Watched.
        /// </summary>
        bool watchAble;

        /// <summary>
        /// The segment is built here so the selection points and the intersection query have
        /// endpoints to read before any shape exists; the shapes wait for the first DrawLineStudy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DirectLine(string key, Brush stroke, ChartPanel chartPanel)
            : base(key, stroke, chartPanel)
        {
            this.segment = new Segment();

            this.LineStudyType = StudyType.DirectLine;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        ~DirectLine()
        { 
        
        }

        /// <summary>
        /// Only stores the arguments; nothing is recomputed or redrawn here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetArgs(params object[] args)
        {
            Args = args;
        }

        /// <summary>
        /// Top-left of the rectangle is the start point and bottom-right is the end. The code
        /// handles Right &lt; Left or Bottom &lt; Top, which reverses the direction. When rect.Top
        /// is infinite, only the shape creation runs and the geometry is left as it was.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void DrawLineStudy(Types.RectEx rect, LineStatus lineStatus)
        {
            // A draw that arrives before the shapes exist first runs the StartPaint path, so line
            // and _extender are not null below, and then carries on with the requested status.
            if (this.line == null && lineStatus != LineStatus.StartPaint)
            {
                DrawLineStudy(rect, LineStatus.StartPaint);
            }

            if (lineStatus == LineStatus.StartPaint)
            {
                // Repeating StartPaint detaches the previous pair from the canvas before the new
                // pair is added, so the old shapes are not left behind.
                if (this.line != null)
                {
                    RemoveLineStudy();
                }

                // The base line starts fully transparent, so at first only the extender shows; it
                // still carries the stroke settings, and its Tag points back to this study.
                this.line = new Line()
                {
                    Tag = this,
                    Opacity = 0,
                    Stroke = this.Stroke,
                    StrokeThickness = StrokeThickness
                };
                line.UseLayoutRounding = true;
                // Applies the current stroke type to the new shape; SetStrokeType repeats the same
                // call when the style changes.
                Types.ModifyLine(line, StrokeType);

                //加入主集合
                LineGroup.Children.Add(line);
                // Both shapes share the LineStudy z-layer, which is the same value the ZIndex
                // property reports.
                Panel.SetZIndex(line, ZIndexEnum.LineStudy);

                // The extender takes the study's own opacity and is the visible line that runs
                // from edge to edge.
                _extender = new Line()
                {
                    Tag = this,
                    Opacity = this.Opacity,
                    Stroke = this.Stroke,
                    StrokeThickness = StrokeThickness
                };
                _extender.UseLayoutRounding = true;
                Types.ModifyLine(_extender, StrokeType);

                //加入主集合
                LineGroup.Children.Add(_extender);
                Panel.SetZIndex(_extender, ZIndexEnum.LineStudy);

                // The context menu object is built once and kept through later StartPaint passes.
                if (_ContextLine == null)
                {
                    _ContextLine = new ContextLine(this);
                }
                // The creation event fires on every StartPaint, including when existing shapes are
                // re-created.
                this.Chart.RaiseLineStudyCreatedEvent(new StockChartX.LineStudyCreatedEventArgs(this));

                this.m_IsStartPaint = true;

                // Rebinds the segment on each creation, so it always follows the current base line
                // instance.
                this.segment.BindToLine(line);
            }

            //属性变化导致的重绘 不需要重设Path
            if (double.IsInfinity(rect.Top))
                return;

            //修复画布的反转
            Types.RectEx targetRect = this.GetReverseXInternalRect(rect);

            //设置起点终点
            this.segment.X1 = targetRect.Left;
            this.segment.Y1 = targetRect.Top;
            this.segment.X2 = targetRect.Right;
            this.segment.Y2 = targetRect.Bottom;

            //方向
            double dY = targetRect.Top - targetRect.Bottom;

            // dY is top minus bottom, so it is positive when the end point lies higher on screen,
            // because canvas y grows downward.
            double dX = targetRect.Right - targetRect.Left;

            //起点坐标
            double startX = targetRect.Left;
            double startY = targetRect.Top;

            // x1..y2 default to the start point and are only overwritten in the sloped branch
            // below.
            double x1 = startX;//直线起点X
            double y1 = startY;//直线起点Y
            double x2 = x1;
            double y2 = y1;

            // Within one pixel of level, the line is treated as horizontal and spans the full
            // width at the start point's y; the sign of dX picks which edge becomes X1, so the
            // extender points the same way as the segment.
            if (Math.Abs(dY) <= 1)
            {
                //直线为水平直线
                _extender.X1 = dX > 0 ? 0 : LineGroup.ActualWidth;
                _extender.Y1 = targetRect.Top;
                _extender.X2 = dX > 0 ? LineGroup.ActualWidth : 0;
                _extender.Y2 = targetRect.Top;
            }
            else if (Math.Abs(dX) <= 1)
            {
                //直线为垂直直线
                _extender.X1 = targetRect.Left;
                // A near-vertical line runs the full height at the start x; with dY > 0 (end above
                // start), X1/Y1 sits on the bottom edge.
                _extender.Y1 = dY > 0 ? LineGroup.ActualHeight : 0;
                _extender.X2 = targetRect.Left;
                _extender.Y2 = dY > 0 ? 0 : LineGroup.ActualHeight;
            }
            else
            {
                // The sloped cases work in y-up coordinates, Y' = ActualHeight - y, with the line
                // Y' = k*x + b passing through the start point. When dY and dX have the same sign
                // the slope is positive, since tan(atan(|dY|/|dX|) + PI) equals |dY|/|dX|; the
                // extender then runs from the left edge to the right edge.
                if (Math.Sign(dY * dX) == 1)
                {
                    //背离 第3 1象限
                    double angle = Math.Atan(Math.Abs(dY) / Math.Abs(dX)) + Math.PI;

                    double k = Math.Tan(angle);

                    // Example with ActualHeight 100, ActualWidth 200, start (50,70) and end
                    // (100,40): k = 0.6 and b = 100 - 70 - 30 = 0, so the extender runs from
                    // (0,100) to (200,-20), with its far end above the canvas top.
                    double b = LineGroup.ActualHeight - startY - k * startX;

                    x1 = 0;

                    y1 = LineGroup.ActualHeight - b;

                    x2 = LineGroup.ActualWidth;

                    y2 = LineGroup.ActualHeight - (k * LineGroup.ActualWidth + b);
                }
                else
                {
                    //交叉 第2 4象限
                    double angle = Math.Atan(Math.Abs(dX) / Math.Abs(dY)) + Math.PI / 2;

                    // Opposite signs give a negative slope, since tan(atan(|dX|/|dY|) + PI/2)
                    // equals -|dY|/|dX|. The far end is placed where Y' = 0, which is the bottom
                    // edge, at x = -b/k.
                    double k = Math.Tan(angle);

                    double b = LineGroup.ActualHeight - startY - k * startX;

                    x1 = 0;

                    y1 = LineGroup.ActualHeight - b;

                    // Example with ActualHeight 100, start (50,40) and end (100,70): k = -0.6, b =
                    // 100 - 40 + 30 = 90, y1 = 10 and distance = -150, so the end point is
                    // (150,100).
                    double distance = b / k;

                    x2 = -distance;

                    y2 = LineGroup.ActualHeight;
                }

                _extender.X1 = x1;
                _extender.Y1 = y1;
                _extender.X2 = x2;
                _extender.Y2 = y2;
            }
        }

        /// <summary>
        /// The dots sit on the segment's start and end, which are the user's points, not on the
        /// extender's ends at the canvas edges.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override List<SelectionDotInfo> GetSelectionPoints()
        {
            return new List<SelectionDotInfo>()
            {
                new SelectionDotInfo()
                {
                     Corner = Types.SelectionDotCorner.Start,
                     Position = this.segment.Start
                },
                new SelectionDotInfo()
                {
                     Corner = Types.SelectionDotCorner.End,
                     Position = this.segment.End
                }
            };
        }

        /// <summary>
        /// Shows a hand cursor on both shapes while InList is set; otherwise it resets them to the
        /// arrow, skipping the assignment when the base line already has it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void SetCursor()
        {
            if (InList)
            {
                line.Cursor = Cursors.Hand;
                _extender.Cursor = Cursors.Hand;
            }
            else if (InList || line.Cursor == Cursors.Arrow)
            {
                return;
            }
            else
            {
                line.Cursor = Cursors.Arrow;
                _extender.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Like the other style setters, this does nothing until DrawLineStudy has created the
        /// shapes; checking line is enough because both shapes are created together.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void SetStrokeThickness()
        {
            if (this.line != null)
            {
                this.line.StrokeThickness = StrokeThickness;
                this._extender.StrokeThickness = StrokeThickness;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void SetStroke()
        {
            if (this.line != null)
            {
                this.line.Stroke = Stroke;
                this._extender.Stroke = Stroke;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void SetStrokeType()
        {
            if (this.line != null)
            {
                Types.ModifyLine(this.line, StrokeType);
                Types.ModifyLine(this._extender, StrokeType);
            }
        }

        /// <summary>
        /// Detaches both shapes from the canvas but leaves the fields pointing at them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void RemoveLineStudy()
        {
            if (this.LineGroup != null)
            {
                this.LineGroup.Children.Remove(this.line);
                this.LineGroup.Children.Remove(this._extender);
            }
        }

        /// <summary>
        /// Gives both shapes the study's opacity, which also makes the initially transparent base
        /// line visible.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void SetOpacity()
        {
            line.Opacity = Opacity;
            _extender.Opacity = Opacity;
        }

        /// <summary>
        /// Clips only the base line, and only when Clip is on and a rectangle is given; this method
        /// never clips the extender.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void SetClipingAreaInternal(Rect? paintableRect)
        {
            if (this.line != null && paintableRect != null && Clip)
            {
                this.line.Clip = GetClip(paintableRect.Value.Left, paintableRect.Value.Top, paintableRect);
            }
        }

        public bool Clip
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.clip; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.clip = value; }
        }

        /// <summary>
        /// Setting the current value does nothing; a change stores it and sets Watched to the
        /// opposite, so WatchAble = true leaves Watched false.
        /// </summary>
        public bool WatchAble
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.watchAble; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (watchAble == value)
                    return;

                this.watchAble = value;

                this.Watched = !value;
            }
        }

        /// <summary>
        /// Lazily yields each bar whose open-close body the segment passes through, together with
        /// the segment's price at that bar. It reads the first Open and Close series and walks only
        /// the records under the segment's x-span.
        /// </summary>
        public IEnumerable<BarIntersection> BarsIntersection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A vertical segment would divide by zero in the slope below, and a segment under
                // one pixel long has no span to test.
                if (segment.X2 == segment.X1 || segment.Length < 1)
                    yield break;

                Series open = StockChart.ChartArea.SeriesCollection.FirstOrDefault(s => s.OHLCType == SeriesTypeOHLC.Open);
                Series close = StockChart.ChartArea.SeriesCollection.FirstOrDefault(s => s.OHLCType == SeriesTypeOHLC.Close);

                if (open == null || close == null)
                    yield break;

                var chart = this.Chart;

                // Pixel x is turned into a visible index with GetReverseX and offset by
                // FirstVisibleRecord; the start moves one record earlier, and lastRecord is
                // exclusive in the loop. For example, indices 3 and 8 with FirstVisibleRecord 10
                // give records 12 through 17.
                int fistRecord = chart.GetReverseX(Math.Min(this.segment.X1, this.segment.X2)) - 1 + chart.FirstVisibleRecord;
                int lastRecord = chart.GetReverseX(Math.Max(this.segment.X1, this.segment.X2)) + chart.FirstVisibleRecord;

                // Clamping keeps the range within 0..RecordCount-1 when the segment reaches past
                // the data.
                fistRecord = Math.Max(0, fistRecord);
                lastRecord = Math.Min(lastRecord, chart.RecordCount);

                double slope = (this.segment.Y1 - this.segment.Y2) / (this.segment.X1 - this.segment.X2);

                for (int record = fistRecord; record < lastRecord; record++)
                {
                    //跳过无数据的Bar
                    double y = this.segment.Y1 - slope * (this.segment.X1 - chart.GetXPixel(record - chart.FirstVisibleRecord));
                    /// <summary>
                    /// y is the segment's canvas y at the bar's x pixel, found by linear
                    /// interpolation from the first endpoint. For example, endpoints (100,50) and
                    /// (200,150) give slope 1 and y = 80 at x = 130. GetReverseY then turns that
                    /// pixel into a price.
                    /// </summary>
                    double p = StockChart.ChartArea.GetReverseY(y);

                    /// <summary>
                    /// Bars missing either an open or a close value are skipped.
                    /// </summary>
                    var openValue = open[record].Value;

                    if (openValue == null)
                        continue;

                    var closeValue = close[record].Value;

                    if (closeValue == null)
                        continue;

                    /// <summary>
                    /// The body bounds are ordered so that rising and falling bars are tested the
                    /// same way, and both ends count as a hit.
                    /// </summary>
                    double min = Math.Min(openValue.Value, closeValue.Value);

                    double max = Math.Max(openValue.Value, closeValue.Value);

                    if (p >= min && p <= max)
                    {
                        yield return new BarIntersection()
                        {
                            Record = record,
                            Price = p
                        };
                    }
                }
            }
        }

        /// <summary>
        /// One hit from BarsIntersection: the record index and the segment's price at it; the
        /// setters are internal, so code outside the assembly can only read them.
        /// </summary>
        public class BarIntersection 
        {
            int record;

            double price;

            public int Record 
            {
                get { return this.record; }
                internal set { this.record = value; }
            }
            public double Price 
            {
                get { return this.price; }
                internal set { this.price = value; }
            }
        }

        /// <summary>
        /// Exposes the base line, not the extender, as the element for the context-line interface.
        /// </summary>
        public UIElement Element
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.line; }
        }

        public Segment Segment
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {

                // Builds a new Segment from the base line's current coordinates and passes it
                // through Inflate(-20); the stored segment field itself is never returned.
                return new Segment(this.line.X1, line.Y1, line.X2, line.Y2).Inflate(-20);
            }
        }

        public Canvas Parent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return LineGroup; }
        }


        public bool IsSelected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.Selected; }
        }

        public int ZIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ZIndexEnum.LineStudy; }
        }

        public StockChartX Chart
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return StockChart; }
        }

        public LineStudy LineStudy
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this; }
        }

        public ContextLine ContextLine
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._ContextLine; }
        }
    }

}
