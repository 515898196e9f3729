/*
 * Draws a chart line between (X1,Y1) and (X2,Y2) and shades the vertical band between the two X
 * positions. It also labels each end with a price and a date. Panel size and the Grid height come
 * from a parent VectorShape, and when there is no such parent both panel sizes read as 0. In
 * OnRender the Shape draws its line geometry and the four labels first, then redraws the two
 * DrawingFigure children. Those children are the band's outline and fill and sit above the shape's
 * own content. Changing X1 or X2 raises XAxisChanged; changing Y1 or Y2 does not.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace JalvaDor.PaintObjects
{
    /// <summary>
    /// A Shape whose visual tree holds two extra child visuals. The outer rectangle child is at
    /// index 0 and the inner one at index 1, so the inner rectangle is drawn over the outer one.
    /// </summary>
    public class LineVector : Shape
    {
        /// <summary>
        /// Only X1 and X2 register the OnXAxisChanged callback, so listeners hear about horizontal
        /// moves of either end and not vertical ones.
        /// </summary>
        public static readonly DependencyProperty X1Property;
        public static readonly DependencyProperty Y1Property;
        public static readonly DependencyProperty X2Property;
		public static readonly DependencyProperty Y2Property;
		
		/// <summary>
		/// OpacityChild and FillChild style the two child rectangles rather than the line, which
		/// uses the Shape's own Stroke.
		/// </summary>
		public static readonly DependencyProperty OpacityChildProperty;
		public static readonly DependencyProperty FillChildProperty;
        /// <summary>
        /// The price and date values only supply label text; the label positions come from
        /// X1/Y1/X2/Y2.
        /// </summary>
        public static readonly DependencyProperty StartPriceProperty;
        public static readonly DependencyProperty EndPriceProperty;
        public static readonly DependencyProperty StartDateProperty;
        public static readonly DependencyProperty EndDateProperty;

        /// <summary>
        /// Reused on every DefiningGeometry read: it is cleared and refilled rather than replaced.
        /// </summary>
        private StreamGeometry _geometry;
        /// <summary>
        /// Owns the two DrawingFigure children so that VisualChildrenCount and GetVisualChild can
        /// expose them to WPF.
        /// </summary>
        private VisualCollection _children;
        private DrawingFigure _drawingOuterRectangle;
        private DrawingFigure _drawingInnerRectangle;
        /// <summary>
        /// Passed with FormatPrice to FormatDefinition.GetFormattedValue when the price labels are
        /// built.
        /// </summary>
        private SeriesDisplayFormatType _displayFormatType;
        private string _formatPrice;
        private string _formatDate;

        static LineVector()
        {
            X1Property = DependencyProperty.Register("X1", typeof(double), typeof(LineVector),
                new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsMeasure, new PropertyChangedCallback(OnXAxisChanged)));
            Y1Property = DependencyProperty.Register("Y1", typeof(double), typeof(LineVector),
                new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsMeasure));
            X2Property = DependencyProperty.Register("X2", typeof(double), typeof(LineVector),
                new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsMeasure, new PropertyChangedCallback(OnXAxisChanged)));
            Y2Property = DependencyProperty.Register("Y2", typeof(double), typeof(LineVector),
                new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsMeasure));
            OpacityChildProperty = DependencyProperty.Register("OpacityChild", typeof(double), typeof(LineVector),
                new FrameworkPropertyMetadata(1d, FrameworkPropertyMetadataOptions.AffectsMeasure));
            FillChildProperty = DependencyProperty.Register("FillChild", typeof(Brush), typeof(LineVector),
                new FrameworkPropertyMetadata(Brushes.Transparent, FrameworkPropertyMetadataOptions.AffectsMeasure));
            // The price and date properties use AffectsRender, so changing one redraws the labels
            // without a new layout pass.
            StartPriceProperty = DependencyProperty.Register("StartPrice", typeof(double), typeof(LineVector),
                new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsRender));
            EndPriceProperty = DependencyProperty.Register("EndPrice", typeof(double), typeof(LineVector),
                new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsRender));
            StartDateProperty = DependencyProperty.Register("StartDate", typeof(DateTime), typeof(LineVector),
                new FrameworkPropertyMetadata(DateTime.MinValue, FrameworkPropertyMetadataOptions.AffectsRender));
            EndDateProperty = DependencyProperty.Register("EndDate", typeof(DateTime), typeof(LineVector),
                new FrameworkPropertyMetadata(DateTime.MinValue, FrameworkPropertyMetadataOptions.AffectsRender));
        }

        public SeriesDisplayFormatType DisplayFormatType
        {
            get
            {
                return _displayFormatType;
            }
            set
            {
                _displayFormatType = value;
            }
        }

        public string FormatPrice
        {
            get
            {
                return _formatPrice;
            }
            set
            {
                _formatPrice = value;
            }
        }

        public string FormatDate
        {
            get
            {
                return _formatDate;
            }
            set
            {
                _formatDate = value;
            }
        }

        /// <summary>
        /// Falls back to 0 without a VectorShape parent. The right label then always goes to the
        /// left of its point, and both rectangles are built from PanelHeight - 3 = -3.
        /// </summary>
        private double PanelHeight
        {
            get
            {
                VectorShape vectorShape = base.Parent as VectorShape;
                if (vectorShape != null)
                {
                    return vectorShape.PanelHeight;
                }
                return 0;
            }
        }

        private double PanelWidth
        {
            get
            {
                VectorShape vectorShape = base.Parent as VectorShape;
                if (vectorShape != null)
                {
                    return vectorShape.PanelWidth;
                }
                return 0;
            }
        }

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

        public double OpacityChild
        {
            get { return (double)GetValue(OpacityChildProperty); }
            set { SetValue(OpacityChildProperty, value); }
        }

        public Brush FillChild
        {
            get { return (Brush)GetValue(FillChildProperty); }
            set { SetValue(FillChildProperty, value); }
        }

        public double StartPrice
        {
            get { return (double)GetValue(StartPriceProperty); }
            set { SetValue(StartPriceProperty, value); }
        }

        public double EndPrice
        {
            get { return (double)GetValue(EndPriceProperty); }
            set { SetValue(EndPriceProperty, value); }
        }

        public DateTime StartDate
        {
            get { return (DateTime)GetValue(StartDateProperty); }
            set { SetValue(StartDateProperty, value); }
        }

        public DateTime EndDate
        {
            get { return (DateTime)GetValue(EndDateProperty); }
            set { SetValue(EndDateProperty, value); }
        }

        public event EventHandler<EventArgs> XAxisChanged;

        /// <summary>
        /// Builds an open, unfilled figure from (X2,Y2) back to (X1,Y1), so the Shape strokes a
        /// single segment and fills nothing.
        /// </summary>
        protected override Geometry DefiningGeometry
        {
            get
            {
                // Before the shape has a parent, the geometry is returned untouched: empty on
                // first use, or the last line built if the shape was detached.
                if (base.Parent == null)
                {
                    return this._geometry;
                }
                this._geometry.Clear();
                var pointA = new Point(this.X1, this.Y1);
                var pointB = new Point(this.X2, this.Y2);

                using (System.Windows.Media.StreamGeometryContext cnt = this._geometry.Open())
                {
                    cnt.BeginFigure(pointB, false, false);
                    cnt.LineTo(pointA, true, false);
                }                
                return this._geometry;
            }
        }

        /// <summary>
        /// Always 2 here, since the constructor adds both rectangles and nothing removes them.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get { return _children.Count; }
        }

        public LineVector()
        {
            this._geometry = new StreamGeometry();
            this._drawingOuterRectangle = new DrawingFigure();
            this._drawingInnerRectangle = new DrawingFigure();
            this._children = new VisualCollection(this);
            // Add order sets draw order: the outline comes first and the fill is painted over it.
            this._children.Add(this._drawingOuterRectangle);
            this._children.Add(this._drawingInnerRectangle);
        }
		
		/// <summary>
		/// This public two-argument overload uses LiberationSans at size 11 with the caller's
		/// brush. OnRender calls the private one-argument overload instead.
		/// </summary>
		public static FormattedText CreateFormattedText(string text, Brush Stroke)
        {
			FormattedText formattedText =
                new FormattedText(
                    text,
                    System.Globalization.CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight,
                    new Typeface(new FontFamily("LiberationSans"), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal),
                    11,
                    Stroke);
			
			return formattedText;
        }
		
        /// <summary>
        /// Each label is kept inside the panel. The right label sits 5 units right of and 2 above
        /// its point, unless it would pass PanelWidth; then it moves 5 units left of the point and
        /// 4 below. Example: PanelWidth 500, X 480, width 40 gives 480+40+5=525&gt;500, so the
        /// label starts at x=435.
        /// </summary>
        public void DrawLabels(DrawingContext drawingContext, Point rightPoint, Point leftPoint, FormattedText rightText, FormattedText leftText)
        {
            // Right Label Display
            if (rightPoint.X + rightText.Width + 5 > PanelWidth)
            {
                DrawingUtils.DrawTextBlock(
                    drawingContext,
                    rightText,
                    new Point(rightPoint.X - rightText.Width - 5, rightPoint.Y + 4),
                    null,
                    null);
            }
            else
            {
                DrawingUtils.DrawTextBlock(
                    drawingContext,
                    rightText,
                    new Point(rightPoint.X + 5, rightPoint.Y - 2),
                    null,
                    null);
            }

            // Left Label Display
            if (leftPoint.X < leftText.Width)
            {
                // A left label wider than the point's X would cross the left edge, so it is placed
                // to the right of the point instead.
                DrawingUtils.DrawTextBlock(
                    drawingContext,
                    leftText,
                    new Point(leftPoint.X + 5, leftPoint.Y - 2),
                    null,
                    null);
            }
            else
            {
                DrawingUtils.DrawTextBlock(
                    drawingContext,
                    leftText,
                    new Point(leftPoint.X - leftText.Width - 5, leftPoint.Y + 4),
                    null,
                    null);
            }
        }

        /// <summary>
        /// Indexes outside 0..1 return null instead of throwing.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            if (index < 0) return null;
            if (index >= this._children.Count) return null;
            return this._children[index];
        }

        /// <summary>
        /// Label Y values are clamped so the text stays readable. Price labels sit at the clamped Y
        /// and date labels sit low1 higher. The end with the larger X gets the right-hand placement
        /// rules in DrawLabels.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            VectorShape vectorShape = base.Parent as VectorShape;
            double height = 0;
            if (vectorShape != null)
            {
                // The top clamp for the start labels is the parent Grid's ActualHeight plus its
                // bottom margin, or 0 without a VectorShape parent.
                height = vectorShape.Grid.ActualHeight + vectorShape.Grid.Margin.Bottom;
            }

            // create price labels
            var label1 = CreateFormattedText(FormatDefinition.GetFormattedValue(StartPrice, DisplayFormatType, FormatPrice));
            var label2 = CreateFormattedText(FormatDefinition.GetFormattedValue(EndPrice, DisplayFormatType, FormatPrice));

            // create date labels
            var label3 = CreateFormattedText(StartDate.ToString(FormatDate));
            // A null FormatDate makes DateTime.ToString fall back to its general format.
            var label4 = CreateFormattedText(EndDate.ToString(FormatDate));

            // One price line height plus 3 is the vertical step shared by the clamps and the
            // offset between price and date rows. A 13-unit-high label gives low1 = 16.
            double low1 = label1.Height + 3;

            double startY = Y1;

            // Example: height 20, Y1 30, low1 16: 30-16=14 < 20, so startY becomes 20+16+2 = 38.
            if (startY - low1 < height)
                startY = height + low1 + 2;

            double endY = Y2;

            // Near the top, endY is pushed down by one step. Near PanelHeight it is pulled to
            // PanelHeight - low1 - 4, for example 200-16-4 = 180.
            if (endY - low1 < 0)
                endY += low1;
            else if (endY + low1 > PanelHeight)
                endY = PanelHeight - low1 - 4;

            if (X1 > X2)
            {
                DrawLabels(drawingContext, new Point(X1, startY), new Point(X2, endY), label1, label2);
                // The date row reuses the same points shifted up by low1, so it sits directly
                // above the price row.
                DrawLabels(drawingContext, new Point(X1, startY - low1), new Point(X2, endY - low1), label3, label4);
            }
            else
            {
                DrawLabels(drawingContext, new Point(X2, endY), new Point(X1, startY), label2, label1);
                DrawLabels(drawingContext, new Point(X2, endY - low1), new Point(X1, startY - low1), label4, label3);
            }

            // The Shape draws its line after the labels, then both rectangle children are
            // re-recorded with the current X values and panel height.
            base.OnRender(drawingContext);
            this.OnRenderOuterRectangle();
            this.OnRenderInnerRectangle();
        }

        /// <summary>
        /// The sender is cast with as and not null-checked; the event passes the same sender and a
        /// fresh EventArgs.
        /// </summary>
        private static void OnXAxisChanged(DependencyObject sender, DependencyPropertyChangedEventArgs eventArgs)
        {
            LineVector lineVector = sender as LineVector;

            if (lineVector.XAxisChanged != null)
            {
                lineVector.XAxisChanged(sender, new EventArgs());
            }
        }

        #region Private Functions

        /// <summary>
        /// Used for all four labels: AndaleMono at size 10 in black, regardless of the shape's
        /// brushes.
        /// </summary>
        private System.Windows.Media.FormattedText CreateFormattedText(string text)
        {
             return new System.Windows.Media.FormattedText(
                   text,
                   System.Globalization.CultureInfo.CurrentCulture,
                   FlowDirection.LeftToRight,
                   new System.Windows.Media.Typeface(new System.Windows.Media.FontFamily("AndaleMono"), System.Windows.FontStyles.Normal, System.Windows.FontWeights.Normal, System.Windows.FontStretches.Normal),
                   10,
                   System.Windows.Media.Brushes.Black);
        }

        #endregion

        #region Rendering Functions

        /// <summary>
        /// Renders the overall shape of the inner rectangle
        /// </summary>
        private void OnRenderInnerRectangle()
        {
            // The fill is inset by the stroke thickness. Width and height each lose
            // StrokeThickness, and the origin moves by floor(StrokeThickness/2).
            var drawingContext = this._drawingInnerRectangle.RenderOpen();

            this._drawingInnerRectangle.IsHitTestVisible = true;
            this._drawingInnerRectangle.Opacity = this.OpacityChild;

            // shapeLeft is used as a Y value: the band runs vertically from 1 to PanelHeight - 3,
            // so it spans nearly the whole panel height.
            double shapeTop = PanelHeight - 3;
            double shapeLeft = 1;
            // Example: X1 100, X2 40, StrokeThickness 3, PanelHeight 200 gives width |60-3| = 57
            // and height |196-3| = 193 at (41, 2). The outer Abs keeps the size positive when the
            // stroke exceeds the span.
            double shapeWidth = Math.Abs(Math.Abs(X1 - X2) - StrokeThickness);
            double shapeHeight = Math.Abs(Math.Abs(shapeTop - shapeLeft) - StrokeThickness);

            double x = ((Math.Min(X1, X2) + (Math.Floor(this.StrokeThickness / 2))));
            double y = (Math.Min(shapeTop, shapeLeft) + (Math.Floor(this.StrokeThickness / 2)));

            drawingContext.DrawRectangle(this.FillChild, null,
                new Rect(x, y, shapeWidth, shapeHeight));

            drawingContext.Close();
        }

        /// <summary>
        /// Renders the overall shape of the outer rectangle.
        /// </summary>
        private void OnRenderOuterRectangle()
        {
            var drawingContext = this._drawingOuterRectangle.RenderOpen();

            this._drawingOuterRectangle.IsHitTestVisible = true;
            // The outline is drawn 0.5 more opaque than the fill, using FillChild as a 1-unit pen
            // with no fill.
            this._drawingOuterRectangle.Opacity = this.OpacityChild + 0.5;

            double shapeTop = PanelHeight - 3;
            double shapeLeft = 1;
            // The outline covers the full band with no inset. For X1 100, X2 40 and PanelHeight
            // 200, the rectangle is (40, 1, 60, 196).
            double shapeWidth = Math.Abs(X1 - X2);
            double shapeHeight = Math.Abs(shapeTop - shapeLeft);

            double x = (Math.Min(X1, X2));
            double y = (Math.Min(shapeTop, shapeLeft));
			
            drawingContext.DrawRectangle(
                null,
                new Pen(this.FillChild, 1),
                new Rect(x, y, shapeWidth, shapeHeight));

            drawingContext.Close();
        }

        #endregion
    }
}
