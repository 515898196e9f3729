/*
 * Anchors a shape at a single point (X, Y) and carries price and date label text with visibility
 * flags, all as dependency properties marked AffectsRender. CreateFormattedText builds label text
 * in the shape's font and stroke brush. The three GetLabelPosition overloads turn a requested side
 * or corner into the top-left point at which to draw that text. Callers pass the FormattedText
 * they created so the offsets can include its width or height, and a null text counts as zero
 * size.
 */
using System.Threading;
using System.Windows;
using System.Windows.Media;

namespace JalvaDor.PaintObjects
{
  public abstract class SinglePointShape : BaseShape
  {
    public static readonly DependencyProperty XProperty;
    public static readonly DependencyProperty YProperty;
    public static readonly DependencyProperty PriceFormattedProperty;
    public static readonly DependencyProperty PriceVisibleProperty;
    public static readonly DependencyProperty DateFormattedProperty;
    public static readonly DependencyProperty DateVisibleProperty;

    public double X
    {
      get => (double)this.GetValue(SinglePointShape.XProperty);
      set => this.SetValue(SinglePointShape.XProperty, value);
    }

    public double Y
    {
      get => (double)this.GetValue(SinglePointShape.YProperty);
      set => this.SetValue(SinglePointShape.YProperty, value);
    }

    public string PriceFormatted
    {
      get => (string)this.GetValue(SinglePointShape.PriceFormattedProperty);
      set => this.SetValue(SinglePointShape.PriceFormattedProperty, value);
    }

    public bool PriceVisible
    {
      get => (bool)this.GetValue(SinglePointShape.PriceVisibleProperty);
      set => this.SetValue(SinglePointShape.PriceVisibleProperty, value);
    }

    public string DateFormatted
    {
      get => (string)this.GetValue(SinglePointShape.DateFormattedProperty);
      set => this.SetValue(SinglePointShape.DateFormattedProperty, value);
    }

    public bool DateVisible
    {
      get => (bool)this.GetValue(SinglePointShape.DateVisibleProperty);
      set => this.SetValue(SinglePointShape.DateVisibleProperty, value);
    }

    protected SinglePointShape()
    {
    }

    public virtual FormattedText CreateFormattedText(string text)
    {
      return new FormattedText(text, Thread.CurrentThread.CurrentUICulture, FlowDirection.LeftToRight, new Typeface(this.FontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal), (double) this.FontSize, this.Stroke);
    }

    public virtual Point GetLabelPosition(HorizontalPosition horizontalPosition, FormattedText formattedText)
    {
      // A position that matches neither branch falls through and returns this default (0, 0).
      Point point = new Point();
      if (horizontalPosition == HorizontalPosition.Bottom)
        return new Point(this.X + 7.0, this.Y + this.StrokeThickness);
      if (horizontalPosition == HorizontalPosition.Top)
      {
        // Top lifts the text by its own height so its bottom edge sits one stroke thickness above
        // the anchor. For X=100, Y=50, StrokeThickness=2 and height 14, the result is (107, 34).
        double height = formattedText != null ? formattedText.Height : 0.0;
        point = new Point(this.X + 7.0, this.Y - this.StrokeThickness - height);
      }
      return point;
    }

    public virtual Point GetLabelPosition(VerticalPosition verticalPosition, FormattedText formattedText)
    {
      Point point = new Point();
      if (verticalPosition == VerticalPosition.Left)
      {
        double width = formattedText != null ? formattedText.Width : 0.0;
        // Left places the text's right edge a stroke thickness plus 2 to the left of X. For X=100,
        // StrokeThickness=2 and width 30, x is 66, and y is Y+8 for both sides.
        point = new Point(this.X - this.StrokeThickness - width - 2.0, this.Y + 8.0);
      }
      else if (verticalPosition == VerticalPosition.Right)
      {
        point = new Point(this.X + this.StrokeThickness + 2.0, this.Y + 8.0);
      }
      return point;
    }

    public virtual Point GetLabelPosition(CrossPosition crossPosition, FormattedText formattedText)
    {
      double x = 0.0;
      double y = 0.0;
      double height = 0.0;
      double width = 0.0;
      if (formattedText != null)
      {
        height = formattedText.Height;
        width = formattedText.Width;
      }
      // Left corners subtract the text width and top corners subtract the text height, so the text
      // lies wholly in the chosen quadrant. TopLeft with X=100, Y=50, StrokeThickness=2, width 30
      // and height 14 gives (66, 34), and any other value returns (0, 0).
      switch (crossPosition)
      {
        case CrossPosition.TopLeft:
          x = this.X - this.StrokeThickness - width - 2.0;
          y = this.Y - this.StrokeThickness - height;
          break;
        case CrossPosition.TopRight:
          x = this.X + this.StrokeThickness + 2.0;
          y = this.Y - this.StrokeThickness - height;
          break;
        case CrossPosition.BottomLeft:
          x = this.X - this.StrokeThickness - width - 2.0;
          y = this.Y + this.StrokeThickness;
          break;
        case CrossPosition.BottomRight:
          x = this.X + this.StrokeThickness + 2.0;
          y = this.Y + this.StrokeThickness;
          break;
      }
      return new Point(x, y);
    }

    static SinglePointShape()
    {
      // Defaults are 0 for the coordinates, empty strings for the labels and false for both
      // visibility flags.
      SinglePointShape.XProperty = DependencyProperty.Register(nameof (X), typeof (double), typeof (SinglePointShape), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));
      SinglePointShape.YProperty = DependencyProperty.Register(nameof (Y), typeof (double), typeof (SinglePointShape), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));
      SinglePointShape.PriceFormattedProperty = DependencyProperty.Register(nameof (PriceFormatted), typeof (string), typeof (SinglePointShape), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsRender));
      SinglePointShape.PriceVisibleProperty = DependencyProperty.Register(nameof (PriceVisible), typeof (bool), typeof (SinglePointShape), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
      SinglePointShape.DateFormattedProperty = DependencyProperty.Register(nameof (DateFormatted), typeof (string), typeof (SinglePointShape), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsRender));
      SinglePointShape.DateVisibleProperty = DependencyProperty.Register(nameof (DateVisible), typeof (bool), typeof (SinglePointShape), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
    }
  }
}
