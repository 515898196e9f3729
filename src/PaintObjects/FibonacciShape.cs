/*
 * Base for Fibonacci drawing shapes: it keeps an observable collection of levels, computes a
 * level's price by interpolating between two prices, and draws a text label for each active level.
 * ShowLabelsPricePercentage drives the drawing. For every active line it builds the label text
 * from the price, the percentage or both. It then asks GetLabelPosition for a point, which
 * combines GetLabelXPixel and GetLabelYPixel. The x coordinate depends only on the shape's
 * horizontal extent (X1, X2) and CrossPosition. The y coordinate depends on the line's own
 * position, the shape height and CrossPosition.
 */
namespace JalvaDor.PaintObjects
{
    using JalvaDor.Controls;
    using JalvaDor.Extensions;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>Represents the base object for Fibonacci shapes.</summary>
    public class FibonacciShape : GeometryPolyline
    {
        /// <summary>Gets the active lines.</summary>
        /// <value>The active lines.</value>
        public virtual List<FibonacciLine> ActiveLines
        {
            get
            {
                // The filter runs again on every read, so the result follows the current Active
                // flags. Adding to or removing from the returned list leaves Lines unchanged.
                return Lines.Where(line => line.Active).ToList();
            }
        }

        /// <summary>A level's label with both its price and its percentage.</summary>
        protected const string LabelFormatStringPricePercentage = "{0} ({1:0.0%})";

        /// <summary>A level's label with its percentage.</summary>
        protected const string LabelFormatStringPercentage = "0.0%";

        /// <summary>Gives <paramref name="pen"/> the level's dash style.</summary>
        protected static void SetLinePen(Pen pen, DashStyle dashStyle)
        {
            pen.DashStyle = dashStyle;
        }

        /// <summary>The Fibonacci lines.</summary>
        [CLSCompliant(false)]
        protected ObservableCollection<FibonacciLine> _lines = new ObservableCollection<FibonacciLine>();

        /// <summary>Initializes a new instance of the <see cref="FibonacciShape"/> class.</summary>
        public FibonacciShape()
            : base()
        {
            LineType = LineType.Horizontal;
        }

        /// <summary>Gets the label x pixel.</summary>
        /// <param name="width">The width.</param>
        /// <returns>The label x pixel.</returns>
        protected virtual double GetLabelXPixel(double width)
        {
            double xMin = 0;
            double xMax = 0;
            double labelXPixel = 0;

            // X1 and X2 may come in either order, so they are sorted into left and right edges.
            // When they are equal, both branches give the same values.
            if (X2 > X1)
            {
                xMax = X2;
                xMin = X1;
            }
            else
            {
                xMax = X1;
                xMin = X2;
            }

            // Any CrossPosition outside these four cases leaves the label at x = 0.
            switch (CrossPosition)
            {
                case CrossPosition.TopLeft:
                case CrossPosition.BottomLeft:
                    // The label is inset 3 pixels from the chosen edge. With X1 = 200, X2 = 50 and
                    // a width of 40, a left position gives 53 and a right position gives 200 - 40
                    // - 3 = 157.
                    labelXPixel = xMin + 3;
                    break;
                case CrossPosition.TopRight:
                case CrossPosition.BottomRight:
                    labelXPixel = xMax - width - 3;
                    break;
            }

            return labelXPixel;
        }

        /// <summary>Gets the label y pixel.</summary>
        /// <param name="yPixel">The y pixel.</param>
        /// <param name="height">The height.</param>
        /// <returns>The label y pixel.</returns>
        protected virtual double GetLabelYPixel(double yPixel, double height)
        {
            double labelYPixel = 0;

            switch (CrossPosition)
            {
                case CrossPosition.TopLeft:
                case CrossPosition.TopRight:
                    // The label's top edge is placed so that its whole height sits above the line
                    // plus the shape height. With yPixel 100, shape height 4 and text height 12,
                    // this gives 84.
                    labelYPixel = yPixel - this.GetShapeHeight() - height;
                    break;
                case CrossPosition.BottomLeft:
                case CrossPosition.BottomRight:
                    // For bottom positions the label starts one shape height below the line. Any
                    // other CrossPosition leaves y at 0.
                    labelYPixel = yPixel + this.GetShapeHeight();
                    break;
            }

            return labelYPixel;
        }

