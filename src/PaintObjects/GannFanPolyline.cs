/*
 * Draws a Gann fan, a set of straight lines from the anchor (X1,Y1) to the vertical at X2, and
 * labels each one with its fraction, its price or both. Each line ends at a price set by a fixed
 * fraction between StartPrice and EndPrice. DefiningGeometry recomputes every line's Price and end
 * Position each time it is read. ShowLabels, run from OnRender after the base drawing, places its
 * labels from those stored Positions. Label placement picks a corner from CrossPosition and clamps
 * the label to the panel height. A label pushed to the top or bottom edge is slid along its own
 * line to where that line crosses the clamped height.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;

namespace JalvaDor.PaintObjects
{
    /// <summary />
    public class GannFanPolyline : GeometryPolyline
    {
        /// <summary />
        [CLSCompliant(false)]
        protected ObservableCollection<GannFanLine> _lines = new ObservableCollection<GannFanLine>();

        /// <summary />
        public GannFanPolyline()
        {
            Focusable = true;
            // Fractions up to 1.0 fall between StartPrice and EndPrice; larger ones project past
            // EndPrice, e.g. start 100 and end 120 with 8.0 give 100 + 20 × 8 = 260.
            Lines.Add(new GannFanLine("1/8", 1 / 8.0, true));
            Lines.Add(new GannFanLine("1/4", 2 / 8.0, true));
            Lines.Add(new GannFanLine("1/3", 1 / 3.0, true));
            Lines.Add(new GannFanLine("1/2", 4 / 8.0, true));
            Lines.Add(new GannFanLine("1/1", 1.0, true));
            Lines.Add(new GannFanLine("2/1", 2.0, false));
            Lines.Add(new GannFanLine("3/1", 3.0, false));
            Lines.Add(new GannFanLine("4/1", 4.0, false));
            Lines.Add(new GannFanLine("8/1", 8.0, false));

            LineType = LineType.Inclined;
        }

        /// <summary />
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // Labels are drawn after the base render so they sit on top of the lines, and they are
            // placed from the Positions that DefiningGeometry stored.
            ShowLabels(drawingContext);
        }

        /// <summary />
        protected virtual void ShowLabels(DrawingContext drawingContext)
        {
            // With both label kinds off there is nothing to draw, including the start price label.
            if (!VisibleReference && !VisiblePrice)
            {
                return;
            }

            var initialLabel = string.Empty;

            if (VisiblePrice)
            {
                initialLabel = FormatDefinition.GetFormattedValue(StartPrice, DisplayFormatType, FormatPrice);

                var initialLabelFormatted = GetFormattedText(initialLabel);

                double labelX;
                double labelY;

                // When the fan opens to the right, the start price sits just left of the anchor
                // and 5 px below it; otherwise it is drawn at the anchor itself.
                if (X2 > X1)
                {
                    labelX = X1 - initialLabelFormatted.Width;
                    labelY = Y1 + 5;
                }
                else
                {
                    labelX = X1;
                    labelY = Y1;
                }

                drawingContext.DrawText(initialLabelFormatted, new Point(labelX, labelY));
            }

            // Per line: reference and price give "price/fraction", reference alone gives the
            // fraction, and price alone gives just the price. A line whose PriceVisibility is
            // false gets no label unless VisibleReference is on.
            foreach (var line in Lines)
            {
                if (VisibleReference)
                {
                    if (line.PriceVisibility && VisiblePrice)
                    {
                        initialLabel = FormatDefinition.GetFormattedValue(line.Price,
                                                                          DisplayFormatType,
                                                                          FormatPrice);

                        // A formatted price and fraction "1/2" are joined into one text such as
                        // price/1/2, so the fraction keeps its own slash.
                        var finalLabelFormatted = GetFormattedText("{0}/{1}", new object[] { initialLabel, line.FractionLabel });

                        drawingContext.DrawText(finalLabelFormatted, GetLabelPosition(line, finalLabelFormatted));
                    }
                    else
                    {
                        var labelFormatted = GetFormattedText("{0}", new object[] { line.FractionLabel });

                        drawingContext.DrawText(labelFormatted, GetLabelPosition(line, labelFormatted));
                    }
                }
                else
                {
                    if (line.PriceVisibility && VisiblePrice)
                    {
                        initialLabel = FormatDefinition.GetFormattedValue(line.Price,
                                                                          DisplayFormatType,
                                                                          FormatPrice);

                        var labelFormatted = GetFormattedText(initialLabel);

                        drawingContext.DrawText(labelFormatted, GetLabelPosition(line, labelFormatted));
                    }
                }
            }
        }

        /// <summary />
        protected override Geometry DefiningGeometry
        {
            get
            {
                // The shared geometry is cleared and rebuilt on every read, so line prices and
                // positions always follow the current StartPrice and EndPrice.
                _geometry.Clear();
                // Both prices are snapped to the scale precision and stored back before any line
                // is interpolated from them.
                StartPrice = ConvertToValidPrice(StartPrice, ScalePrecision);
                EndPrice = ConvertToValidPrice(EndPrice, ScalePrecision);

                using (var geometryContext = _geometry.Open())
                {
                    var p0 = new Point();
                    var p1 = new Point();
                    double y = 0;
                    foreach (var line in Lines)
                    {
                        line.Price = CalculateGannFanLine(StartPrice, EndPrice, line.FractionValue);

                        y = GetYPixel(line.Price);

                        p0 = new Point(X1, Y1);
                        p1 = new Point(X2, y);

                        // Position is saved before PrepareForDrawing, which takes the points by
                        // ref, so labels use the unadjusted end point at X2.
                        line.Position = p1;

                        PrepareForDrawing(ref p0, ref p1);

                        // Each line is its own open figure, so no line is joined to the next.
                        geometryContext.BeginFigure(p0, true, false);
                        geometryContext.LineTo(p1, true, false);
                    }
                }

                return _geometry;
            }
        }

        /// <summary />
        public ObservableCollection<GannFanLine> Lines
        {
            get { return _lines; }
            set { _lines = value; }
        }

        /// <summary />
        public double PanelHeight
        {
            // Without a FrameworkElement parent the height is 0, and the label clamps then push
            // labels to negative y.
            get
            {
                var frameworkElement = Parent as FrameworkElement;

                if (frameworkElement != null)
                {
                    return Utils.GetValidHeight(frameworkElement);
                }

                return 0;
            }
        }

        private double CalculateGannFanLine(double initial, double final, double proportion)
        {
            //if proportion = 0.5, initial price = 100.0 and final price = 120.0 this method returns 110.0
            var value = initial + ((final - initial) * proportion);

            // Overflow to positive infinity falls back to the final price and NaN to the initial
            // one; negative infinity is returned unchanged.
            if (double.IsPositiveInfinity(value))
            {
                value = final;
            }
            else if (double.IsNaN(value))
            {
                value = initial;
            }

            return value;
        }

        private double InterpolateXPoint(Point startPoint, Point endPoint, double y)
        {
            var x1 = startPoint.X;
            var y1 = startPoint.Y;

            var x2 = endPoint.X;
            var y2 = endPoint.Y;

            // Solves the line through both points for x at a given y, e.g. (0,0) and (10,20) at y
            // = 10 give (0 − 0 + 100 − 0) / 20 = 5.
            return ((x1 * y2) - (x2 * y1) + (x2 * y) - (x1 * y)) / (y2 - y1);
        }

        private double GetLabelYPixel(GannFanLine line, FormattedText formattedText)
        {
            var yPixel = line.Position.Y;
            var labelHeight = formattedText.Height;

            var result = 0.0;

            // Top corners put the label fully above the line end, one stroke thickness clear;
            // bottom corners put it just below. Any other value leaves y at 0.
            switch (CrossPosition)
            {
                case CrossPosition.TopLeft:
                    result = yPixel - StrokeThickness - labelHeight;
                    break;
                case CrossPosition.TopRight:
                    result = yPixel - StrokeThickness - labelHeight;
                    break;
                case CrossPosition.BottomLeft:
                    result = yPixel + StrokeThickness;
                    break;
                case CrossPosition.BottomRight:
                    result = yPixel + StrokeThickness;
                    break;
                default:
                    break;
            }


            // The label is kept inside 0 to PanelHeight − labelHeight; if it is taller than the
            // panel, the second clamp wins and y goes negative.
            if (result <= 0)
            {
                result = 0;
            }

            if (result + labelHeight > PanelHeight)
            {
                result = PanelHeight - labelHeight;
            }

            return result;
        }

        private double GetLabelXPixel(GannFanLine line, FormattedText formattedText, double yPixel)
        {
            var labelHeight = formattedText.Height;
            var labelWidth = formattedText.Width;

            double minValue = 0;
            double maxValue = 0;

            double result = 0;

            // The x span is ordered so the corner offsets below work whichever way the fan points.
            if (X2 > X1)
            {
                maxValue = X2;
                minValue = X1;
            }
            else
            {
                maxValue = X1;
                minValue = X2;
            }

            // Left corners start the label 3 px inside the left end; right corners end it 3 px
            // inside the right end.
            switch (CrossPosition)
            {
                case CrossPosition.TopLeft:
                    result = minValue + 3;
                    break;
                case CrossPosition.TopRight:
                    result = maxValue - labelWidth - 3;
                    break;
                case CrossPosition.BottomLeft:
                    result = minValue + 3;
                    break;
                case CrossPosition.BottomRight:
                    result = maxValue - labelWidth - 3;
                    break;
            }

            var p0 = new Point(X1, Y1);
            var p1 = line.Position;

            // If y was clamped to the bottom edge, or to the top for any line but the 1/1 line,
            // the label moves to where its line crosses that y and is shifted left by its width
            // plus 5 px.
            if (yPixel >= (PanelHeight - labelHeight) || (yPixel <= 0 && line.FractionValue != 1))
            {
                result = InterpolateXPoint(p0, p1, yPixel);
                result -= labelWidth + 5;
            }

            return result;
        }

        private Point GetLabelPosition(GannFanLine line, FormattedText formattedText)
        {
            // y comes first because the x placement depends on whether y was clamped.
            var y = GetLabelYPixel(line, formattedText);
            var x = GetLabelXPixel(line, formattedText, y);

            return new Point(x, y);
        }
    }
}
