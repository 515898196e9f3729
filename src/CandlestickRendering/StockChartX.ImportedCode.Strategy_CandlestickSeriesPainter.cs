/*
 * Draws an OHLC series as candlesticks: each candle's body and wick become rectangles in one
 * VisualHost layered on the chart's drawing canvas, and unfilled price gaps in the visible range
 * get labels. Paint fetches the open, high, low and close series from the parent chart and stops
 * if any is missing, empty or synthetic. It then resolves up and down colours and hands the four
 * series to DrawCandles. DrawCandles builds the host and its style configs on first use, resizes
 * them on later calls, sets brushes, computes a scale ratio for superposed series, adds the
 * rectangles and scans backward for gaps. RemovePaint detaches and disposes the host, so the next
 * draw rebuilds everything, and SetIsActive passes the ratio from the last draw to the panel
 * overlay.
 */
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JalvaDor;
using JalvaDor.Controls;

namespace CandlestickRendering
{
   /// <summary>
   /// Keeps one visual host per painter, plus separate up and down style configs that the candle
   /// rectangles share.
   /// </summary>
   internal class CandlestickSeriesPainter : Painting.SeriesPaintBase
   {
      [MethodImpl(MethodImplOptions.NoInlining)]
      public CandlestickSeriesPainter(Series series) : base(series)
      {
      }

