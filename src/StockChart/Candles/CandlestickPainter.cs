/*
 * Paints candlesticks for one symbol. Before drawing, the Open, High, Low and Close series must
 * all exist, hold records and be visible on the canvas. Paint checks those series, resolves the up
 * and down colours and hands the four series to PaintCandles. PaintCandles keeps one VisualHost
 * across calls and sets up four drawing styles: an up body, a down body, an up wick and a down
 * wick. It takes candle geometry for the visible range from CandleIndicator and adds each candle
 * with the styles that match its direction. It then scans backwards for unfilled price gaps and
 * draws markers for them. RemovePaint takes the host down, so the next paint builds everything
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Charting.Candles;
using JalvaDor;
using Painting;

namespace StockChart.Candles
{
    /// <summary>
    /// Draws the visible records of one OHLC series as candlesticks into a VisualHost placed on the
    /// panel's root canvas. Volume series are never painted here.
    /// </summary>
    internal partial class CandlestickPainter : SeriesPainterBase
    {
        /// <summary>
        /// Created on the first PaintCandles call and reused after that. RemovePaint sets it back
        /// to null, and a null host makes the next PaintCandles create a new one.
        /// </summary>
        private JalvaDor.Controls.VisualHost host;
        /// <summary>
        /// Body style for up candles. PaintCandles fills and strokes it on every call.
        /// </summary>
        private JalvaDor.Controls.VisualHostConfig upBrushBarsContour;
        /// <summary>
        /// Body style for down candles.
        /// </summary>
        private JalvaDor.Controls.VisualHostConfig downBrushBarsContour;
        /// <summary>
        /// Wick style for up candles. Only its stroke, and in enhanced mode its thickness, is set.
        /// </summary>
        private JalvaDor.Controls.VisualHostConfig upBrushBarsInner;
        /// <summary>
        /// Wick style for down candles.
        /// </summary>
        private JalvaDor.Controls.VisualHostConfig downBrushBarsBarsVertical;
        /// <summary>
        /// Set in Paint and read throughout PaintCandles, so PaintCandles depends on Paint having
        /// run at least once.
        /// </summary>
        private JalvaDor.StockChartX stockChartX;
        /// <summary>
        /// Taken from the close series' UpColor when it has one, otherwise from the chart-wide
        /// ChartUpColor. Used only by the non-enhanced colouring path.
        /// </summary>
        private Color upColor;
        private Color downColor;
        public CandlestickPainter(Series series) : base(series) { }
        public override bool Paint()
        {
            // A volume series is rejected here, before any series is marked as painted.
            if (Source.OHLCType == SeriesTypeOHLC.Volume) return false;

            // Each of the four price series gets the same check. If any one is missing, empty or
            // hidden on the canvas, Paint returns false and none of them is marked painted.
            Series seriesOpen = Source.ChartX.GetSeries(Source.Symbol, SeriesTypeOHLC.Open);
            if (seriesOpen == null || seriesOpen.RecordCount == 0 || !seriesOpen.GetVisibilityState(SeriesVisibility.Canvas)) return false;
            Series seriesHigh = Source.ChartX.GetSeries(Source.Symbol, SeriesTypeOHLC.High);
            if (seriesHigh == null || seriesHigh.RecordCount == 0 || !seriesHigh.GetVisibilityState(SeriesVisibility.Canvas)) return false;
            Series seriesLow = Source.ChartX.GetSeries(Source.Symbol, SeriesTypeOHLC.Low);
            if (seriesLow == null || seriesLow.RecordCount == 0 || !seriesLow.GetVisibilityState(SeriesVisibility.Canvas)) return false;
            Series seriesClose = Source.ChartX.GetSeries(Source.Symbol, SeriesTypeOHLC.Close);
            if (seriesClose == null || seriesClose.RecordCount == 0 || !seriesClose.GetVisibilityState(SeriesVisibility.Canvas)) return false;
            // From here on Source is the close series. The later Source.Panel, colour and ChartX
            // lookups therefore all read the close series, whichever series this painter was built
            // for.
            Source = seriesClose;
            Series[] arraySeriesOHLC = new Series[] { seriesOpen, seriesHigh, seriesLow, seriesClose };
            bool flag_ret = false;
            // All four series are flagged as painted, so the painter handles the whole OHLC group
            // in one pass.
            foreach (Series ser in arraySeriesOHLC)
            {
                ser.Painted = flag_ret = true;
            }
            stockChartX = Source.ChartX;
            this.upColor = Source.UpColor != null ? Source.UpColor.Color : stockChartX.ChartUpColor;
            this.downColor = Source.DownColor != null ? Source.DownColor.Color : stockChartX.ChartDownColor;

            return PaintCandles(arraySeriesOHLC, Source);

        }

        /// <summary>
        /// Does nothing when no host exists. Otherwise it detaches and disposes the host and drops
        /// the four styles, so PaintCandles starts from scratch next time.
        /// </summary>
        public override void RemovePaint()
        {
            if (host != null)
            {
                Source.Panel.RootCanvas.Children.Remove(host);
                host.Dispose();
                host = null;

                upBrushBarsContour = null;
                downBrushBarsContour = null;
                downBrushBarsBarsVertical = null;
                upBrushBarsInner = null;
            }
        }

        /// <summary>
        /// Reset to 1 on each PaintCandles call and replaced only for an overlay series that finds
        /// a usable reference ratio.
        /// </summary>
        private double CandleWidthRatio { get; set; }

        /// <summary>
        /// seriesArray must be ordered Open, High, Low, Close, because the gap scan reads High at
        /// index 1 and Low at index 2. serie decides the colouring mode and whether the candles are
        /// an overlay.
        /// </summary>
        public bool PaintCandles(Series[] seriesArray, Series serie)
        {
            // A negative first visible record means there is no visible range. The method returns
            // false before touching the host.
            if (0 > stockChartX.FirstVisibleRecord) return false;
            CandleIndicator info = new CandleIndicator(stockChartX.FirstVisibleRecord, stockChartX.LastVisibleRecord, seriesArray);

            // The first call sizes the host to the root canvas's current actual size, truncated to
            // whole pixels. It tags the host with this painter and puts it on the price-style
            // z-layer.
            if (host == null)
            {
                host = new JalvaDor.Controls.VisualHost((int)Source.Panel.RootCanvas.ActualWidth,
                    (int)Source.Panel.RootCanvas.ActualHeight) { Tag = this };

                Source.Panel.RootCanvas.Children.Add(host);
                Panel.SetZIndex(host, ZIndexConstants.PriceStyles1);
                downBrushBarsBarsVertical = new JalvaDor.Controls.VisualHostConfig();
                upBrushBarsInner = new JalvaDor.Controls.VisualHostConfig();
                upBrushBarsContour = new JalvaDor.Controls.VisualHostConfig();
                downBrushBarsContour = new JalvaDor.Controls.VisualHostConfig();
            }
            else
            {
                // Later calls keep the host and resize it to follow the canvas.
                host.Resize((int)Source.Panel.RootCanvas.ActualWidth,
                    (int)Source.Panel.RootCanvas.ActualHeight);
            }

            // Opens a drawing pass. Every host.Add below belongs to this pass until RenderClose.
            host.RenderOpen(false);

            // Classic mode builds brushes from upColor, downColor and the chart's outline
            // settings. Enhanced mode takes ready-made brushes and thicknesses from the series.
            if (!serie.UseEnhancedColoring)
            {
                if (stockChartX.CandleUpHollow)
                {
                    // Hollow up candles are filled with the canvas background, so the body looks
                    // empty and only its outline shows.
                    upBrushBarsContour.Fill = Source.Panel.RootCanvas.Background;
                }
                else
                {
                    upBrushBarsContour.Fill = new SolidColorBrush(upColor);
                }
                // The canvas background can be null, so freezing is guarded here. The down fill
                // below is always a new brush.
                if (null != upBrushBarsContour && null != upBrushBarsContour.Fill)
                    InternalUtils.TryFreeze(upBrushBarsContour.Fill);

                downBrushBarsContour.Fill = new SolidColorBrush(downColor);
                InternalUtils.TryFreeze(downBrushBarsContour.Fill);

                Brush outlineBrush;
                SolidColorBrush brushBarVert;
                Brush strokeUp;
                // A custom down outline needs the chart-level colour to be set. When it is, the
                // series' own outline colour takes precedence over the chart's.
                if (stockChartX.CandleDownOutlineColor != null)
                {
                    if (serie.CandleDownOutlineColor != null)
                    {
                        outlineBrush = new SolidColorBrush(serie.CandleDownOutlineColor.Color);
                    }
                    else
                    {
                        outlineBrush = new SolidColorBrush(stockChartX.CandleDownOutlineColor.Value);
                    }

                    downBrushBarsContour.StrokeThickness = 1;
                    downBrushBarsContour.Stroke = outlineBrush;
                    InternalUtils.TryFreeze(downBrushBarsContour.Stroke);
                    // The down wick either shares the outline brush or falls back to the plain
                    // down colour.
                    if (stockChartX.CandleDownWickMatchesOutlineColor)
                        downBrushBarsBarsVertical.Stroke = outlineBrush;
                    else
                        downBrushBarsBarsVertical.Stroke = new SolidColorBrush(downColor);
                }
                else
                {
                    // With no outline configured, one frozen down-colour brush serves as both the
                    // body border and the wick.
                    brushBarVert = new SolidColorBrush(downColor);
                    InternalUtils.TryFreeze(brushBarVert);
                    downBrushBarsContour.StrokeThickness = 1;
                    downBrushBarsContour.Stroke = brushBarVert;
                    downBrushBarsBarsVertical.Stroke = brushBarVert;
                }
                // Unlike the down side, either the chart or the series can switch on an up
                // outline, and the series colour wins when both are set.
                if (stockChartX.CandleUpOutlineColor != null || serie.CandleUpOutlineColor != null)
                {
                    if (serie.CandleUpOutlineColor != null)
                    {
                        strokeUp = new SolidColorBrush(serie.CandleUpOutlineColor.Color);
                    }
                    else
                    {
                        strokeUp = new SolidColorBrush(stockChartX.CandleUpOutlineColor.Value);
                    }

                    upBrushBarsContour.StrokeThickness = 1;
                    upBrushBarsContour.Stroke = strokeUp;
                    InternalUtils.TryFreeze(upBrushBarsContour.Stroke);

                    if (stockChartX.CandleUpWickMatchesOutlineColor)
                        upBrushBarsInner.Stroke = strokeUp;
                    else
                        upBrushBarsInner.Stroke = new SolidColorBrush(upColor);
                }
                else
                {
                    // A zero thickness hides the up body's border, so only its fill shows.
                    upBrushBarsContour.StrokeThickness = 0;
                    upBrushBarsInner.Stroke = new SolidColorBrush(upColor);
                }

                // Both branches above assign the wick strokes, so the freezing for both is done
                // once here.
                InternalUtils.TryFreeze(downBrushBarsBarsVertical.Stroke);

                InternalUtils.TryFreeze(upBrushBarsInner.Stroke);

            }
            else
            {
                // Frozen copies of the series brushes are used. Both wicks share
                // WickStrokeThickness and both bodies share CandleStrokeThickness.
                upBrushBarsInner.Stroke = (Brush)serie.WickUpStroke.GetAsFrozen();
                upBrushBarsInner.StrokeThickness = serie.WickStrokeThickness;

                downBrushBarsBarsVertical.Stroke = (Brush)serie.WickDownStroke.GetAsFrozen();
                downBrushBarsBarsVertical.StrokeThickness = serie.WickStrokeThickness;
                upBrushBarsContour.Stroke = (Brush)serie.CandleUpStroke.GetAsFrozen();
                upBrushBarsContour.Fill = (Brush)serie.CandleUpFill.GetAsFrozen();
                upBrushBarsContour.StrokeThickness = serie.CandleStrokeThickness;

                downBrushBarsContour.Stroke = (Brush)serie.CandleDownStroke.GetAsFrozen();
                downBrushBarsContour.Fill = (Brush)serie.CandleDownFill.GetAsFrozen();
                downBrushBarsContour.StrokeThickness = serie.CandleStrokeThickness;
            }

            // The candle half-width follows the chart's current zoom level.
            info.SetHalfWidth(stockChartX.ZoomLevel.HalfCandle);
            CandleWidthRatio = 1;


            // An overlay series is compared against the first series on the panel that has a
            // symbol and is not itself an overlay. If there is no such series, the ratio stays at
            // 1 and info.Scale is never set.
            if (serie.IsSuperposition)
            {
                var referenceSeries = serie.Panel.SeriesCollection.FirstOrDefault(t => t.Symbol != null && !t.IsSuperposition);
                if (referenceSeries != null)
                {
                    double referenceValue = 0.0;
                    double seriesValue = 0.0;
                    // The ratio is taken at the first visible record whose overlay and reference
                    // values are both non-zero. For example, an overlay at 50 against a reference at
                    // 200 gives a Scale of 0.25. Records whose reference value is 0 or null are
                    // passed over.
                    for (int i = stockChartX.FirstVisibleRecord; i < stockChartX.RecordCount; i++)
                    {
                        // A missing value becomes 0, so a record with no overlay or reference
                        // value fails the non-zero test and is passed over.
                        seriesValue = (serie.HasValue(i) ? serie[i] : (double?)null).GetValueOrDefault();
                        referenceValue = (referenceSeries.HasValue(i) ? referenceSeries[i] : (double?)null).GetValueOrDefault();

                        if (seriesValue != 0 && referenceValue != 0)
                        {
                            CandleWidthRatio = seriesValue / referenceValue;
                            info.Scale = CandleWidthRatio;

                            break;
                        }
                    }
                }
            }

            // Each visible candle comes as a body rectangle with a direction, plus a wick that may
            // be null.
            foreach (var candle in info.EnumerateRanges())
            {
                var candle_line = candle.Wick;
                var candle_rect = candle.Body;

                // If any body edge is negative or NaN, the whole candle is skipped, wick included.
                if (candle_rect.Left < 0 || candle_rect.Right < 0 || candle_rect.Top < 0 || candle_rect.Bottom < 0 ||
                    double.IsNaN(candle_rect.Left) || double.IsNaN(candle_rect.Right) ||
                    double.IsNaN(candle_rect.Top) || double.IsNaN(candle_rect.Bottom))
                    continue;

                if (candle_line != null)
                {
                    // A wick with a negative column, high or low also drops the whole candle.
                    if (candle_line.Column < 0 || candle_line.High < 0 || candle_line.Low < 0)
                        continue;
                }

                // Down candles use the down wick and body styles. Every other direction is drawn
                // with the up styles.
                if (candle_rect.Direction == JalvaDor.PriceStyles.CandleType.Down)
                {
                    if (candle_line != null)
                    {
                        host.Add(downBrushBarsBarsVertical, new Point(candle_line.Column, candle_line.High),
                            new Point(candle_line.Column, candle_line.Low), 1);
                    }

                    System.Windows.Rect rect = new Rect(new Point(candle_rect.Left, candle_rect.Top),
                        new Point(candle_rect.Right, candle_rect.Bottom));
                    host.Add(downBrushBarsContour, rect);
                }
                else
                {
                    if (candle_line != null)
                    {
                        host.Add(upBrushBarsInner, new Point(candle_line.Column, candle_line.High),
                            new Point(candle_line.Column, candle_line.Low), 1);
                    }
                    System.Windows.Rect rect = new Rect(new Point(candle_rect.Left, candle_rect.Top),
                        new Point(candle_rect.Right, candle_rect.Bottom));
                    host.Add(upBrushBarsContour, rect);
                }
            }

            // Closes the drawing pass opened by RenderOpen.
            host.RenderClose();

            // Gap markers are drawn on the panel itself, not in the host. LastVisibleRecord must
            // exceed 1 so that the first record compared, LastVisibleRecord - 2, is not negative.
            if (stockChartX.ShowGap && stockChartX.LastVisibleRecord > 1)
            {
                // Overlay series never draw gaps.
                if (!serie.IsSuperposition)
                {
                    Series high = seriesArray[1];
                    Series low = seriesArray[2];
                    // The scan walks from the right edge to the left. With LastVisibleRecord at
                    // 10, record 9 is the first "current" record and record 8 the first "previous"
                    // one.
                    double? currentHigh = (high.HasValue(stockChartX.LastVisibleRecord - 1) ? high[stockChartX.LastVisibleRecord - 1] : (double?)null);
                    double? currentLow = (low.HasValue(stockChartX.LastVisibleRecord - 1) ? low[stockChartX.LastVisibleRecord - 1] : (double?)null);
                    int gapCount = 0;
                    for (int currentRecord = stockChartX.LastVisibleRecord - 2; currentRecord >= stockChartX.FirstVisibleRecord; currentRecord--)
                    {
                        double? previousHigh = (high.HasValue(currentRecord) ? high[currentRecord] : (double?)null);
                        double? previousLow = (low.HasValue(currentRecord) ? low[currentRecord] : (double?)null);
                        // This is an upward gap: the current low sits above the previous high.
                        // Null comparisons are false, so records with missing values produce no
                        // gap.
                        if (currentLow > previousHigh && currentLow != null && previousHigh != null)
                        {
                            // The gap is drawn only if it was never filled afterwards. For
                            // example, with a previous high of 100 and later lows of 102 and 101,
                            // the lowest is 101 and the marker spans 100 to 101. A later low of
                            // 100 or below suppresses the marker.
                            double lowest = stockChartX.FindLowestPriceInRange(low, currentRecord + 1, stockChartX.RecordCount, false, false);
                            if (lowest > previousHigh && previousHigh != null)
                            {
                                System.Windows.Shapes.Rectangle gap;
                                gap = Source.Panel.GetGap();
                                // The marker's horizontal span is the column of the earlier
                                // record, converted to an offset from the first visible record.
                                double left = stockChartX.GetXPixel(currentRecord - stockChartX.FirstVisibleRecord, true);
                                double right = stockChartX.GetXPixel(currentRecord - stockChartX.FirstVisibleRecord + 1, true);
                                double yLow = Source.Panel.GetYPixel(lowest);
                                double yHigh = Source.Panel.GetYPixel((double)previousHigh);
                                Source.Panel.DrawGap(gap, left, right, yLow, yHigh, String.Format("↑ Gap > {0} ({1})", previousHigh, lowest), true);
                                gapCount++;
                            }

                        }
                        else
                        {
                            // A downward gap is tested only when there was no upward one: the
                            // current high sits below the previous low. It is then confirmed
                            // against the highest later high in the same way.
                            if (currentHigh < previousLow && currentHigh != null && previousLow != null)
                            {
                                double highest = stockChartX.FindHighestPriceInRange(high, currentRecord + 1, stockChartX.RecordCount, false, false);
                                if (highest < previousLow && previousLow != null)
                                {
                                    System.Windows.Shapes.Rectangle gap;
                                    gap = Source.Panel.GetGap();
                                    double left = stockChartX.GetXPixel(currentRecord - stockChartX.FirstVisibleRecord, true);
                                    double right = stockChartX.GetXPixel(currentRecord - stockChartX.FirstVisibleRecord + 1, true);
                                    double yLow = Source.Panel.GetYPixel((double)previousLow);
                                    double yHigh = Source.Panel.GetYPixel(highest);
                                    Source.Panel.DrawGap(gap, left, right, yLow, yHigh, String.Format("↓ Gap > {0} ({1})", previousLow, highest), false);

                                    gapCount++;
                                }
                            }
                        }
                        // The pair slides one record to the left, so the previous record becomes
                        // the current one for the next comparison.
                        currentHigh = previousHigh;
                        currentLow = previousLow;
                        // The scan stops once MaxGaps markers have been drawn. A MaxGaps of 0 or
                        // less ends it after the first pair.
                        if (gapCount >= stockChartX.MaxGaps)
                            break;
                    }
                }
            }
            // Returns true once the candles are rendered, even when every candle was skipped and
            // no gap was found.
            return true;
        }
    }
}
