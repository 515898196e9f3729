/*
 * Draws a faint caption of the main symbol code and short period description, centred on a chart
 * panel's root canvas and sized to three quarters of its width. Paint creates a Viewbox wrapping a
 * TextBlock on first use and adds it to the canvas, then updates text, style and layout in that
 * order. Each step compares against cached last values and skips work when nothing changed. Clear
 * removes the Viewbox and calls Reset, so the next Paint rebuilds it and reapplies every step.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using AE.BroadcastNext.Core;
using JalvaDor.Chart;

namespace JalvaDor.PaintObjects
{
  internal sealed class SymbolWatermark
  {
    private const double Opacity = 0.05;
    private const double WidthPercentProportion = 0.75;
    private string _lastPeriod;
    private Size _lastCanvasSize;
    private Size _lastViewBoxSize;
    private Brush _lastForeground;
    private Viewbox _decorator;
    private TextBlock _textBlock;
    private int _zIndex;
    private string _lastSymbol;

    public SymbolWatermark()
    {
      Reset();
    }

    public void Clear(ChartPanel target)
    {
      if (_decorator == null)
        return;

      target._rootCanvas.Children.Remove(_decorator);
      _decorator.Child = null;
      _decorator = null;
      _textBlock = null;

      Reset();
    }

    public void Paint(ChartPanel target)
    {
      if (_decorator == null)
      {
        _textBlock = new TextBlock().ChangeFontSize(14).ChangeFontFamilyTo("Tahoma");
        _decorator = new Viewbox().ChangeStretchDirection(StretchDirection.Both).SetContent(_textBlock);
        target._rootCanvas.Children.Add(_decorator);
      }

      SetText(target);
      SetStyle(target);
      Arrange(target);
    }

    private void Reset()
    {
      _lastForeground = null;
      _zIndex = 0;
      _lastSymbol = string.Empty;
      _lastPeriod = string.Empty;
      _lastCanvasSize = Size.Empty;
      _lastViewBoxSize = Size.Empty;
    }

    private void SetStyle(ChartPanel target)
    {
      var newColor = target.Chart.FontForeground;
      // Brushes are compared by their string form rather than by reference, so a new brush whose
      // ToString matches leaves the text unchanged.
      if (_lastForeground == null || _lastForeground.ToString() != newColor.ToString())
      {
        _textBlock.ChangeForegroundColorTo(newColor);
        _lastForeground = newColor;
      }

      // Reapplied on every call, including when the colour was left unchanged above.
      _textBlock.Foreground.ChangeOpacityTo(Opacity);

      // Histogram series move the caption to the overlay layer instead of the normal watermark
      // layer.
      int zIndex = Utils.IsHistogram(target.Chart.SeriesTypeSelected)
                   ? ZIndexConstants.SymbolWatermarkOverlay
                   : ZIndexConstants.SymbolWatermark;

      if (_zIndex == zIndex)
        return;

      Panel.SetZIndex(_textBlock, zIndex);
      Panel.SetZIndex(_decorator, zIndex);
      _zIndex = zIndex;
    }

    private void SetText(ChartPanel chartPanel)
    {
      var periodString = chartPanel.Chart.PeriodInfo.GetShortDescription();
      var symbolString = chartPanel.Chart.MainSymbol.Code;

      if (_lastSymbol == symbolString && _lastPeriod == periodString)
        return;

      _lastSymbol = symbolString;
      _lastPeriod = periodString;

      _textBlock.Text = "{0} {1}".Fmt(chartPanel.Chart.MainSymbol.Code, chartPanel.Chart.PeriodInfo.GetShortDescription());
    }

    private void Arrange(ChartPanel target) 
    {
      Size newCanvasSize = new Size(target._rootCanvas.GetWidth(), target._rootCanvas.GetHeight());
      Size newViewBoxSize = new Size(_decorator.GetWidth(), _decorator.GetHeight());

      // Layout is skipped only when both the canvas size and the Viewbox size match the cached
      // values.
      if (_lastCanvasSize == newCanvasSize && _lastViewBoxSize == newViewBoxSize)
        return;

      _lastCanvasSize = newCanvasSize;

      double widthProportion = newCanvasSize.Width * WidthPercentProportion;
      
      if (_decorator.GetWidth() != widthProportion)
      {
        _decorator.CalcWidth(widthProportion); 
        _decorator.CalcWidthIfAutoOrValueIfNot();
      }

      // Example: a canvas 800 wide gives a width of 600 and a left offset of (800 - 600) / 2 =
      // 100.
      double left = (newCanvasSize.Width - widthProportion) / 2;
      Canvas.SetLeft(_decorator, left);

      double top = (newCanvasSize.Height - _decorator.ActualHeight) / 2;
      Canvas.SetTop(_decorator, top);

      // Stores the target width rather than the measured width, so the next call detects any
      // difference between them.
      _lastViewBoxSize = new Size(widthProportion, _decorator.ActualHeight);
    }
  }
}
