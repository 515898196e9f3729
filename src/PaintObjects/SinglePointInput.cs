/*
 * Adds two brush-valued dependency properties to a single-point shape: ForeColor, which defaults
 * to black, and BackColor, which defaults to white. Both carry AffectsRender, so assigning either
 * schedules a redraw rather than a new layout pass. The class has no behaviour of its own beyond
 * these two properties.
 */
using System.Windows;
using System.Windows.Media;

namespace JalvaDor.PaintObjects
{
  public class SinglePointInput : SinglePointShape
  {
    public static readonly DependencyProperty ForeColorProperty;
    public static readonly DependencyProperty BackColorProperty;

    public Brush ForeColor
    {
      get => (Brush)this.GetValue(SinglePointInput.ForeColorProperty);
      set => this.SetValue(SinglePointInput.ForeColorProperty, value);
    }

    public Brush BackColor
    {
      get => (Brush)this.GetValue(SinglePointInput.BackColorProperty);
      set => this.SetValue(SinglePointInput.BackColorProperty, value);
    }

    public SinglePointInput()
    {
    }

    static SinglePointInput()
    {
      // Registration happens once per type in the static constructor, before any instance reads
      // the properties.
      SinglePointInput.ForeColorProperty = DependencyProperty.Register(nameof (ForeColor), typeof (Brush), typeof (SinglePointInput), new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.AffectsRender));
      SinglePointInput.BackColorProperty = DependencyProperty.Register(nameof (BackColor), typeof (Brush), typeof (SinglePointInput), new FrameworkPropertyMetadata(Brushes.White, FrameworkPropertyMetadataOptions.AffectsRender));
    }
  }
}
