/*
 * Draws a chart channel as a WPF shape: the base line from (X1, Y1) to (X2, Y2) plus copies of it
 * shifted up or down for each Fibonacci level in Lines. The level spacing comes from BandHeight, a
 * pixel distance measured from the shape's midpoint. It is either mapped to prices through Panel
 * or applied directly as a fraction of BandHeight. Most settings are dependency properties flagged
 * AffectsRender, so setting them redraws the shape. During OnRender each active level gets its
 * start and end points, and when scaling its price, written back to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml.Linq;

using JalvaDor.CalculatingAlgorithms.Indicators;
using JalvaDor.Framework.Extensions;
using JalvaDor.Helpers;
using JalvaDor.PriceStyles;
using JalvaDor.Extensions;
using Math = System.Math;

namespace JalvaDor.PaintObjects.Channels
{
    public class FibonacciChannelShape : GeometryPolyline, IChannelShape
    {
        /// <summary>
        /// Pixel distance from the shape's midpoint to the far edge of the Fibonacci band; its sign
        /// picks which side of the base line the band lies on.
        /// </summary>
        public static readonly DependencyProperty BandHeightProperty;
        public static readonly DependencyProperty VisiblePercentageProperty;
        public static readonly DependencyProperty CanApplyScaleProperty;
        public static readonly DependencyProperty FibonacciStrokeProperty;
        public static readonly DependencyProperty FibonacciStrokeThicknessProperty;
        public static readonly DependencyProperty FibonacciStrokeDashArrayProperty;
        public static readonly DependencyProperty FibonacciStrokeDashOffsetProperty;

        private GeometryLine Line;

        public FibonacciChannelShape()
        {
            Line = new GeometryLine();
            SnapsToDevicePixels = true;
            LineType = LineType.Inclined;
            IsHitTestVisible = true;
            // NaN overrides the registered default of 0 for every instance, so OnRender draws only
            // the base line until a real band height is assigned.
            BandHeight = double.NaN;
        }

        static FibonacciChannelShape()
        {
            // The property is registered under the name "BandHeight", which is the name bindings
            // and styles must use.
            BandHeightProperty =
                DependencyProperty.Register("BandHeight", typeof(double), typeof(FibonacciChannelShape),
                                            new FrameworkPropertyMetadata(0d,
                                                                          FrameworkPropertyMetadataOptions.
                                                                              AffectsRender));
            // Turns the percentage labels beside each level line on or off.
            VisiblePercentageProperty =
                DependencyProperty.Register("VisiblePercentage", typeof(bool), typeof(FibonacciChannelShape),
                                            new FrameworkPropertyMetadata(false,
                                                                          FrameworkPropertyMetadataOptions.
                                                                              AffectsRender));
            // Chooses how level offsets are computed in OnRender: true goes through prices on the
            // panel's Y scale, false scales BandHeight linearly in pixels.
            CanApplyScaleProperty =
                DependencyProperty.Register("CanApplyScale", typeof(bool), typeof(FibonacciChannelShape),
                                            new FrameworkPropertyMetadata(true,
                                                                          FrameworkPropertyMetadataOptions.
                                                                              AffectsRender));
            // SubPropertiesDoNotAffectRender means changing a property inside the assigned brush
            // does not by itself trigger a redraw; assigning a different brush does.
            FibonacciStrokeProperty =
                DependencyProperty.Register("FibonacciStroke", typeof(Brush), typeof(FibonacciChannelShape),
                                            new FrameworkPropertyMetadata(null,
                                                                          FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                                          FrameworkPropertyMetadataOptions.AffectsRender |
                                                                          FrameworkPropertyMetadataOptions.
                                                                              SubPropertiesDoNotAffectRender));
            FibonacciStrokeThicknessProperty =
                DependencyProperty.Register("FibonacciStrokeThickness", typeof(double), typeof(FibonacciChannelShape),
                                            new FrameworkPropertyMetadata((double)1,
                                                                          FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                                          FrameworkPropertyMetadataOptions.
                                                                              AffectsRender));
            FibonacciStrokeDashArrayProperty =
                DependencyProperty.Register("FibonacciStrokeDashArray", typeof(DoubleCollection),
                                            typeof(FibonacciChannelShape),
                                            new FrameworkPropertyMetadata(new DoubleCollection(),
                                                                          FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                                          FrameworkPropertyMetadataOptions.
                                                                              AffectsRender));
            FibonacciStrokeDashOffsetProperty =
                DependencyProperty.Register("FibonacciStrokeDashOffset", typeof(double), typeof(FibonacciChannelShape),
                                            new FrameworkPropertyMetadata((double)0,
                                                                          FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                                          FrameworkPropertyMetadataOptions.
                                                                              AffectsRender));
        }

        public bool CanApplyScale
        {
            get
            {
                return (bool)GetValue(CanApplyScaleProperty);
            }

            set
            {
                SetValue(CanApplyScaleProperty, value);
            }
        }

        public bool VisiblePercentage
        {
            get
            {
                return (bool)GetValue(VisiblePercentageProperty);
            }

            set
            {
                SetValue(VisiblePercentageProperty, value);
            }
        }

        /// <summary>
        /// Plain field rather than a dependency property, so replacing or editing the collection
        /// does not invalidate rendering on its own.
        /// </summary>
        private IEnumerable<FibonacciLine> lines;

        public IEnumerable<FibonacciLine> Lines
        {
            get
            {
                return lines;
            }

            set
            {
                lines = value;
            }
        }

        public double BandHeight
        {
            get
            {
                return (double)GetValue(BandHeightProperty);
            }
            set
            {
                SetValue(BandHeightProperty, value);
            }
        }

        public Brush FibonacciStroke
        {
            get
            {
                return (Brush)GetValue(FibonacciStrokeProperty);
            }
            set
            {
                SetValue(FibonacciStrokeProperty, value);
            }
        }

        public double FibonacciStrokeThickness
        {
            get
            {
                return (double)GetValue(FibonacciStrokeThicknessProperty);
            }
            set
            {
                SetValue(FibonacciStrokeThicknessProperty, value);
            }
        }

        public DoubleCollection FibonacciStrokeDashArray
        {
            get
            {
                return (DoubleCollection)GetValue(FibonacciStrokeDashArrayProperty);
            }
            set
            {
                SetValue(FibonacciStrokeDashArrayProperty, value);
            }
        }

        public double FibonacciStrokeDashOffset
        {
            get
            {
                return (double)GetValue(FibonacciStrokeDashOffsetProperty);
            }
            set
            {
                SetValue(FibonacciStrokeDashOffsetProperty, value);
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Both pens are rebuilt on every render from the current property values.
            var pen = CreatePen();
            var fibonacciPen = CreateFibonacciPen();
            var start = new Point(X1, Y1);
            var end = new Point(X2, Y2);
            // Passed by ref, so the level lines below are laid out from the points as this call
            // leaves them.
            PrepareForDrawing(ref start, ref end);
            // Without a band height or any levels there is nothing to offset, so only the base
            // line is drawn.
            if (double.IsNaN(BandHeight) || Lines == null || !Lines.Any())
            {
                drawingContext.DrawLine(pen, start, end);
                return;
            }

            // BandHeight is added to the midpoint's Y in pixel space, then both pixels are
            // converted to values on the panel's scale.
            var midPoint = ShapeHelper.GetMidPoint(this);
            var midValue = Panel.GetYValue(midPoint.Y);
            var bandValue = Panel.GetYValue(midPoint.Y + BandHeight);
            double fromValue, toValue;
            // A positive BandHeight makes fromValue the larger of the two values and toValue the
            // smaller; a negative one swaps them. Example: midValue 100 and bandValue 90 give from
            // 100, to 90 when BandHeight is positive, and from 90, to 100 otherwise.
            if (BandHeight > 0)
            {
                fromValue = Math.Max(bandValue, midValue); toValue = Math.Min(bandValue, midValue);
            }
            else
            {
                fromValue = Math.Min(bandValue, midValue); toValue = Math.Max(bandValue, midValue);
            }
            foreach (var line in Lines)
            {
                // Inactive levels are skipped entirely: not drawn, and their Start, End and Price
                // are left unchanged.
                if (line.Active)
                {
                    double offset = 0;
                    if (CanApplyScale)
                    {
                        // The level's price is stored on the line itself and converted back to a
                        // pixel, so the offset follows the panel's Y scale rather than a straight
                        // pixel fraction.
                        line.Price = JalvaDor.Helpers.Math.CalculateFibonacci(fromValue, toValue, line.Percentage);
                        var pricePixel = Panel.GetYPixel(line.Price);
                        offset = pricePixel - midPoint.Y;
                    }
                    else
                    {
                        offset = line.Percentage * BandHeight;
                    }
                    var lineStart = new Point(start.X, start.Y + offset);
                    var lineEnd = new Point(end.X, end.Y + offset);
                    // The computed endpoints are written back onto the shared FibonacciLine
                    // objects, so other code holding the same collection sees where each level was
                    // last drawn.
                    line.Start = lineStart;
                    line.End = lineEnd;
                    Pen linePen;
                    // Levels at exactly 0 and 1 are the channel edges and use the shape's own pen;
                    // every other level uses the Fibonacci pen.
                    if (IsChannelLine(line)) linePen = pen;
                    else linePen = fibonacciPen;
                    drawingContext.DrawLine(linePen, lineStart, lineEnd);
                    // Labels are positioned from the raw X1/Y1 and X2/Y2 coordinates plus the
                    // offset, not from the points PrepareForDrawing returned.
                    if (VisiblePercentage) DrawPercent(drawingContext, line, new Point(X1, Y1 + offset), new Point(X2, Y2 + offset));
                }
            }
        }

        private Pen CreateFibonacciPen()
        {
            var pen = new Pen(FibonacciStroke, FibonacciStrokeThickness);
            // The dash pattern comes from FibonacciStrokeDashArray and FibonacciStrokeDashOffset,
            // so the level lines can be styled apart from the channel edges.
            pen.DashStyle = new DashStyle(FibonacciStrokeDashArray, FibonacciStrokeDashOffset);
            return pen;
        }

        private bool IsChannelLine(FibonacciLine line)
        {
            // Exact floating-point comparison: a percentage such as 0.9999999 counts as an inner
            // level, not a channel edge.
            if (line.Percentage == 0) return true;
            return line.Percentage == 1;
        }

        private void DrawPercent(DrawingContext drawingContext, FibonacciLine line, Point start, Point end)
        {
            var text = GetFormattedText(line.PercentageText);
            // Inner level labels take the Fibonacci brush; channel edge labels keep whatever
            // foreground GetFormattedText gave them.
            if (!IsChannelLine(line)) text.SetForegroundBrush(FibonacciStroke);
            var position = ShapeHelper.GetLabelPosition(start, end, CrossPosition, text, StrokeThickness);
            var deltaX = end.X - start.X;
            var deltaY = end.Y - start.Y;
            var radians = Math.Atan2(deltaY, deltaX);
            // Converts radians to degrees (180 / π) so the value can be used as a RotateTransform
            // angle.
            var angle = radians * 57.29577951308232;
            // Folds the angle into the range -90 to 90 so the text never renders upside down.
            // Example: a line drawn right to left with deltaY 0 gives 180 degrees, which becomes
            // 0.
            if (angle > 90) angle -= 180;
            else if (angle < -90) angle += 180;
            var rotation = new RotateTransform(angle);
            // The rotation pivots on the text corner that sits against the line for the chosen
            // CrossPosition, keeping the label attached as it tilts. The default case uses the
            // same corner as BottomRight.
            switch (CrossPosition)
            {
                case CrossPosition.TopLeft:
                    rotation.CenterY = position.Y + text.Height;
                    rotation.CenterX = position.X;
                    break;
                case CrossPosition.TopRight:
                    rotation.CenterY = position.Y + text.Height;
                    rotation.CenterX = position.X + text.Width;
                    break;
                case CrossPosition.BottomLeft:
                    rotation.CenterY = position.Y;
                    rotation.CenterX = position.X;
                    break;
                case CrossPosition.BottomRight:
                    rotation.CenterY = position.Y;
                    rotation.CenterX = position.X + text.Width;
                    break;
                default:
                    rotation.CenterX = position.X + text.Width;
                    rotation.CenterY = position.Y;
                    break;
            }
            // The Pop in finally keeps the drawing context's transform stack balanced even if
            // DrawText throws, so later drawing is not left rotated.
            try
            {
                drawingContext.PushTransform(rotation);

                drawingContext.DrawText(text, position);
            }
            finally
            {
                drawingContext.Pop();
            }
        }
    }
}
