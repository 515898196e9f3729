/*
 * Hosts one DrawingFigure as the only child visual of an abstract multi-point shape. The figure is
 * kept in a VisualCollection owned by the shape and exposed to WPF through the VisualChildrenCount
 * and GetVisualChild overrides. Three dependency properties, IsHitTestVisibleChild, OpacityChild
 * and FillChild, are registered with AffectsMeasure, so setting any of them invalidates the
 * shape's measure pass.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace JalvaDor.PaintObjects
{
  public abstract class FigureShape : MultiPointShape
  {
    public static readonly DependencyProperty IsHitTestVisibleChildProperty;
    public static readonly DependencyProperty OpacityChildProperty;
    public static readonly DependencyProperty FillChildProperty;
    [CLSCompliant(false)]
    protected VisualCollection _children;
    [CLSCompliant(false)]
    protected DrawingFigure _drawingFigure;

    protected override int VisualChildrenCount => this._children.Count;

    public bool IsHitTestVisibleChild
    {
      get => (bool)this.GetValue(FigureShape.IsHitTestVisibleChildProperty);
      set => this.SetValue(FigureShape.IsHitTestVisibleChildProperty, value);
    }

    public double OpacityChild
    {
      get => (double)this.GetValue(FigureShape.OpacityChildProperty);
      set => this.SetValue(FigureShape.OpacityChildProperty, value);
    }

    public Brush FillChild
    {
      get => (Brush)this.GetValue(FigureShape.FillChildProperty);
      set => this.SetValue(FigureShape.FillChildProperty, value);
    }

    public FigureShape()
    {
      this._geometry = new StreamGeometry();
      this._drawingFigure = new DrawingFigure();
      // Passing this makes the shape the visual parent of whatever is added. The collection must
      // exist before WPF queries VisualChildrenCount, which reads it directly.
      this._children = new VisualCollection(this);
      this._children.Add(this._drawingFigure);
    }

    protected override Visual GetVisualChild(int index)
    {
      // With the single child added by the constructor, only index 0 is valid, so index 1 or -1
      // throws.
      if (index < 0 || index >= this._children.Count)
        throw new ArgumentOutOfRangeException();
      return this._children[index];
    }

    static FigureShape()
    {
      // Defaults are false, 1.0 and a transparent brush.
      FigureShape.IsHitTestVisibleChildProperty = DependencyProperty.Register(nameof (IsHitTestVisibleChild), typeof (bool), typeof (FigureShape), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsMeasure));
      FigureShape.OpacityChildProperty = DependencyProperty.Register(nameof (OpacityChild), typeof (double), typeof (FigureShape), new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsMeasure));
      FigureShape.FillChildProperty = DependencyProperty.Register(nameof (FillChild), typeof (Brush), typeof (FigureShape), new FrameworkPropertyMetadata(Brushes.Transparent, FrameworkPropertyMetadataOptions.AffectsMeasure));
    }
  }
}