      /// <summary>
      /// Reports the panel series' Selectable flag, or false while no panel series is assigned.
      /// </summary>
      public bool Selectable
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get
         {
            if (_Panel != null)
            {
               return this._Panel.Selectable;
            }
            return false;
         }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public bool GetIsActive()
      {
         return this._isActive;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void SetIsActive(bool value)
      {
         // Repeated sets with the same value return early, so the overlay is shown or hidden only
         // when the state actually changes.
         if (value == this._isActive)
         {
            return;
         }
         this._isActive = value;
         if (this._isActive)
         {
            // The overlay receives the ratio from the most recent DrawCandles: 1.0 unless a
            // superposed series found a usable pair of values, and the field's default of 0 if no
            // draw has run yet.
            this._Panel.ShowOverlay(this.GetScaleRatio());
            return;
         }
         this._Panel.HideOverlay();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public override bool Paint()
      {
         // Volume panels have no candles, so nothing is drawn and false is returned.
         if (this._Panel.OHLCType == SeriesTypeOHLC.Volume)
         {
            return false;
         }
         // Each of the four series must exist, hold records and not be synthetic; the first
         // failure returns false before any painter state changes.
         Series openSeries = this._Panel.SChartParent.GetSeriesOHLCV(this._Panel, SeriesTypeOHLC.Open);
         if (openSeries == null || openSeries.GetCount() == 0 || openSeries.GetIsSynthetic())
         {
            return false;
         }
         Series highSeries = this._Panel.SChartParent.GetSeriesOHLCV(this._Panel, SeriesTypeOHLC.High);
         if (highSeries == null || highSeries.GetCount() == 0 || highSeries.GetIsSynthetic())
         {
            return false;
         }
         Series lowSeries = this._Panel.SChartParent.GetSeriesOHLCV(this._Panel, SeriesTypeOHLC.Low);
         if (lowSeries == null || lowSeries.GetCount() == 0 || lowSeries.GetIsSynthetic())
         {
            return false;
         }
         Series closeSeries = this._Panel.SChartParent.GetSeriesOHLCV(this._Panel, SeriesTypeOHLC.Close);
         if (closeSeries == null || closeSeries.GetCount() == 0 || closeSeries.GetIsSynthetic())
         {
            return false;
         }
         // From here on the close series is the panel series, so the colour and outline settings
         // read later come from it.
         this._Panel = closeSeries;
         closeSeries.SetMultipanel(true);
         lowSeries.SetMultipanel(true);
         highSeries.SetMultipanel(true);
         openSeries.SetMultipanel(true);
         this._chart = this._Panel.SChartParent.SChartSettings;
         // Colours set on the series take precedence over the chart-wide up and down colours.
         this._upColor = ((this._Panel.CandleUpColor != null) ? this._Panel.CandleUpColor.Value : this._chart.ChartUpColor);
         this._downColor = ((this._Panel.CandleDownColor != null) ? this._Panel.CandleDownColor.Value : this._chart.ChartDownColor);
         // The order of this array matters: DrawCandles reads index 1 as the highs and index 2 as
         // the lows for gap detection.
         return this.DrawCandles(new Series[]
         {
            openSeries,
            highSeries,
            lowSeries,
            closeSeries
         }, this._Panel);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public override void RemovePaint()
      {
         // Nothing happens when no host exists, so a second call is a no-op.
         if (this._visualHost != null)
         {
            this._Panel.SChartParent.DrawingCanvas.Children.Remove(this._visualHost);
            this._visualHost.Dispose();
            this._visualHost = null;
            // The configs are cleared together with the host, and DrawCandles recreates all of
            // them when it finds the host null.
            this._downConfig = null;
            this._upConfig = null;
            this._auxConfig = null;
         }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private double GetScaleRatio()
      {
         return this._scaleRatio;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private void SetScaleRatio(double value)
      {
         this._scaleRatio = value;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public bool DrawCandles(Series[] quotesOHLCBuilder, Series rowPanel)
      {
         // A negative first visible record means there is no visible range, so the method returns
         // false without touching the host.
         if (this._chart.GetFirstVisibleRecord() < 0)
         {
            return false;
         }
         CandleDrawingContext drawingContext = new CandleDrawingContext(this._chart.GetFirstVisibleRecord(), this._chart.LastVisibleRecord, quotesOHLCBuilder);
         if (this._visualHost == null)
         {
            // The first call creates a host at the canvas's current size, truncated to whole
            // pixels. It tags the host with this painter and places it on the candle z-layer;
            // later calls only resize the host.
            this._visualHost = new VisualHost((int)this._Panel.SChartParent.DrawingCanvas.ActualWidth, (int)this._Panel.SChartParent.DrawingCanvas.ActualHeight)
            {
               Tag = this
            };
            this._Panel.SChartParent.DrawingCanvas.Children.Add(this._visualHost);
            System.Windows.Controls.Panel.SetZIndex(this._visualHost, Layout.ZIndexLevels.CandleLayer);
            this._downConfig = new VisualHostConfig();
            this._upConfig = new VisualHostConfig();
            this._auxConfig = new VisualHostConfig();
         }
         else
         {
            this._visualHost.Resize((int)this._Panel.SChartParent.DrawingCanvas.ActualWidth, (int)this._Panel.SChartParent.DrawingCanvas.ActualHeight);
         }
         // Opens a new batch of rectangles; the batch is closed by RenderClose after the candle
         // loop.
         this._visualHost.RenderOpen(false);
         // Standard colouring builds brushes from the resolved colours; enhanced colouring instead
         // copies the brushes defined on the row series.
         if (!rowPanel.UseEnhancedColoring)
         {
            // Hollow up candles and superposed series are filled with the canvas background, so
            // their bodies look empty against the chart.
            if (this._chart.CandleUpHollow || this._Panel.IsSuperposition)
            {
               this._upConfig.Fill = this._Panel.SChartParent.DrawingCanvas.Background;
            }
            else
            {
               this._upConfig.Fill = new SolidColorBrush(this._upColor);
            }
            Brush upFill = (this._upConfig != null) ? this._upConfig.Fill : null;
            if (upFill != null)
            {
               Resources.BrushRegistry.Register(upFill);
            }
            this._downConfig.Fill = new SolidColorBrush(this._downColor);
            Resources.BrushRegistry.Register(this._downConfig.Fill);
            Brush stroke;
            // When the chart defines a down outline colour, the row series' own colour overrides
            // it. Otherwise the outline reuses the down fill colour, so down candles get a 1-pixel
            // stroke in every case.
            if (this._chart.CandleDownOutlineColor != null)
            {
               Brush brush;
               if (rowPanel.CandleDownOutlineColor != null)
               {
                  brush = new SolidColorBrush(rowPanel.CandleDownOutlineColor.Value);
               }
               else
               {
                  brush = new SolidColorBrush(this._chart.CandleDownOutlineColor.Value);
               }
               this._downConfig.StrokeThickness = 1.0;
               this._downConfig.Stroke = brush;
               Resources.BrushRegistry.Register(this._downConfig.Stroke);
            }
            else
            {
               SolidColorBrush solidColorBrush = new SolidColorBrush(this._downColor);
               Resources.BrushRegistry.Register(solidColorBrush);
               this._downConfig.StrokeThickness = 1.0;
               this._downConfig.Stroke = solidColorBrush;
            }
            // An up outline is drawn only when the chart or the row defines a colour, with the
            // row's colour winning. Otherwise the stroke thickness is 0 and up candles have no
            // visible outline.
            if (this._chart.CandleUpOutlineColor != null || rowPanel.CandleUpOutlineColor != null)
            {
               if (rowPanel.CandleUpOutlineColor != null)
               {
                  stroke = new SolidColorBrush(rowPanel.CandleUpOutlineColor.Value);
               }
               else
               {
                  stroke = new SolidColorBrush(this._chart.CandleUpOutlineColor.Value);
               }
               this._upConfig.StrokeThickness = 1.0;
               this._upConfig.Stroke = stroke;
               Resources.BrushRegistry.Register(this._upConfig.Stroke);
            }
            else
            {
               this._upConfig.StrokeThickness = 0.0;
            }
         }
         else
         {
            // Frozen copies of the row's brushes are used, and both directions share the row's
            // stroke thickness.
            this._upConfig.Stroke = (Brush)rowPanel.CandleUpStroke.GetAsFrozen();
            this._upConfig.Fill = (Brush)rowPanel.CandleUpFill.GetAsFrozen();
            this._upConfig.StrokeThickness = rowPanel.CandleStrokeThickness;
            this._downConfig.Stroke = (Brush)rowPanel.CandleDownStroke.GetAsFrozen();
            this._downConfig.Fill = (Brush)rowPanel.CandleDownFill.GetAsFrozen();
            this._downConfig.StrokeThickness = rowPanel.CandleStrokeThickness;
         }
         drawingContext.SetHalfCandleWidth(this._chart.ZoomLevel.HalfCandle);
         // The ratio is reset on every draw, so a series that is not superposed, or one with no
         // matching record, keeps 1.0.
         this.SetScaleRatio(1.0);
         if (rowPanel.IsSuperposition)
         {
            // The base is the first series in the same panel that has VarietyInfo and is not
            // superposed; if none exists, the ratio stays 1.0.
            Series series = rowPanel.Panel.AllSeriesCollection.FirstOrDefault((Series s) => s.VarietyInfo != null && !s.IsSuperposition);
            if (series != null)
            {
               double baseValue = 0.0;
               double value = 0.0;
               // Scans from the first visible record for the first record where both the overlay
               // and main values are non-zero and takes their ratio. For example, an overlay value
               // of 50 against a main value of 200 gives a ratio of 0.25. Records with a zero or
               // missing main value are skipped.
               for (int i = this._chart.GetFirstVisibleRecord(); i < this._chart.RecordCount; i++)
               {
                  double? point = rowPanel[i].Value;
                  value = ((point != null) ? point.GetValueOrDefault() : 0.0);
                  point = series[i].Value;
                  baseValue = ((point != null) ? point.GetValueOrDefault() : 0.0);
                  if (0.0 != value && 0.0 != baseValue)
                  {
                     this.SetScaleRatio(value / baseValue);
                     drawingContext.ScaleRatio = this.GetScaleRatio();
                     break;
                  }
               }
            }
         }
         // Each candle adds up to two rectangles, a body and a wick, each styled by its own
         // direction; a null part is skipped. Rect(Point, Point) spans both corners whichever
         // corner comes first.
         foreach (CandleShapePair candle in drawingContext.GetCandles())
         {
            if (candle.GetBody() != null)
            {
               VisualHostConfig drawingVisual = (candle.GetBody().Direction == CandleDirection.Up) ? this._upConfig : this._downConfig;
               Rect rect = new Rect(new Point(candle.GetBody().X1, candle.GetBody().Y1), new Point(candle.GetBody().X2, candle.GetBody().Y2));
               this._visualHost.Add(drawingVisual, rect);
            }
            if (candle.GetWick() != null)
            {
               VisualHostConfig drawingVisual2 = (candle.GetWick().Direction == CandleDirection.Up) ? this._upConfig : this._downConfig;
               Rect rect2 = new Rect(new Point(candle.GetWick().X1, candle.GetWick().Y1), new Point(candle.GetWick().X2, candle.GetWick().Y2));
               this._visualHost.Add(drawingVisual2, rect2);
            }
         }
         this._visualHost.RenderClose();
         // The gap scan runs only when gaps are enabled, at least two records are visible and the
         // series is not superposed.
         if (this._chart.ShowGap && this._chart.LastVisibleRecord >= 2 && !rowPanel.IsSuperposition)
         {
            Series high = quotesOHLCBuilder[1];
            Series low = quotesOHLCBuilder[2];
            // The scan walks backward, so "previous" always holds the record after j in time; it
            // starts at the next-to-last visible record.
            double? previousHigh = high[this._chart.LastVisibleRecord - 1].Value;
            double? previousLow = low[this._chart.LastVisibleRecord - 1].Value;
            int gapCount = 0;
            for (int j = this._chart.LastVisibleRecord - 2; j >= this._chart.GetFirstVisibleRecord(); j--)
            {
               double? currentHigh = high[j].Value;
               double? currentLow = low[j].Value;
               // A gap down means the next record's low is above this record's high. A label is
               // placed only if the lowest low from j+1 through the last record still stays above
               // that high, meaning the gap was never filled. Example: a high of 10 at j and later
               // lows of 12, 11 and 13 give a lowest low of 11, so the label spans 10 to 11.
               if (previousLow != null && currentHigh != null && previousLow.GetValueOrDefault() > currentHigh.GetValueOrDefault())
               {
                  double lowestLow = this._chart.GetMinValue(low, j + 1, this._chart.RecordCount, false, false);
                  if (currentHigh != null && lowestLow > currentHigh.GetValueOrDefault())
                  {
                     Annotations.ChartLabel label = this._Panel.SChartParent.CreateLabel();
                     // The label spans horizontally from record j's pixel to the next record's
                     // pixel and vertically between the two prices that bound the gap.
                     double x1 = this._chart.GetXPixel(j - this._chart.GetFirstVisibleRecord(), true);
                     double x2 = this._chart.GetXPixel(j - this._chart.GetFirstVisibleRecord() + 1, true);
                     double y1 = this._Panel.SChartParent.GetY(lowestLow);
                     double y2 = this._Panel.SChartParent.GetY(currentHigh.Value);
                     string toolTip = string.Format(Labels.LabelFormats.GetString(26238), currentHigh, lowestLow);
                     this._Panel.SChartParent.PlaceGapLabel(label, x1, x2, y1, y2, toolTip, true);
                     gapCount++;
                  }
               }
               else if (previousHigh != null && currentLow != null && previousHigh.GetValueOrDefault() < currentLow.GetValueOrDefault())
               {
                  double highestHigh = this._chart.GetMaxValue(high, j + 1, this._chart.RecordCount, false, false);
                  if (currentLow != null && highestHigh < currentLow.GetValueOrDefault())
                  {
                     Annotations.ChartLabel label2 = this._Panel.SChartParent.CreateLabel();
                     double x1 = this._chart.GetXPixel(j - this._chart.GetFirstVisibleRecord(), true);
                     double x2 = this._chart.GetXPixel(j - this._chart.GetFirstVisibleRecord() + 1, true);
                     double y1 = this._Panel.SChartParent.GetY(currentLow.Value);
                     double y2 = this._Panel.SChartParent.GetY(highestHigh);
                     string toolTip2 = string.Format(Labels.LabelFormats.GetString(26238), currentLow, highestHigh);
                     this._Panel.SChartParent.PlaceGapLabel(label2, x1, x2, y1, y2, toolTip2, false);
                     gapCount++;
                  }
               }
               // Shifts the window one record back for the next comparison.
               previousHigh = currentHigh;
               previousLow = currentLow;
               // Stops once MaxGaps labels are placed; because the scan runs backward, these are
               // the most recent gaps. A MaxGaps of 0 or less ends the loop after its first
               // record.
               if (gapCount >= this._chart.MaxGaps)
               {
                  break;
               }
            }
         }
         // Returns true once candles are drawn, whether or not any gaps were labelled.
         return true;
      }

      private Color _upColor;

      private Color _downColor;

      /// <summary>
      /// Created by DrawCandles and released by RemovePaint; while it exists, it is a child of the
      /// chart's drawing canvas.
      /// </summary>
      private VisualHost _visualHost;

      /// <summary>
      /// The down and up configs are shared by every down and up rectangle; their brushes are
      /// reassigned on each draw.
      /// </summary>
      private VisualHostConfig _downConfig;

      private VisualHostConfig _upConfig;

      private VisualHostConfig _auxConfig;

      private StockChartX _chart;

      private bool _isActive;

      /// <summary>
      /// Ratio of the superposed series to its base series, recomputed on each draw and read by
      /// SetIsActive.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private double _scaleRatio;
   }
}
