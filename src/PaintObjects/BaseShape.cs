using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using JalvaDor.Indicators;
using JalvaDor.Framework;


namespace JalvaDor.PaintObjects
{
    /// <summary>
    /// Base class for all shapes.
    /// </summary>
    public abstract class BaseShape : Shape
    {
        /// <summary>
        /// Maximum X pixel.
        /// </summary>
        public static readonly double MaximumXPixel = ChartPanel.MaximumWidthInPixels;
        /// <summary>
        /// Maximum Y pixel.
        /// </summary>
        public static readonly double MaximumYPixel = ChartPanel.MaximumHeightInPixels;
        /// <summary>
        /// Minimum X pixel.
        /// </summary>
        public static readonly double MinimumXPixel = 0;
        /// <summary>
        /// Minimum Y pixel.
        /// </summary>
        public static readonly double MinimumYPixel = 0;

        /// <summary>
        /// FontSize dependency property.
        /// </summary>
        public static readonly DependencyProperty FontSizeProperty = DependencyProperty.Register(
                "FontSize",
                typeof(float),
                typeof(BaseShape),
                new FrameworkPropertyMetadata(
                    (float)10,
                    FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// FontFamily dependency property.
        /// </summary>
        public static readonly DependencyProperty FontFamilyProperty = DependencyProperty.Register(
                "FontFamily",
                typeof(FontFamily),
                typeof(BaseShape),
                new FrameworkPropertyMetadata(
                    new FontFamily("Arial"),
                    FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Gets shape defined in this object.
        /// </summary>
        [System.CLSCompliantAttribute(false)]
        protected StreamGeometry _geometry = new StreamGeometry();
        /// <summary>
        /// Gets shape defined in this object.
        /// </summary>
        protected override Geometry DefiningGeometry
        {
            get
            {
                return _geometry;
            }
        }

        /// <summary>
        /// Line style.
        /// </summary>
        internal LineType LineType;

        /// <summary>
        /// FontFamily dependency property.
        /// </summary>
        public FontFamily FontFamily
        {
            get
            {
                return (FontFamily)GetValue(FontFamilyProperty);
            }
            set
            {
                SetValue(FontFamilyProperty, value);
            }
        }

        /// <summary>
        /// FontSize dependency property.
        /// </summary>
        public float FontSize
        {
            get
            {
                return (float)GetValue(FontSizeProperty);
            }
            set
            {
                SetValue(FontSizeProperty, value);
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public BaseShape()
        {
            // Writes a local value equal to the registered default, so FontSize reads as set on
            // this instance.
            FontSize = 10;
        }

        /// <summary>
        /// How far a label keeps from the line it stands on: the shape's stroke.
        /// </summary>
        protected static double GetStrokeThicknessSelectedObject(Shape shape)
        {
            return shape.StrokeThickness;
        }

        /// <summary>
        /// Creates pen for shape.
        /// </summary>
        /// <returns>pen for shape</returns>
        protected virtual Pen CreatePen()
        {
            // The pen mirrors the shape's own stroke settings, so overrides drawing extra parts
            // match the outline.
            var pen =new Pen(Stroke, StrokeThickness);

            // The dash pattern is taken from the shape's StrokeDashArray and StrokeDashOffset.
            pen.DashStyle = new DashStyle(StrokeDashArray, StrokeDashOffset);

            return pen;
        }

        /// <summary>
        /// Creates FormattedText object for shape.
        /// </summary>
        /// <param name="format">format</param>
        /// <param name="args">args</param>
        /// <returns>FormattedText from shape</returns>
        protected virtual FormattedText GetFormattedText(string format, params object[] args)
        {
            // String.Format throws if the format names more arguments than are passed.
            return GetFormattedText(String.Format(format, args));
        }

        /// <summary>
        /// Creates FormattedText object for shape.
        /// </summary>
        /// <param name="text">actual shape text</param>
        /// <returns>FormattedText from shape</returns>
        protected virtual FormattedText GetFormattedText(string text)
        {
            // Text uses the invariant culture, left-to-right flow and the stroke brush as its
            // color, so labels match the line color whatever the user's locale.
            return new FormattedText(
                text,
                CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                new Typeface(FontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal),
                FontSize,
                Stroke);
        }

        /// <summary>
        /// Renders the shape aligned to guide lines.
        /// </summary>
        /// <param name="drawingContext">DrawingContext</param>
        void RenderWithGuideLines(DrawingContext drawingContext)
        {
            // Guidelines snap the drawing to device pixels, so thin chart lines stay sharp instead
            // of blurring across two pixel rows.
            var guidelineSet = new GuidelineSet();

            // Adding half the stroke width places each guideline on the stroke edge, not its
            // center. With a stroke of 1 and a left bound of 10, the guideline falls at 10.5.
            guidelineSet.GuidelinesX.Add(_geometry.Bounds.Left + StrokeThickness / 2);
            guidelineSet.GuidelinesX.Add(_geometry.Bounds.Right + StrokeThickness / 2);

            guidelineSet.GuidelinesY.Add(_geometry.Bounds.Top + base.StrokeThickness / 2);
            guidelineSet.GuidelinesY.Add(_geometry.Bounds.Bottom + base.StrokeThickness / 2);

            // The guideline set is pushed before the base draws, so only this shape's drawing is
            // aligned.
            drawingContext.PushGuidelineSet(guidelineSet);

            base.OnRender(drawingContext);
            // This Pop matches the push above. Without it, the guidelines would stay on the
            // context for whatever is drawn next.
            drawingContext.Pop();
        }
    }
}
