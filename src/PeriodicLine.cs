/*
 * Draws a periodic-line study: vertical lines repeated across the chart canvas at a spacing set by
 * a user-dragged horizontal segment, each labelled with a running count starting at 1.
 * DrawLineStudy does the work on every redraw. On the first call it sets up the segment line and
 * the clone managers. Each call then measures the segment's width in bars and pixels and lays out
 * the lines and labels through the two managers. The Set* methods later push stroke, opacity and
 * cursor changes onto whatever clones and segment currently exist.
 */
using JalvaDor.LineStudies;
using JalvaDor.PaintObjects;
using JalvaDor.PaintObjects.Types;
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Input;

namespace JalvaDor
{
    public class PeriodicLine : LineStudy,JalvaDor.PaintObjects.IContextAbleLineStudy
    {
     
        /// <summary>
        /// Pools of the repeated vertical lines and their count labels; each redraw draws into
        /// these rather than into fresh canvas children.
        /// </summary>
        private readonly PaintObjectsManager<PaintLine> lstLinesClones = new PaintObjectsManager<PaintLine>();
        private readonly PaintObjectsManager<PaintTextBlock> lstTextBlocksClones = new PaintObjectsManager<PaintTextBlock>();
        /// <summary>
        /// The dragged segment whose horizontal extent is the period; selection points, hit segment
        /// and Element all read its coordinates.
        /// </summary>
        private Line m_line;
        /// <summary>
        /// When true, later lines are placed by bar index through the chart's mapping; when false,
        /// by adding a fixed pixel width.
        /// </summary>
        private bool m_fromStart;

        public PeriodicLine(string key, System.Windows.Media.Brush stroke, ChartPanel chartPanel) : base(key,stroke, chartPanel)
        {                       
            // Bar-based spacing is the default until SetArgs says otherwise.
            m_fromStart = true;
            Type = (StudyType.PeriodicLine);
        }

        /// <summary>
        /// Any non-empty string as the first argument switches to fixed pixel spacing; other
        /// argument shapes leave the mode unchanged.
        /// </summary>
        public override void SetArgs(params object[] args)
        {
            m_args = args;
            if (args != null &&
                args.Length != 0 &&
                args[0] != null &&
                args[0] is string &&
                !string.IsNullOrEmpty(args[0] as string))
            {
                m_fromStart = false;
            }
        }

