/*
 * Draws a fan of speed lines that all start at the anchor point (X1, Y1) and end at X2, each at a
 * price between StartPrice and EndPrice set by its SpeedLine's FractionValue. The DefiningGeometry
 * getter computes every line's Price and end Position, stores them on the SpeedLine objects and
 * builds one open figure per line. OnRender draws the base shape and then the labels, which read
 * those stored Price and Position values, so labels show the results of the most recent geometry
 * pass.
 */
namespace JalvaDor.PaintObjects
{
   using System;
   using System.Windows;
   using System.Windows.Media;
   using System.Xml.Serialization;
   using JalvaDor;
   using JalvaDor.Controls;
   using JalvaDor.LineStudies;

   public class SpeedPolyline : GeometryPolyline
   {
      #region Data Members
      /// <summary>
      /// Lines Collection
      /// </summary>
      [CLSCompliant(false)]
      protected System.Collections.ObjectModel.ObservableCollection<SpeedLine> _lines = new System.Collections.ObjectModel.ObservableCollection<SpeedLine>();
      #endregion

      /// <summary>
      /// Initializes a new instance of the <see cref="SpeedPolyline"/> class.
      /// </summary>
      public SpeedPolyline()
      {
         this.SnapsToDevicePixels = true;

         // Default fan of four lines; the last, with fraction 1.0, ends exactly at EndPrice.
         Lines.Add(new SpeedLine("1/3", 1.0 / 3.0));
         Lines.Add(new SpeedLine("1/2", 1.0 / 2.0));
         Lines.Add(new SpeedLine("2/3", 2.0 / 3.0));
         Lines.Add(new SpeedLine("3/3", 1.0 / 1.0));
         LineType = LineType.Inclined;
      }

      #region Overrided Properties
      /// <summary>
      /// Defining Geometry for the Polyline
      /// </summary>
      protected override System.Windows.Media.Geometry DefiningGeometry
      {
         get
         {
            // The same StreamGeometry is cleared and refilled on every read, so figures from
            // earlier passes do not pile up.
            _geometry.Clear();

            double lastYPixel = 0;

            // The getter writes the rounded prices back to StartPrice and EndPrice, so reading the
            // geometry changes those properties.
            StartPrice = StartPrice.RoundTo(ScalePrecision);
            EndPrice = EndPrice.RoundTo(ScalePrecision);

            using (StreamGeometryContext sgc = _geometry.Open())
            {
               foreach (SpeedLine line in this.Lines)
               {
                  // For example, StartPrice 100, EndPrice 130 and fraction 1/3 give 100 + 30 × 1/3
                  // = 110.
                  line.Price = CalculateSpeedLine(StartPrice, EndPrice, line.FractionValue);
                  lastYPixel = GetYPixel(line.Price);

                  Point startPoint = new Point(X1, Y1);
                  Point endPoint = new Point(X2, lastYPixel);

                  // Position keeps the end point from before PrepareForDrawing, and
                  // GetLabelPosition later takes its Y for label placement.
                  line.Position = endPoint;
                  PrepareForDrawing(ref startPoint, ref endPoint);

                  // Each line is its own open figure, filled flag set but not closed, and its one
                  // segment is stroked.
                  sgc.BeginFigure(startPoint, true, false);
                  sgc.LineTo(endPoint, true, false);
               }
            }

            return _geometry;
         }
      }

      /// <summary>
      /// Gets or sets the lines.
      /// </summary>
      /// <value>The lines.</value>
      public System.Collections.ObjectModel.ObservableCollection<SpeedLine> Lines
      {
         get
         {
            return this._lines;
         }
         set
         {
            // Swapping the collection takes effect the next time the geometry is read.
            this._lines = value;
         }
      }
      #endregion

      #region Overrided Methods
      /// <summary>
      /// Draws the shape in a custom manner.
      /// </summary>
      /// <param name="drawingContext">The drawing instructions for a shape.</param>
      protected override void OnRender(DrawingContext drawingContext)
      {
         base.OnRender(drawingContext);
         
         // show labels
         ShowLabels(drawingContext);
      }
      #endregion