        /// <summary>Gets the label position.</summary>
        /// <param name="line">The line.</param>
        /// <param name="formattedText">The formatted text.</param>
        /// <returns>A System.Windows.Point.</returns>
        protected virtual Point GetLabelPosition(FibonacciLine line, FormattedText formattedText)
        {
            // Every label gets the same x; only y changes from line to line.
            double labelXPixel = GetLabelXPixel(formattedText.Width);

            double labelYPixel = GetLabelYPixel(line.Position.Y, formattedText.Height);

            return new Point(labelXPixel, labelYPixel);
        }

        /// <summary>Shows the labels price percentage.</summary>
        /// <param name="drawingContext">The drawing context.</param>
        protected virtual void ShowLabelsPricePercentage(DrawingContext drawingContext)
        {
            // With neither flag set, no label is drawn at all.
            if (VisiblePrice || VisibleReference)
            {
                string strOut = string.Empty;

                FormattedText formattedText = default(FormattedText);

                foreach (FibonacciLine line in ActiveLines)
                {
                    if (VisibleReference && VisiblePrice)
                    {
                        strOut = FormatDefinition.GetFormattedValue(line.Price, DisplayFormatType, FormatPrice);
                        // With price text "1.2345" and percentage 0.618, the label reads "1.2345
                        // (61.8%)".
                        formattedText = GetFormattedText(LabelFormatStringPricePercentage, strOut, line.Percentage);
                    }
                    else
                    {
                        // When only one flag is set, exactly one of the two branches below assigns
                        // formattedText before it is drawn.
                        if (VisibleReference)
                        {
                            // A percentage of 0.382 is shown as "38.2%".
                            formattedText = GetFormattedText(line.Percentage.ToString(LabelFormatStringPercentage));
                        }

                        if (VisiblePrice)
                        {
                            strOut = FormatDefinition.GetFormattedValue(line.Price, DisplayFormatType, FormatPrice);
                            formattedText = GetFormattedText(strOut);
                        }
                    }

                    drawingContext.DrawText(formattedText, GetLabelPosition(line, formattedText));
                }
            }
        }

        /// <summary>Calculates the fibonacci.</summary>
        /// <param name="initial">The initial.</param>
        /// <param name="final">The final.</param>
        /// <param name="percentage">The percentage.</param>
        /// <returns>A System.Double.</returns>
        protected double CalculateFibonacci(double initial, double final, double percentage)
        {
            // Linear interpolation starting from final and moving toward initial: a percentage of
            // 0 gives final and 1 gives initial. With initial 100, final 200 and 0.618, the result
            // is 200 + (-100 × 0.618) = 138.2.
            double fibonacci = final + ((initial - final) * percentage);

            // A NaN or infinite result falls back to initial, or to final when initial is itself
            // NaN.
            if (Double.IsNaN(fibonacci) || Double.IsNegativeInfinity(fibonacci) || Double.IsPositiveInfinity(fibonacci))
            {
                fibonacci = initial;

                if (Double.IsNaN(fibonacci))
                {
                    fibonacci = final;
                }
            }

            return fibonacci;
        }

        protected override Geometry DefiningGeometry
        {
            get
            {
                return null;
            }
        }

        public ObservableCollection<FibonacciLine> Lines
        {
            get
            {
                return _lines;
            }
            set
            {
                // Replacing the collection also changes what ActiveLines reads, because
                // ActiveLines goes through this property.
                _lines = value;
            }
        }
    }
}