        internal override void DrawLineStudy(RectEx rect, LineStatus lineStatus)
        {
            // One-time setup on the first paint: hook tagging of pooled objects, create the
            // segment line, and announce the study to the chart.
            if (lineStatus == LineStatus.Start)
            {
                // Setting Tag to this study lets a clicked clone be traced back to it, and keeps
                // clones on the same layer as the segment.
                lstLinesClones.NewObjectCreated += a =>
                {
                    a.Line.Tag = this;
                    a.ZIndex = (int) JalvaDor.ZOrder.LINE;
                };
                lstTextBlocksClones.NewObjectCreated += a =>
                {
                    a.TextBlock.Tag = this;
                    a.ZIndex = (int) JalvaDor.ZOrder.LINE;
                };
                m_line = new Line
                             {
                                 Tag= this,
                             };

                Panel.SetZIndex(m_line, (int) JalvaDor.ZOrder.LINE);
                GetParentCanvas().Children.Add(m_line);

                _ContextLine = new  JalvaDor.PaintObjects.ContextLine(this);
                m_chart.OnLinePainted(new StockChartX.LineStudyCreatedEventArgs(this));
                IsStarted = true;
            }
            JalvaDor.PaintObjects.Types.RectEx visibleRect;
            // The rectangle is anchored on the left edge when the first point is being dragged and
            // on the right edge otherwise, with the same width either way.
            if (m_selectedPointIndex == PointIndex.FirstPoint)
            {
                visibleRect = new JalvaDor.PaintObjects.Types.RectEx(rect.Left, rect.Top, rect.Left + rect.Width, rect.Bottom);
            }
            else
            {
                visibleRect = new JalvaDor.PaintObjects.Types.RectEx(rect.Right - rect.Width, rect.Top, rect.Right, rect.Bottom);
            }

            // The rectangle is mapped back to chart positions. mappedLeft and mappedRight are bar
            // indices including the shift offset, so their difference is the period in bars.
            JalvaDor.PaintObjects.Types.RectEx mappedRect = GetReverseXInternalRect(visibleRect);
            var mappedLeft = m_chart.GetReverseXInternal(visibleRect.Left) + m_chart.ShiftOffset;
            var mappedRight = m_chart.GetReverseXInternal(visibleRect.Right) + m_chart.ShiftOffset;            

            var mappedHeight = (mappedRect.Right - mappedRect.Left);
            // A zero pixel width would make the pixel-stepping loop never advance, so nothing is
            // drawn.
            if (mappedHeight == 0)
            {
                return;
            }
            // Example: a mappedLeft of 110 and a mappedRight of 120 give a diff of 10 bars per
            // period.
            var diff = mappedRight - mappedLeft;
            int tagBars = 1;
            int xShift = 0;

            // Drawing calls between Start and Stop go through these managers, which supply the
            // line and text objects for this pass.
            lstLinesClones.Canvas = GetParentCanvas();
            lstLinesClones.Start();
            lstTextBlocksClones.Canvas = GetParentCanvas();
            lstTextBlocksClones.Start();

            // This gives the starting bar index without the shift offset; with the numbers above
            // and a ShiftOffset of 100 it is 10, then 20, 30 and so on as diff is added.
            xShift = mappedLeft - m_chart.ShiftOffset;

            double mappedX = 0;
            // The first line sits at the segment's left edge and gets label 1.
            mappedX = mappedRect.Left;
            // Positions left of the canvas are stepped through until they come back into view;
            // only positive ones are drawn.
            while (mappedX <= GetParentCanvas().ActualWidth &&
                   (mappedHeight > 0 || mappedX >= -GetParentCanvas().ActualWidth))
            {
                if (mappedX > 0)
                {
                    DrawingHelper.DrawLine(mappedX, 0, mappedX, GetParentCanvas().ActualHeight, Stroke, StrokeType,
                                           StrokeThickness, Opacity, lstLinesClones);
                    DrawingHelper.DrawText(mappedX + 5, 0, tagBars.ToString(), Stroke, 10, m_chart.FontFamily, lstTextBlocksClones);
                }

                xShift += diff;
                if (m_fromStart)
                {
                    // Converting the bar index back to a pixel keeps each line on a bar position,
                    // so spacing in pixels can vary with the chart's x mapping.
                    mappedX = m_chart.GetInternalXPoint(xShift, true);
                }
                else
                {
                    // A constant pixel step; a negative width walks leftward until the loop's
                    // lower bound of minus the canvas width stops it.
                    mappedX += mappedHeight;
                }
                tagBars++;
            }

            lstLinesClones.Stop();
            lstTextBlocksClones.Stop();

            // While the segment is being dragged it is shown dotted at double thickness along the
            // rectangle's bottom.
            if (lineStatus == LineStatus.Moving || lineStatus == LineStatus.Painting)
            {
                DrawingHelper.DrawLine(mappedRect.Left, rect.Bottom, mappedRect.Right, rect.Bottom, Stroke, LinePattern.Dot, StrokeThickness * 2, Opacity, m_line);
                return;
            }

            // Once placed, the segment is still drawn but transparent, so its coordinates stay
            // current for selection points and hit testing.
            DrawingHelper.DrawLine(mappedRect.Left, rect.Bottom, mappedRect.Right, rect.Bottom, new SolidColorBrush(Colors.Transparent), LinePattern.Dot, StrokeThickness * 2, Opacity, m_line);
        }

