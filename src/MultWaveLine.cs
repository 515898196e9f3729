/*
 * Draws a multi-segment wave line study on a chart canvas: a chain of m_lineCount + 1 points
 * joined by one WPF Line per segment, plus an extra dotted line from the first point to the last.
 * DrawLineStudy first runs with LineStatus.New to create and register the Line elements; later
 * calls turn the drag rectangle into points, and Paint pushes those points into the Lines.
 * pointArray holds pixel positions and absolutePointArray holds chart coordinates:
 * AssignCoordinatesIndex fills the second from the first, and DrawRevChartReplaceCoordinates maps
 * it back on repaint. The dotted line is also what the IContextAbleLineStudy members expose for
 * the context line.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using JalvaDor.LineStudies;
using System.Windows.Shapes;
using JalvaDor.PaintObjects;
using static JalvaDor.PaintObjects.Types;
using System.Windows.Controls;
using System.Windows.Input;

namespace JalvaDor
{
    // Base:LineStudies/LineStudy
    //Darawing class for MulitWaveLine

    public class MultWaveLine : LineStudy, IContextAbleLineStudy
    {
        readonly Line[] linedummy;
        /// <summary>
        /// Number of segments; pointArray and absolutePointArray always hold one more entry than
        /// this, and SetArgs reallocates all three arrays when it changes.
        /// </summary>
        public int m_lineCount = 3;
        /// <summary>
        /// One Line per segment: lineArray[i] joins pointArray[i] to pointArray[i + 1].
        /// </summary>
        Line[] lineArray;
        /// <summary>
        /// Line from the first point to the last, shown dotted only while painting or moving, and
        /// returned as Element for the context line.
        /// </summary>
        Line dummyLine;
        ContextLine m_contextLine;
        Point[] pointArray;
        /// <summary>
        /// Chart coordinates of each point, kept so that a repaint can rebuild pixel positions
        /// after the chart's mapping changes.
        /// </summary>
        Point[] absolutePointArray;
        /// <summary>
        /// Despite the name, this is the horizontal spacing between intermediate points: the
        /// rectangle width divided by m_lineCount.
        /// </summary>
        double yOffset;

        //Constructor
        public MultWaveLine(string key, Brush stroke, ChartPanel chartPanel)
            : base(key, stroke, chartPanel)
        {
            linedummy = new Line[8];

            StudyType = JalvaDor.LineStudies.StudyType.WaveLine;
            this.lineArray = new Line[this.m_lineCount];
            this.pointArray = new Point[m_lineCount + 1];
            this.absolutePointArray = new Point[m_lineCount + 1];
        }
       
        /// <summary>
        /// Sets the arguments of the study.
        /// </summary>
        public override void SetArgs(params object[] args)
        {
            // Arguments keeps this same array, so writing args[1] below also updates Arguments.
            Arguments = args;
            if (args != null)
            {
                if (args.Length >= 1)
                    if (args[0] != null)
                        if (args[0] is int)
                        {
                            // Any int is accepted; with the default of 3, the arrays hold 3 Lines
                            // and 4 points.
                            m_lineCount = (int)args[0];
                            this.lineArray = new Line[this.m_lineCount];
                            this.pointArray = new Point[m_lineCount + 1];
                            this.absolutePointArray = new Point[m_lineCount + 1];
                            if (args.Length >= 2)
                            {
                                if (args[1] != null)
                                {
                                    // The caller's array replaces the freshly allocated one, so
                                    // stored chart coordinates are restored instead of starting
                                    // empty.
                                    this.absolutePointArray = (Point[])args[1];
                                }
                                else
                                {
                                    // The new empty array is written back into the arguments so
                                    // both share one instance, which AssignCoordinatesIndex later
                                    // fills.
                                    args[1] = this.absolutePointArray;
                                }
                            }
                        }
            }
        }

        /// <summary>
        /// Actual paint portion.
        /// </summary>
        internal override void DrawLineStudy(RectEx rect, LineStatus lineStatus)
        {
            if (lineStatus == LineStatus.New)
            {
                // A non-null dummyLine means the elements were already created, so they are taken
                // off the canvas before new ones are added.
                if (this.dummyLine != null)
                {
                    RemoveLineStudy();
                }

                for (int i = 0; i < this.lineArray.Length; i++)
                {
                    lineArray[i] = new Line() { Tag = this };
                    // Every Line of this study gets the same z-index, which the ZIndex property
                    // also returns.
                    Panel.SetZIndex(lineArray[i], PaVGWh2SO1GgdYt6tv.VXF2jI3gq6DkFUqkvV.OTJCwEU5LK);
                    GetParentCanvas().Children.Add(lineArray[i]);
                }

                this.dummyLine = new Line() { Tag = this };
                Panel.SetZIndex(this.dummyLine, PaVGWh2SO1GgdYt6tv.VXF2jI3gq6DkFUqkvV.OTJCwEU5LK);
                GetParentCanvas().Children.Add(this.dummyLine);

                if (m_contextLine == null)
                    m_contextLine = new ContextLine(this);

                LineStudyCreated = true;

                // Creation only builds empty elements and raises the created event; no geometry is
                // computed until a later call.
                _chartX.MbPGyD274o(new StockChartX.LineStudyCreatedEventArgs(this));

                return;
            }
            else if (rect.IsZero)
                return;

            RectEx normalizedRect;
            // When the drag runs right to left, the corners are swapped so the first point stays
            // on the left.
            if (rect.Left > rect.Right)
                normalizedRect = new RectEx(rect.Right, rect.Bottom, rect.Left, rect.Top);
            else
                normalizedRect = rect;

            RectEx reversedRect = this.GetReverseXInternalRect(normalizedRect);

            // Example: a reversed width of 300 with m_lineCount 3 gives 100, so intermediate
            // points sit at x1 + 100 and x1 + 200.
            this.yOffset = reversedRect.Width / this.m_lineCount;

            if (lineStatus == LineStatus.EndMove)
            {
                
                // Ending a move repaints the points already stored, without recomputing any of
                // them.
                this.Paint(lineStatus);
                return;
            }

            // Dragging one middle vertex moves only that point; returning here keeps DrawRevChart
            // from rebuilding the other points.
            if (this.CurrentMovingPoint == MovingPoint.Middle)
            {
                this.pointArray[this.GetMovingPointIndex()].X = reversedRect.Left;
                this.pointArray[this.GetMovingPointIndex()].Y = reversedRect.Top;
                this.Paint(lineStatus);
                return;
            }

            if (lineStatus == LineStatus.New || lineStatus == LineStatus.Painting || lineStatus == LineStatus.EndPaint)
            {
                DrawRevChart(reversedRect.Left, reversedRect.Top, reversedRect.Right, reversedRect.Bottom);
            }
            else if (lineStatus == LineStatus.RePaint)
            {
                // On repaint, pixel points are rebuilt from absolutePointArray, so the line
                // follows the chart's current scroll and scale.
                DrawRevChartReplaceCoordinates(reversedRect.Left, reversedRect.Top, reversedRect.Right, reversedRect.Bottom);
            }

            if (this.CurrentMovingPoint == MovingPoint.End)
            {
                this.pointArray[pointArray.Length - 1].X = reversedRect.Right;
                this.pointArray[pointArray.Length - 1].Y = reversedRect.Bottom;
            }
            else if (this.CurrentMovingPoint == MovingPoint.Start)
            {
                this.pointArray[0].X = reversedRect.Left;
                this.pointArray[0].Y = reversedRect.Top;
            }
            else if (this.CurrentMovingPoint == MovingPoint.Whole)
            {
                // Example: a first point of (100, 50) and a rectangle top-left of (120, 40) shift
                // every point by (+20, -10).
                double differenceX = normalizedRect.Left - this.pointArray[0].X;
                double differenceY = normalizedRect.Top - this.pointArray[0].Y;
                for (int i = 0; i < this.pointArray.Length; i++)
                {
                    this.pointArray[i].X += differenceX;
                    this.pointArray[i].Y += differenceY;
                }
            }
            this.Paint(lineStatus);
        }

        private void Paint(LineStatus lineStatus)
        {
            // Draws segment i from point i to point i + 1 into lineArray[i].
            for (int i = 0; i < this.pointArray.Length - 1; i++)
            {
                JalvaDor.Drawing.PaintLine(this.pointArray[i].X, this.pointArray[i].Y,
                    this.pointArray[i + 1].X, this.pointArray[i + 1].Y, this.Stroke,
                    this.StrokeType, this.StrokeThickness, this.Opacity, this.lineArray[i]);
            }

            // The first-to-last guide is visible in the study's stroke only while drawing or
            // moving; otherwise it is painted transparent but kept for the context line.
            if (lineStatus == LineStatus.Moving || lineStatus == LineStatus.Painting)
            {
                JalvaDor.Drawing.PaintLine(this.pointArray[0].X, this.pointArray[0].Y,
                    this.pointArray[this.pointArray.Length - 1].X, this.pointArray[this.pointArray.Length - 1].Y, this.Stroke,
                    LinePattern.Dot, this.StrokeThickness * 2, this.Opacity, this.dummyLine);
            }
            else
            {
                JalvaDor.Drawing.PaintLine(this.pointArray[0].X, this.pointArray[0].Y,
                    this.pointArray[this.pointArray.Length - 1].X, this.pointArray[this.pointArray.Length - 1].Y, new SolidColorBrush(Colors.Transparent),
                    LinePattern.Dot, this.StrokeThickness * 2, this.Opacity, this.dummyLine);
            }
        }

        internal override void SetCursor()
        {
            if (this.lineArray.Length == 0)
            {
                return;
            }

            // The first Line stands for all of them when checking whether the Arrow cursor is
            // already set.
            Line line = this.lineArray[0];
            if (this.ggKUI0sJ4N)
            {
                foreach (Line l in this.lineArray)
                {
                    l.Cursor = Cursors.Hand;
                }
                this.dummyLine.Cursor = Cursors.Hand;
            }
            else if (!this.ggKUI0sJ4N && line.Cursor != Cursors.Arrow)
            {
                foreach (Line l in this.lineArray)
                {
                    l.Cursor = Cursors.Arrow;
                }
                this.dummyLine.Cursor = Cursors.Arrow;
            }
        }

        internal override List<SelectionInfo> GetSelectionPoints()
        {
            // Example with 4 points: Start at index 0, Middle at indices 1 and 2, End at index 3;
            // PointIndex always matches the pointArray position.
            List<SelectionInfo> selPoints = new List<SelectionInfo>();

            selPoints.Add(new SelectionInfo()
            {
                MovingPoint = MovingPoint.Start,
                Point = new Point(this.pointArray[0].X, this.pointArray[0].Y),
                PointIndex = 0
            });

            for (int i = 1; i < this.pointArray.Length - 1; i++)
            {
                selPoints.Add(new SelectionInfo()
                {
                    MovingPoint = MovingPoint.Middle,
                    Point = new Point(this.pointArray[i].X, this.pointArray[i].Y),
                    PointIndex = i
                });
            }

            selPoints.Add(new SelectionInfo()
            {
                MovingPoint = MovingPoint.End,
                Point = new Point(this.pointArray[this.pointArray.Length - 1].X, this.pointArray[this.pointArray.Length - 1].Y),
                PointIndex = this.pointArray.Length - 1
            });


            return selPoints;
        }
        //Rendering logic for the lines
        private void DrawRevChart(double x1, double y1, double x2, double y2)
        {
            // The rectangle's start and end corners become the first and last points; only the
            // points between them are computed.
            this.pointArray[0] = new Point(x1, y1);

            for (int i = 1; i < this.m_lineCount; i++)
            {
                double y;
                double x;
                // Intermediate points alternate in height: odd indices take the dummy line's Y2,
                // even ones its Y1.
                y = i % 2 == 0 ? this.dummyLine.Y1 : this.dummyLine.Y2;
                x = x1 + this.yOffset * i;
                // Each spaced x is passed through Ecxn15g7C0 and then GetXPixel before it is
                // stored.
                this.pointArray[i] = new Point(this._chartX.GetXPixel(this._chartX.Ecxn15g7C0(x)), y);
            }
           
            this.pointArray[m_lineCount] = new Point(x2, y2);
        }

        //Rendering logic for the lines used while moving an already painted line
        private void DrawRevChartReplaceCoordinates(double x1, double y1, double x2, double y2)
        {
            // Reverses AssignCoordinatesIndex: x takes back the d8YnU5m4Yf() offset before
            // GetXPixel, and y goes through GetY.
            for (int i = 0; i <= this.m_lineCount; i++)
            {
                double y;
                double x;

                y = this._chartPanel.GetY(this.absolutePointArray[i].Y);
                x = this._chartX.GetXPixel(this.absolutePointArray[i].X - this._chartX.d8YnU5m4Yf());
                this.pointArray[i] = new Point(x, y);
            }
        }

        internal override void Reset()
        {
            // Moving an intermediate vertex only needs the chart coordinates stored again; the
            // bounds below are refreshed only for the end points or a whole-line move.
            if (this.GetMovingPointIndex() != 0 && this.GetMovingPointIndex() != this.m_lineCount)
            {
                AssignCoordinatesIndex();
                return;
            }

            if (this.XLeft > 0)
            {
                // Converts the left pixel to an index, adds d8YnU5m4Yf(), then converts back to
                // pixels; a NaN result becomes 0.
                this.RealLeftIndex = this._chartX.Ecxn15g7C0(this.XLeft) + this._chartX.d8YnU5m4Yf();
                this.XLeft = this._chartX.GetXPixel(this.RealLeftIndex - this._chartX.d8YnU5m4Yf());
                this.XLeft = double.IsNaN(this.XLeft) ? 0 : this.XLeft;
            }
            if (this.XRight > 0)
            {
                this.RealRightIndex = this._chartX.Ecxn15g7C0(this.XRight) + this._chartX.d8YnU5m4Yf();
                this.XRight = this._chartX.GetXPixel(this.RealRightIndex - this._chartX.d8YnU5m4Yf());
                this.XRight = double.IsNaN(this.XRight) ? 0 : this.XRight;
            }

            // Vertical bounds make the same round trip through chart values and back to pixels,
            // again with NaN replaced by 0.
            this.RealTopValue = this._chartPanel.GetReverseY(this.YTop);
            this.RealBottomValue = this._chartPanel.GetReverseY(this.YBottom);

            this.YTop = this._chartPanel.GetY(this.RealTopValue);
            this.YBottom = this._chartPanel.GetY(this.RealBottomValue);

            this.YTop = double.IsNaN(this.YTop) ? 0 : this.YTop;
            this.YBottom = double.IsNaN(this.YBottom) ? 0 : this.YBottom;

            AssignCoordinatesIndex();
        }

        /// <summary>
        /// Stores each pixel point as chart coordinates (x from Ecxn15g7C0 plus d8YnU5m4Yf(), y
        /// from GetReverseY), so it pairs with DrawRevChartReplaceCoordinates.
        /// </summary>
        private void AssignCoordinatesIndex()
        {
            for (int i = 0; i < this.pointArray.Length; i++)
            {
                double x, y;

                x = this._chartX.Ecxn15g7C0(this.pointArray[i].X) + this._chartX.d8YnU5m4Yf();
                y = this._chartPanel.GetReverseY(this.pointArray[i].Y);
                this.absolutePointArray[i] = new Point(x, y);
            }
        }
        private double EstimateDistance(Point p1, Point p2)
        {
            // Straight-line distance between two points, e.g. (0, 0) and (3, 4) give 5.
            return Math.Sqrt(Math.Pow(Math.Abs(p1.X-p2.X),2)+Math.Pow(Math.Abs(p1.Y-p2.Y),2));
        }

        /// <summary>
        /// Like DrawRevChart, but it changes only the X of intermediate points and keeps their
        /// current Y values.
        /// </summary>
        private void DrawRevChart1(double x1, double y1, double x2, double y2)
        {
            this.pointArray[0] = new Point(x1, y1);

            for (int i = 1; i < this.m_lineCount; i++)
            {
                double x;
                x = x1 + this.yOffset * i;
                this.pointArray[i].X = this._chartX.GetXPixel(this._chartX.Ecxn15g7C0(x));
                
            }

            this.pointArray[m_lineCount] = new Point(x2, y2);
        }

        //Sets the thickness of all lines
        internal override void SetStrokeThickness()
        {
            foreach (Line line in this.lineArray)
            {
                line.StrokeThickness = this.StrokeThickness;
            }
            // The guide line is kept at twice the segment thickness, as in Paint.
            this.dummyLine.StrokeThickness = this.StrokeThickness * 2;
        }

        //Sets the color of all lines
        internal override void SetStroke()
        {
            foreach (Line line in this.lineArray)
            {
                line.Stroke = this.Stroke;
            }
            this.dummyLine.Stroke = this.Stroke;
        }

        //Sets the strockType for all lines.
        internal override void SetStrokeType()
        {
            foreach (Line line in this.lineArray)
            {
                JalvaDor.PaintObjects.Types.WwNFNQlbKl(line, this.StrokeType);
            }
            // Changing the stroke type hides the guide line by giving it a transparent stroke.
            this.dummyLine.Stroke = new SolidColorBrush(Colors.Transparent);
        }

        //Deletes the Line study
        internal override void RemoveLineStudy()
        {
            // The Lines are only taken off the canvas; the arrays still hold them, and a later New
            // call creates fresh ones.
            foreach (Line line in this.lineArray)
            {
                this.GetParentCanvas().Children.Remove(line);
            }
            this.GetParentCanvas().Children.Remove(this.dummyLine);
        }

        internal override void SetOpacity()
        {
            foreach (Line line in this.lineArray)
            {
                line.Opacity = this.Opacity;
            }
            this.dummyLine.Opacity = this.Opacity;
        }

        #region IContextAbleLineStudy Members

        public UIElement Element
        {
            get { return dummyLine; }
        }

        public Segment Segment
        {
            // The context line's segment comes from the guide's endpoints, passed through
            // Inflate(-10).
            get { return new Segment(dummyLine.X1, dummyLine.Y1, dummyLine.X2, dummyLine.Y2).Inflate(-10); }
        }

        public Canvas Parent
        {
            get { return GetParentCanvas(); }
        }

        public bool IsSelected
        {
            get { return Selected; }
        }

        public int ZIndex
        {
            get { return PaVGWh2SO1GgdYt6tv.VXF2jI3gq6DkFUqkvV.OTJCwEU5LK; }
        }

        public StockChartX Chart
        {
            get { return _chartX; }
        }

        public LineStudy LineStudy
        {
            get { return this; }
        }

        public ContextLine ContextLine
        {
            get { return m_contextLine; }
        }

        #endregion
    }
}