      #region Virtual Methods
      /// <summary>
      /// Shows the labels.
      /// </summary>
      /// <param name="drawingContext">The drawing context.</param>
      protected virtual void ShowLabels(DrawingContext drawingContext)
      {
         // With neither reference nor price labels visible, nothing is drawn.
         if (!this.VisibleReference && !this.VisiblePrice)
            return;

         FormattedText defaultFormattedText = null;

         if (this.VisiblePrice)
         {
            string defaultLabel = FormatDefinition.GetFormattedValue(this.StartPrice, this.DisplayFormatType, FormatPrice);

            defaultFormattedText = this.GetFormattedText(defaultLabel);

            double defaultXPixel = 0;
            double defaultYPixel = 0;
            // When the fan runs to the right, the start price is right-aligned just left of the
            // anchor and 5 pixels lower; otherwise it sits at the anchor.
            if (X2 > X1)
            {
               defaultXPixel = X1 - defaultFormattedText.WidthIncludingTrailingWhitespace;
               defaultYPixel = Y1 + 5;
            }
            else
            {
               defaultXPixel = X1;
               defaultYPixel = Y1;
            }

            drawingContext.DrawText(defaultFormattedText, new Point(defaultXPixel, defaultYPixel));
         }

         FormattedText formattedText;
         string label;
         foreach (SpeedLine line in this.Lines)
         {
            // display label
            if (VisibleReference)
            {
               // With both flags on the text is like "1/2  115.00"; with only the reference flag
               // it is the fraction label and two spaces; with only the price flag it is the price
               // alone.
               if (this.VisiblePrice)
                  label = FormatDefinition.GetFormattedValue(line.Price, this.DisplayFormatType, FormatPrice);
               else
                  label = string.Empty;

               formattedText = GetFormattedText(line.FractionLabel + "  " + label);
            }
            else
            {
               label = FormatDefinition.GetFormattedValue(line.Price, this.DisplayFormatType, FormatPrice);
               formattedText = this.GetFormattedText(string.Empty + label);
            }

            drawingContext.DrawText(formattedText, GetLabelPosition(line, formattedText));
         }
      }
      #endregion

      #region Methods

      /// <summary>
      /// Gets the label X pixel.
      /// </summary>
      /// <param name="width">The width.</param>
      /// <returns>X pixel</returns>
      protected double GetLabelXPixel(double width)
      {
         double x1 = 0;
         double x2 = 0;
         double xPixel = 0;

         // x1 becomes the left edge and x2 the right edge, whatever direction the fan was drawn
         // in.
         if (X2 > X1)
         {
            x2 = this.X2;
            x1 = this.X1;
         }
         else
         {
            x1 = this.X2;
            x2 = this.X1;
         }

         // Left positions place the label 3 pixels inside the left edge; right positions
         // right-align it 3 pixels inside the right edge; any other value leaves 0.
         switch (this.CrossPosition)
         {
            case CrossPosition.TopLeft:
               xPixel = x1 + 3; // Empty space plus font margin width
               break;
            case CrossPosition.TopRight:
               xPixel = x2 - width - 3; // Empty space plus font margin width
               break;
            case CrossPosition.BottomLeft:
               xPixel = x1 + 3; // Empty space plus font margin width
               break;
            case CrossPosition.BottomRight:
               xPixel = x2 - width - 3; // Empty space plus font margin width
               break;
            default:
               break;
         }

         return xPixel;
      }

      private double CalculateSpeedLine(double initial, double final, double proportion)
      {
         // Linear interpolation between the two prices; a NaN result falls back to the start price
         // and an infinite one to the end price.
         double result = initial + (final - initial) * proportion;

         if (double.IsNaN(result))
            result = initial;

         if (double.IsInfinity(result))
            result = final;

         return result;
      }

      private double GetLabelYPixel(double yPixel, double height)
      {
         double yAxis = 0f;
         // Left positions put the label above the line end, shifted up by the center offset and by
         // the given height; right positions put it below, shifted down by the offset. Any other
         // value returns 0.
         switch (this.CrossPosition)
         {
            case CrossPosition.TopLeft:
               yAxis = yPixel - AxesHelper.GetCenterOffset(this) - height;
               break;
            case CrossPosition.TopRight:
               yAxis = yPixel + AxesHelper.GetCenterOffset(this);
               break;
            case CrossPosition.BottomLeft:
               yAxis = yPixel - AxesHelper.GetCenterOffset(this) - height;
               break;
            case CrossPosition.BottomRight:
               yAxis = yPixel + AxesHelper.GetCenterOffset(this);
               break;
            default:
               break;
         }

         return yAxis;
      }

      private Point GetLabelPosition(SpeedLine line, FormattedText formattedText)
      {
         Point point = new Point();

         point.X = GetLabelXPixel(formattedText.WidthIncludingTrailingWhitespace);
         // The text's Baseline, not its full height, is passed as the height used to lift labels
         // above the line.
         point.Y = GetLabelYPixel(line.Position.Y, formattedText.Baseline);

         return point;
      }
      #endregion
   }
}