        /// <summary>
        /// Switches the cursor on every clone line between hand when the study is selected and
        /// arrow when it is not; the segment keeps a hand cursor in both cases.
        /// </summary>
        internal override void SetCursor()
        {
            if (lstLinesClones.Count == 0)
            {
                return;
            }
            if (m_selected)
            {
                lstLinesClones.ForEach(l => l.Line.Cursor = Cursors.Hand);
                m_line.Cursor = Cursors.Hand;
                return;
            }

            // If the first clone already shows the arrow, the clones were reset on an earlier call
            // and the loop is skipped.
            if (m_selected || lstLinesClones.First.Line.Cursor == Cursors.Arrow)
            {
                return;
            }

            lstLinesClones.ForEach(l => l.Line.Cursor = Cursors.Arrow);
            m_line.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// The two selection handles are the segment's end points, so dragging them resizes the
        /// period.
        /// </summary>
        internal override List<SelectionPoint> GetSelectionPoints()
        {
            return new List<SelectionPoint>
                          {
                              new SelectionPoint
                                  {
                                      Index = PointIndex.FirstPoint,
                                      Point = new Point(m_line.X1, m_line.Y1)
                                  },
                              new SelectionPoint
                                  {
                                      Index = PointIndex.SecondPoint,
                                      Point = new Point(m_line.X2, m_line.Y2)
                                  }
                          };
        }

        internal override void SetStrokeThickness()
        {
            lstLinesClones.ForEach(a => a.Line.StrokeThickness = StrokeThickness);
            m_line.StrokeThickness = StrokeThickness;
        }

        internal override void SetStroke()
        {
            lstLinesClones.ForEach(a => a.Line.Stroke = Stroke);
            m_line.Stroke = Stroke;
            lstTextBlocksClones.ForEach(a => a.TextBlock.Foreground = Stroke);
        }

        internal override void SetStrokeType()
        {
            lstLinesClones.ForEach(a => PaintObjects.Types.Extensions.SetStrokeType(a.Line, StrokeType));
            // The segment keeps a transparent stroke after a stroke-type change, so it stays
            // hidden once placed.
            m_line.Stroke = new SolidColorBrush(Colors.Transparent);
        }

        /// <summary>
        /// Removes the clone lines, the segment and the labels from the parent canvas.
        /// </summary>
        internal override void RemoveLineStudy()
        {
            lstLinesClones.RemoveAll();
            GetParentCanvas().Children.Remove(m_line);
            lstTextBlocksClones.RemoveAll();
        }

        internal override void SetOpacity()
        {
            lstLinesClones.ForEach(a => a.Line.Opacity = Opacity);
            m_line.Opacity = Opacity;
            lstTextBlocksClones.ForEach(a => a.TextBlock.Opacity = Opacity);
        }

        #region ICanvasElement Members

        /// <summary>
        /// The segment line is the element the canvas treats as this study.
        /// </summary>
        public UIElement Element
        {
            get { return m_line; }
        }

        public JalvaDor.PaintObjects.Types.Segment Segment
        {
            get { return new JalvaDor.PaintObjects.Types.Segment(m_line.X1, m_line.Y1, m_line.X2, m_line.Y2).Inflate(-10); }
        }

        public Canvas Parent
        {
            get { return GetParentCanvas(); }
        }
        public bool IsSelected
        {
            get { return IsStudySelected; }
        }
        public int ZIndex
        {
            get { return (int) JalvaDor.ZOrder.LINE; }
        }

        public StockChartX Chart
        {
            get { return m_chart; }
        }

        #endregion

        #region IContextAbleLineStudy Members

        public JalvaDor.LineStudies.LineStudy LineStudy
        {
            get { return this; }
        }
        /// <summary>
        /// Created in DrawLineStudy on the first paint, so it is null until then.
        /// </summary>
        JalvaDor.PaintObjects.ContextLine _ContextLine;
        public JalvaDor.PaintObjects.ContextLine ContextLine
        {
            get { return _ContextLine; }
        }

        #endregion
    }
}
