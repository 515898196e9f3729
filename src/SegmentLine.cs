/*
 * Draws a straight line study on a chart panel as two WPF lines: a foreground line along the
 * user's rectangle and a background line that can extend from its start to the panel edge. SetArgs
 * picks the orientation and whether the extension is drawn, and DrawLineStudy reads both on every
 * paint. The first paint, or any paint before the lines exist, creates both lines, adds them to
 * ParentPanel and binds m_Segment to the foreground line. BarsIntersection then walks the bars
 * under that segment and yields those whose open-close body contains the line's price.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using JalvaDor.LineStudies;
using System.Windows.Shapes;
using System.Windows.Input;

namespace JalvaDor
{
    public class SegmentLine : LineStudy, PaintObjects.IContextAbleLineStudy
    {
        #region Data Members

        /// <summary>
        /// Main visible segment; m_Segment is bound to it and it alone receives the clip.
        /// </summary>
        Line m_fgLine;
        /// <summary>
        /// Extension line from the segment's start to the panel edge, collapsed to a zero-length
        /// line at the origin when m_bSetEnd is false.
        /// </summary>
        Line m_bgLine;
        PaintObjects.ContextLine m_ContextLine;
        /// <summary>
        /// Created once in the constructor and rebound to each new foreground line on StartPaint.
        /// </summary>
        readonly Segment m_Segment;
        bool m_bSetEnd;
        /// <summary>
        /// Defaults to Orientation.Horizontal, the enum's zero value, until SetArgs supplies one.
        /// </summary>
        Orientation m_Orientation;
        bool m_bClip;
        bool m_bWatchAble;
        #endregion

        #region Constructors And Destructor
        public SegmentLine(string key, Brush stroke, ChartPanel chartPanel)
            : base(key, stroke, chartPanel)
        {
            m_Segment = new Segment();
            StudyType = JalvaDor.LineStudies.StudyType.SegmentLine;
        }

        ~SegmentLine()
        {
        }
        #endregion

        #region Member Functions

        #region Public

        /// <summary>
        /// Scans every argument, so when several bools or Orientations are passed the last of each
        /// kind wins; arguments of other types are ignored but still kept in Arguments.
        /// </summary>
        public override void SetArgs(params object[] args)
        {
            Arguments = args;
            if (args != null && args.Length > 0 && args[0] != null && args[0] is bool)
            {
                m_bSetEnd = (bool)args[0];
            }
            if (args != null && args.Length > 0)
            {
                for (int i = 0; i < args.Length; ++i)
                {
                    if (args[i] is bool)
                    {
                        m_bSetEnd = (bool)args[i];
                    }
                    else if (args[i] is Orientation)
                    {
                        m_Orientation = (Orientation)args[i];
                    }
                }
            }

        }
        #endregion
        #region Internal

        #region Draw, Hit Stuff
        /// <summary>
        /// Any paint that arrives before the lines exist first runs itself with StartPaint, so the
        /// code below can rely on m_fgLine and m_bgLine being non-null.
        /// </summary>
        internal override void DrawLineStudy(PaintObjects.Types.RectEx rect, LineStatus lineStatus)
        {
            if (m_fgLine == null && lineStatus != LineStatus.StartPaint)
            {
                DrawLineStudy(rect, LineStatus.StartPaint);
            }

            if (lineStatus == LineStatus.StartPaint)
            {
                if (m_fgLine != null)
                {
                    // Old lines are taken off the panel before replacements are added, so repeated
                    // StartPaint never leaves stale lines behind.
                    RemoveLineStudy();
                }

                m_fgLine = new Line { Tag = this, Opacity = Opacity, Stroke = Stroke, StrokeThickness = StrokeThickness };
                m_fgLine.ApplyStrokeType(StrokeType);
                ParentPanel.Children.Add(m_fgLine);
                Panel.SetZIndex(m_fgLine, ZIndex);

                m_bgLine = new Line { Tag = this, Opacity = Opacity, Stroke = Stroke, StrokeThickness = StrokeThickness };
                m_bgLine.ApplyStrokeType(StrokeType);
                ParentPanel.Children.Add(m_bgLine);
                Panel.SetZIndex(m_bgLine, ZIndex);

                // The context line survives repaints and is built only on the first StartPaint.
                if (m_ContextLine == null)
                {
                    m_ContextLine = new PaintObjects.ContextLine(this);
                }
                Chart.OnLineStudyCreated(new StockChartX.LineStudyCreatedEventArgs(this));

                LineStudyCreated = true;
                m_Segment.BindToLine(m_fgLine);
            }

            // An infinite top marks a rectangle with no position yet; the lines exist but keep
            // their old coordinates.
            if (double.IsInfinity(rect.Top)) { return; }
            PaintObjects.Types.RectEx reverseRect = GetReverseXInternalRect(rect);
            // Horizontal runs from Left to Right at Top's height; vertical runs from Top to Bottom
            // at Left's x, so the other rectangle edge is ignored.
            if (m_Orientation == Orientation.Horizontal)
            {
                m_Segment.X1 = reverseRect.Left;
                m_Segment.Y1 = reverseRect.Top;
                m_Segment.X2 = reverseRect.Right;
                m_Segment.Y2 = reverseRect.Top;
            }
            else
            {
                m_Segment.X1 = reverseRect.Left;
                m_Segment.Y1 = reverseRect.Top;
                m_Segment.X2 = reverseRect.Left;
                m_Segment.Y2 = reverseRect.Bottom;
            }
            // The extension starts at (Left, Top) and runs toward the panel edge the rectangle
            // points to. For example, Left 100 and Right 250 give width 150, so a horizontal
            // extension ends at ActualWidth; Right 40 would give a negative width and end at x 0.
            if (m_bSetEnd)
            {
                var height = reverseRect.Top - reverseRect.Bottom;
                var width = reverseRect.Right - reverseRect.Left;
                var x1 = reverseRect.Left;
                var y1 = reverseRect.Top;
                double x2 = x1;
                double y2 = y1;
                if (m_Orientation == Orientation.Horizontal)
                {
                    if (width > 0)
                    {
                        x2 = ParentPanel.ActualWidth;
                        y2 = y1;
                    }
                    else
                    {
                        x2 = 0;
                        y2 = y1;
                    }
                }
                else
                {
                    if (height > 0)
                    {
                        x2 = x1;
                        y2 = 0;
                    }
                    else
                    {
                        x2 = x1;
                        y2 = ParentPanel.ActualHeight;
                    }
                }

                m_bgLine.X1 = x1;
                m_bgLine.Y1 = y1;
                m_bgLine.X2 = x2;
                m_bgLine.Y2 = y2;
            }
            else
            {
                m_bgLine.X1 = 0; m_bgLine.Y1 = 0; m_bgLine.X2 = 0; m_bgLine.Y2 = 0;
            }
        }

        /// <summary>
        /// Two drag handles: Left moves the segment start and Right moves its end.
        /// </summary>
        internal override List<LineSelectionPoint> GetSelectionPoints()
        {
            return new List<LineSelectionPoint>{
                 new LineSelectionPoint{ID = PaintObjects.Types.ChartCenterPoint.Left, Item = m_Segment.Start},
                 new LineSelectionPoint{ID = PaintObjects.Types.ChartCenterPoint.Right, Item = m_Segment.End},
            };
        }
        #endregion
        #region Init, Reset, UIHelper
        /// <summary>
        /// Converts pixel edges to bar indexes and prices and back, so the stored pixels snap to
        /// whole bars. Bar spacing is added going in and taken away coming out, and any NaN result
        /// becomes 0.
        /// </summary>
        internal override void Reset()
        {
            RealLeftIndex = Chart.GetReverseXInternal(XLeft) + Chart.GetBarSpacing();
            RealRightIndex = Chart.GetReverseXInternal(XRight) + Chart.GetBarSpacing();
            XLeft = Chart.GetXPixel(RealLeftIndex - Chart.GetBarSpacing());
            XLeft = double.IsNaN(XLeft) ? 0 : XLeft;
            XRight = Chart.GetXPixel(RealRightIndex - Chart.GetBarSpacing());
            XRight = double.IsNaN(XRight) ? 0 : XRight;
            RealTopValue = _chartPanel.GetReverseY(YTop);
            RealBottomValue = _chartPanel.GetReverseY(YBottom);
            YTop = _chartPanel.GetY(RealTopValue);
            YBottom = _chartPanel.GetY(RealBottomValue);
            YTop = double.IsNaN(YTop) ? 0 : YTop;
            YBottom = double.IsNaN(YBottom) ? 0 : YBottom;
        }

        internal override void SetCursor()
        {
            // Both lines take the hand cursor while the mouse is over the study.
            if (_mouseIn)
            {
                m_fgLine.Cursor = Cursors.Hand; m_bgLine.Cursor = Cursors.Hand;
                return;
            }
            // Only the foreground cursor is checked, so the background line is assumed to change
            // together with it.
            if (m_fgLine.Cursor == Cursors.Arrow)
            {
                return;
            }
            m_fgLine.Cursor = Cursors.Arrow; m_bgLine.Cursor = Cursors.Arrow;
        }

        internal override void SetStrokeThickness()
        {
            if (m_fgLine != null)
            {
                m_fgLine.StrokeThickness = StrokeThickness;
                m_bgLine.StrokeThickness = StrokeThickness;
            }
        }

        internal override void SetStroke()
        {
            if (m_fgLine != null)
            {
                m_fgLine.Stroke = Stroke;
                m_bgLine.Stroke = Stroke;
            }
        }

        internal override void SetStrokeType()
        {
            if (m_fgLine != null)
            {
                m_fgLine.ApplyStrokeType(StrokeType);
                m_bgLine.ApplyStrokeType(StrokeType);
            }
        }

        internal override void RemoveLineStudy()
        {
            if (ParentPanel != null)
            {
                ParentPanel.Children.Remove(m_fgLine);
                ParentPanel.Children.Remove(m_bgLine);
            }
        }

        internal override void SetOpacity()
        {
            m_fgLine.Opacity = Opacity;
            m_bgLine.Opacity = Opacity;
        }

        protected override void SetClipingAreaInternal(Rect? paintableRect)
        {
            // Clipping applies only when Clip is set and a paintable area is given.
            if (m_fgLine != null && paintableRect.HasValue && Clip)
            {
                m_fgLine.Clip = GetClip(paintableRect.Value.Left, paintableRect.Value.Top, paintableRect);
            }
        }
        #endregion
        #endregion
        #endregion

        #region IContextAbleLineStudy Members
        public bool Clip
        {
            get { return m_bClip; }
            set { m_bClip = value; }
        }

        public bool WatchAble
        {
            get
            {
                return m_bWatchAble;
            }
            set
            {
                // Setting the same value again does nothing; a real change sets IsCurrent to its
                // opposite.
                if (m_bWatchAble == value)
                    return;
                m_bWatchAble = value;
                IsCurrent = !value;
            }
        }

        public class BarIntersection
        {
            public int Record { get; internal set; }
            public double Price { get; internal set; }
        }

        /// <summary>
        /// Evaluated lazily on each enumeration using the segment's current coordinates, so moving
        /// the line changes the results.
        /// </summary>
        public IEnumerable<BarIntersection> BarsIntersection
        {
            get
            {
                // A vertical segment would divide by zero in the slope, so it yields nothing; so
                // does a segment shorter than one unit.
                if (m_Segment.X2 == m_Segment.X1 || m_Segment.Length < 1) yield break;
                var opens = _chartPanel.SeriesCollection.FirstOrDefault(s => s.OHLCType == SeriesTypeOHLC.Open);
                var closes = _chartPanel.SeriesCollection.FirstOrDefault(s => s.OHLCType == SeriesTypeOHLC.Close);
                if (opens == null || closes == null) yield break;

                double slope = (m_Segment.Y1 - m_Segment.Y2) / (m_Segment.X1 - m_Segment.X2);
                // The range starts one bar left of the leftmost x, clamped to 0. lastIndex is
                // exclusive and capped at RecordCount.
                int firstIndex = Chart.GetReverseX(Math.Min(m_Segment.X1, m_Segment.X2)) - 1 + Chart.GetBarSpacing();
                int lastIndex = Chart.GetReverseX(Math.Max(m_Segment.X1, m_Segment.X2)) + Chart.GetBarSpacing();
                firstIndex = Math.Max(0, firstIndex);
                lastIndex = Math.Min(lastIndex, Chart.RecordCount);

                for (int rec = firstIndex; rec < lastIndex; ++rec)
                {
                    // Linear interpolation along the segment. With (X1, Y1) = (0, 100) and (X2,
                    // Y2) = (200, 0) the slope is -0.5, so a bar at x 50 gets y = 100 - (-0.5)(0 -
                    // 50) = 75.
                    double y = m_Segment.Y1 - slope * (m_Segment.X1 - Chart.GetXPixel(rec - Chart.GetBarSpacing()));
                    var dPrice = _chartPanel.GetReverseY(y);
                    var open = opens[rec].Value;
                    // Bars missing either an open or a close are skipped rather than ending the
                    // search.
                    if (!open.HasValue) continue;
                    var close = closes[rec].Value;
                    if (!close.HasValue) continue;

                    double low = Math.Min(open.Value, close.Value);
                    double high = Math.Max(open.Value, close.Value);
                    // Both body edges count as hits, and wicks are not tested since only open and
                    // close are used.
                    if (dPrice >= low && dPrice <= high)
                    {
                        yield return new BarIntersection { Record = rec, Price = dPrice };
                    }
                }
            }
        }

        public UIElement Element
        {
            get { return m_fgLine; }
        }

        public Segment Segment
        {
            // Built from the foreground line's current coordinates, so it reflects the last paint
            // and needs m_fgLine to exist.
            get { return new Segment(m_fgLine.X1, m_fgLine.Y1, m_fgLine.X2, m_fgLine.Y2).Inflate(-20); }
        }

        public Canvas Parent
        {
            get { return ParentPanel; }
        }

        public bool IsSelected
        {
            get { return Selected; }
        }

        public int ZIndex
        {
            // A constant, so both lines always share the same z-order.
            get { return (int)PaintObjects.Types.ZIndex.LineStatyFG; }
        }

        public StockChartX Chart
        {
            get
            {
                return _chartX;
            }
        }

        public LineStudy LineStudy
        {
            get { return this; }
        }

        public PaintObjects.ContextLine ContextLine
        {
            get { return m_ContextLine; }
        }
        #endregion
    }
}
