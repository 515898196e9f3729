/*
 * Draws a crosshair through the point X,Y: a horizontal line across the full width and a vertical
 * line across the full height. The lines are built as geometry and stroked by the base rendering.
 * OnRender then adds optional price and date text labels on top. Each label's corner comes from
 * its own dependency property, and changing either property re-renders the shape.
 */
#region Using Directives

using System.Windows;
using System.Windows.Media;

using JalvaDor.Framework;
using JalvaDor.Framework.Extensions;

#endregion

namespace JalvaDor.PaintObjects
{
    public class LineCross : SinglePointShape
    {
        #region Static Readonly Fields

        /// <summary>
        /// Corner used for the price label, defaulting to TopLeft. AffectsRender makes a change
        /// redraw the crosshair and its labels.
        /// </summary>
        public static readonly DependencyProperty CrossPricePositionProperty =
            DependencyProperty.Register(
            "CrossHairsPricePosition", typeof(CrossPosition),
            typeof(LineCross), new FrameworkPropertyMetadata(
                CrossPosition.TopLeft,
                FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Corner for the date label, with the same default and redraw behaviour as the price
        /// position.
        /// </summary>
        public static readonly DependencyProperty CrossDatePositionProperty =
            DependencyProperty.Register(
            "CrossHairsDatePosition", typeof(CrossPosition),
            typeof(LineCross), new FrameworkPropertyMetadata(
                CrossPosition.TopLeft,
                FrameworkPropertyMetadataOptions.AffectsRender));

        #endregion Static Readonly Fields

        #region Protected Properties

        protected override Geometry DefiningGeometry
        {
            get
            {
                _geometry.Clear();

                using (StreamGeometryContext stmGeoCtx =
                    _geometry.Open())
                {
                    // The crosshair is two separate open figures. The horizontal one runs from x =
                    // 0 to MaximumXPixel at Y, and the vertical one runs from MaximumYPixel up to
                    // y = 0 at X. Both are stroked, and because open lines enclose no area,
                    // nothing is filled.
                    Point hLineStartPoint = new Point(0, Y);
                    Point hLineEndPoint = new Point(MaximumXPixel, Y);

                    Point vLineStartPoint = new Point(X, MaximumYPixel);
                    Point vLineEndPoint = new Point(X, 0);

                    stmGeoCtx.BeginFigure(
                        hLineStartPoint, true, false);
                    stmGeoCtx.LineTo(hLineEndPoint, true, false);

                    stmGeoCtx.BeginFigure(vLineStartPoint, true,
                        false);
                    stmGeoCtx.LineTo(vLineEndPoint, true, false);
                }

                return _geometry;
            }
        }

        #endregion Protected Properties

        #region Public Properties

        public CrossPosition CrossPricePosition
        {
            get
            {
                return (CrossPosition)GetValue(CrossPricePositionProperty);
            }
            set
            {
                SetValue(CrossPricePositionProperty, value);
            }
        }

        public CrossPosition CrossDatePosition
        {
            get
            {
                return (CrossPosition)GetValue(CrossDatePositionProperty);
            }
            set
            {
                SetValue(CrossDatePositionProperty, value);
            }
        }

        #endregion Public Properties

        #region Protected Methods

        protected override void OnRender(DrawingContext drawingContext)
        {
            // The base call runs first so the labels are painted over the lines.
            base.OnRender(drawingContext);
            DrawPriceLabel(drawingContext);
            DrawDateLabel(drawingContext);
        }

        #endregion Protected Methods

        #region Private Methods

        private void DrawPriceLabel(DrawingContext drawingContext)
        {
            // A hidden price label is skipped before any text is formatted.
            if (PriceVisible == false)
                return;

            FormattedText formattedText = CreateFormattedText(
                PriceFormatted);

            Point labelPosition = GetLabelPricePosition(CrossPricePosition,
                formattedText);

            drawingContext.DrawText(formattedText,
                labelPosition);
        }

        private void DrawDateLabel(DrawingContext drawingContext)
        {
            if (DateVisible == false)
                return;

            FormattedText formattedText = CreateFormattedText(
                DateFormatted);

            Point labelPosition = GetLabelDatePosition(
                CrossDatePosition, formattedText);

            drawingContext.DrawText(formattedText,
                labelPosition);
        }

        private Point GetLabelPricePosition(CrossPosition crossPosition,
            FormattedText formattedText)
        {
            // Price placement is delegated to the inherited GetLabelPosition, while the date label
            // uses the local calculation below.
            return GetLabelPosition(crossPosition, formattedText);
        }

        private Point GetLabelDatePosition(CrossPosition crossPosition,
            FormattedText formattedText)
        {
            ExtendableCanvas parent;
            double dx = 0.0f, dy = 0.0f;

            // Bottom positions need the canvas height, so without an ExtendableCanvas parent the
            // label falls back to the origin.
            if ((parent = Parent as ExtendableCanvas) == null)
                return new Point(0.0f, 0.0f);

            // Left positions end the text two pixels plus the stroke thickness left of X, and
            // right positions start it that far to the right. Example: X = 100, stroke 1 and text
            // width 40 give TopLeft dx = 57, so the text spans 57 to 97, and TopRight dx = 103. A
            // value not listed here leaves the label at (0, 0).
            switch (crossPosition)
            {
                case CrossPosition.TopLeft:
                    dx = X - StrokeThickness - formattedText.Width - 2.0f;
                    dy = 0.0f;
                    break;

                case CrossPosition.TopRight:
                    dx = X + StrokeThickness + 2.0f;
                    dy = 0.0f;
                    break;

                case CrossPosition.BottomLeft:
                    dx = X - StrokeThickness - formattedText.Width - 2.0f;
                    // Bottom positions put the text's lower edge on the bottom of the parent's
                    // valid height.
                    dy = Utils.GetValidHeight(parent) - formattedText.Height;
                    break;

                case CrossPosition.BottomRight:
                    dx = X + StrokeThickness + 2.0f;
                    dy = Utils.GetValidHeight(parent) - formattedText.Height;
                    break;
            }

            return new Point(dx, dy);
        }

        #endregion Private Methods
    }
}
