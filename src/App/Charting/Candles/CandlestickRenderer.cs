/*
 * Draws candlesticks for a price series onto the panel's root canvas and can also mark price gaps
 * with boxes. Paint fetches the open, high, low and close series from the panel and returns false
 * if any of them is missing, reports a zero m85qlJXe8f() or satisfies NIlqbKdVrm. It then points
 * UJZrHlYXNM at the close series, resolves the up and down colours and hands the four series to
 * DrawCandles. DrawCandles keeps one VisualHost and its configs alive across calls and refills
 * them each time, while RemovePaint detaches and disposes them. The ratio that DrawCandles sets
 * for an overlay series is the value SetSelected passes on when selection turns on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JalvaDor;
using JalvaDor.Controls;

using Rakyp7SQGWY6Hey0Lu0;

namespace App.Charting.Candles
{
    class CandleStickRenderer : IndicatorBase
    {
        /// <summary>
        /// Holds the current selection so that SetSelected can ignore a request that repeats it.
        /// </summary>
        bool selected;
        public bool Selectable
        {
            get
            {
                // With no series attached, the property reports false instead of reading through a
                // null reference.
                if (UJZrHlYXNM != null)
                {
                    return UJZrHlYXNM.Selectable;
                }

                return false;
            }
        }

        public bool GetSelected()
        {
            return selected;
        }

        public void SetSelected(bool value)
        {
            // The early return keeps VB9qjjlrjt or QPSqOMf2Pv from running twice for the same
            // state.
            if (value == selected)
            {
                return;
            }

            selected = value;

            if (selected)
            {
                // Passes the scale from the most recent DrawCandles, which is 1 unless an overlay
                // series found a record with non-zero values on both sides.
                UJZrHlYXNM.VB9qjjlrjt(GetRatio());
            }
            else
            {
                UJZrHlYXNM.QPSqOMf2Pv();
            }
        }

        public CandleStickRenderer(Series series)
            : base(series)
        {
        }

        /// <summary>
        /// Both colours are resolved again on every Paint: the series' own colour when it is set,
        /// otherwise the chart default.
        /// </summary>
        Color upColor;
        Color downColor;

        public override bool Paint()
        {
            // Volume series are never drawn as candles.
            if (UJZrHlYXNM.OHLCType == SeriesTypeOHLC.Volume) return false;
            Series open = UJZrHlYXNM.Panel.GetSeriesOHLCV(UJZrHlYXNM, SeriesTypeOHLC.Open);
            if (open == null || open.m85qlJXe8f() == 0 || open.NIlqbKdVrm()) return false;
            Series high = UJZrHlYXNM.Panel.GetSeriesOHLCV(UJZrHlYXNM, SeriesTypeOHLC.High);
            if (high == null || high.m85qlJXe8f() == 0 || high.NIlqbKdVrm()) return false;
            Series low = UJZrHlYXNM.Panel.GetSeriesOHLCV(UJZrHlYXNM, SeriesTypeOHLC.Low);
            if (low == null || low.m85qlJXe8f() == 0 || low.NIlqbKdVrm()) return false;
            Series close = UJZrHlYXNM.Panel.GetSeriesOHLCV(UJZrHlYXNM, SeriesTypeOHLC.Close);
            if (close == null || close.m85qlJXe8f() == 0 || close.NIlqbKdVrm()) return false;
            // From here on UJZrHlYXNM is the close series, so the panel, colour and overlay
            // lookups that follow all read from it.
            UJZrHlYXNM = close;
            // The order must stay open, high, low, close, because the gap search reads index 1 as
            // highs and index 2 as lows.
            Series[] ohlc = new Series[] { open, high, low, close };
            close.gJMqfQtKiK(true);
            low.gJMqfQtKiK(true);
            high.gJMqfQtKiK(true);
            open.gJMqfQtKiK(true);

            chart = UJZrHlYXNM.Panel.Chart;

            upColor = UJZrHlYXNM.UpColor.HasValue ? UJZrHlYXNM.UpColor.Value : chart.ChartUpColor;
            downColor = UJZrHlYXNM.DownColor.HasValue ? UJZrHlYXNM.DownColor.Value : chart.ChartDownColor;
            return DrawCandles(ohlc, UJZrHlYXNM);
        }

        VisualHost visualHost;
        VisualHostConfig downConfig, upConfig, spareConfig;


        public override void RemovePaint()
        {
            if (visualHost != null)
            {
                // The host is removed from the canvas before it is disposed, and all four fields
                // are nulled, so the next DrawCandles takes the creation branch.
                UJZrHlYXNM.Panel.RootCanvas.Children.Remove(visualHost);
                visualHost.Dispose();
                visualHost = null;
                downConfig = null;
                upConfig = null;
                spareConfig = null;
            }
        }

        /// <summary>
        /// This is the overlay scale, and DrawCandles resets it to 1 on every call.
        /// </summary>
        double ratio;

        double GetRatio() => ratio;

        void SetRatio(double value) => ratio = value;

        StockChartX chart;

        public bool DrawCandles(Series[] ohlc, Series series)
        {
            // A negative index from hqdUEImOCY means nothing can be drawn, so the method returns
            // false before it touches the host.
            if (0 > chart.hqdUEImOCY())
            {
                return false;
            }
            // The range covers the records from that index through LastVisibleRecord across all
            // four OHLC series.
            TSoBhnSIlkn4qZt2LUw.ioJsBcSAKZiGduHYB5Y range = new TSoBhnSIlkn4qZt2LUw.ioJsBcSAKZiGduHYB5Y(chart.hqdUEImOCY(),
                chart.LastVisibleRecord, ohlc);
            if (visualHost == null)
            {
                // The host is sized to the canvas in whole pixels, because the casts truncate the
                // fractional width and height, and it is tagged with this renderer.
                visualHost = new VisualHost((Int32)UJZrHlYXNM.Panel.RootCanvas.ActualWidth,
                    (Int32)UJZrHlYXNM.Panel.RootCanvas.ActualHeight);

                visualHost.Tag = this;

                UJZrHlYXNM.Panel.RootCanvas.Children.Add(visualHost);
                System.Windows.Controls.Panel.SetZIndex(visualHost, NOmbA5oxmhklRXEHvt.LayerOrder.CJNNAQ1OC9);
                downConfig = new VisualHostConfig();
                upConfig = new VisualHostConfig();
                spareConfig = new VisualHostConfig();
            }
            else
            {
                // Later calls reuse the same host and only resize it, so it follows changes in
                // canvas size.
                visualHost.Resize((Int32)UJZrHlYXNM.Panel.RootCanvas.ActualWidth,
                    (Int32)UJZrHlYXNM.Panel.RootCanvas.ActualHeight);
            }
           
            // Everything added from here on is committed by RenderClose once the candle loop has
            // finished.
            visualHost.RenderOpen(false);
           
            Brush downOutline;
            SolidColorBrush downBrush;
            Brush upOutline;
            // Without enhanced colouring, the brushes are built from the resolved colours and the
            // outline settings; otherwise frozen copies of the series' own stroke and fill brushes
            // are used.
            if (!series.UseEnhancedColoring)
            {
                // Hollow up candles and every overlay series take the canvas background as their
                // fill, so only the outline stands out.
                if (chart.CandleUpHollow || UJZrHlYXNM.IsSuperposition)
                {
                    upConfig.Fill = UJZrHlYXNM.Panel.RootCanvas.Background;
                }
                else
                {
                    upConfig.Fill = new SolidColorBrush(upColor);
                }
                VisualHostConfig upFillConfig = upConfig;
                if (upFillConfig != null)
                {
                    Brush upFill = upFillConfig.Fill;
                    if (upFill != null) fDBU7OFEEDYxGHVFaF9.ShapeFactory.CJ59NHyhAg(upFill);
                }
                downConfig.Fill = new SolidColorBrush(downColor);
                fDBU7OFEEDYxGHVFaF9.ShapeFactory.CJ59NHyhAg(downConfig.Fill);
                // A series outline colour wins over the chart one; with neither set, down candles
                // are outlined at thickness 1 in their own fill colour.
                if (chart.CandleDownOutlineColor.HasValue ||
                    series.CandleDownOutlineColor.HasValue)
                {
                    if (series.CandleDownOutlineColor.HasValue)
                    {
                        downOutline = new SolidColorBrush(series.
                            CandleDownOutlineColor.Value);
                    }
                    else
                    {
                        downOutline = new SolidColorBrush(chart.
                            CandleDownOutlineColor.Value);
                    }
                    downConfig.StrokeThickness = 1;
                    downConfig.Stroke = downOutline;
                    fDBU7OFEEDYxGHVFaF9.ShapeFactory.CJ59NHyhAg(downConfig.Stroke);
                }
                else
                {
                    downBrush = new SolidColorBrush(downColor);
                    fDBU7OFEEDYxGHVFaF9.ShapeFactory.CJ59NHyhAg(downBrush);
                    downConfig.StrokeThickness = 1;
                    downConfig.Stroke = downBrush;
                }

                // Up candles get an outline only when the series or the chart sets an outline
                // colour; otherwise a thickness of 0 leaves just the fill.
                if (chart.CandleUpOutlineColor.HasValue ||
                    series.CandleUpOutlineColor.HasValue)
                {
                    if (series.CandleUpOutlineColor.HasValue)
                    {
                        upOutline = new SolidColorBrush(series.
                            CandleUpOutlineColor.Value);
                    }
                    else
                    {
                        upOutline = new SolidColorBrush(chart.
                            CandleUpOutlineColor.Value);
                    }
                    upConfig.StrokeThickness = 1;
                    upConfig.Stroke = upOutline;
                    fDBU7OFEEDYxGHVFaF9.ShapeFactory.CJ59NHyhAg(upConfig.Stroke);
                }
                else
                {
                    upConfig.StrokeThickness = 0;
                }
            }
            else
            {
                // GetAsFrozen hands the host frozen copies, so the series' own brushes are left
                // unchanged.
                upConfig.Stroke =
                    (Brush)series.CandleUpStroke.GetAsFrozen();
                upConfig.Fill =
                    (Brush)series.CandleUpFill.GetAsFrozen();
                upConfig.StrokeThickness =
                    series.CandleStrokeThickness;

                downConfig.Stroke =
                    (Brush)series.CandleDownStroke.GetAsFrozen();
                downConfig.Fill =
                    (Brush)series.CandleDownFill.GetAsFrozen();
                downConfig.StrokeThickness =
                    series.CandleStrokeThickness;
            }

            range.G8InUEcshm(chart.ZoomLevel.HalfCandle);
            // The ratio starts at 1, so a primary series, or an overlay without a usable match, is
            // drawn unscaled.
            SetRatio(1);
            if (series.IsSuperposition)
            {
                // The primary series is the first in the panel that has VarietyInfo and is not
                // itself an overlay; if there is none, the ratio stays 1.
                Series primary = series.Panel.AllSeriesCollection.FirstOrDefault(candidate => candidate.VarietyInfo != null && !candidate.IsSuperposition);
                if (primary != null)
                {
                    Double primaryValue = 0.0, value = 0.0;
                    // The first record where both the overlay and primary values are non-zero sets
                    // the scale, e.g. overlay 50 against primary 200 gives 0.25.
                    for (Int32 index = chart.hqdUEImOCY(); index < chart.RecordCount; index++)
                    {
                        // The scan runs to RecordCount rather than stopping at the last visible
                        // record, and a null value counts as zero, so that record is skipped.
                        if (!(0.0 == (value = series[index].Value ?? 0.0)) &&
                            !(0.0 == (primaryValue = primary[index].Value ?? 0.0)))
                        {
                            SetRatio(value / primaryValue);
                            // The range is given the same ratio through NbMnJlwrlX.
                            range.NbMnJlwrlX = GetRatio();
                            break;
                        }
                    }
                }
            }
            // Each item yielded by aTonw5jPhE can hold up to two rectangles, and a null one is
            // simply skipped.
            foreach (KUWPhISiEMoA7KNFaBh.ec0i5dSLGBqTQDFQNU6 candle in range.aTonw5jPhE())
            {
                if (candle.vMenMqhEb7() != null)
                {
                    // A vhQfXtcSEF of 0 selects the up config and any other value the down config;
                    // Rect built from two points covers both corners whatever their order.
                    VisualHostConfig firstConfig = candle.vMenMqhEb7().vhQfXtcSEF == 0 ? upConfig : downConfig;
                    Rect firstRect = new Rect(new Point(candle.vMenMqhEb7().X1, candle.vMenMqhEb7().Y1), new Point(candle.vMenMqhEb7().X2,
                        candle.vMenMqhEb7().Y2));
                    visualHost.Add(firstConfig, firstRect);
                }
                if (candle.jwPnh0xf0S() != null)
                {
                    VisualHostConfig secondConfig = candle.jwPnh0xf0S().vhQfXtcSEF == 0 ? upConfig : downConfig;
                    Rect secondRect = new Rect(new Point(candle.jwPnh0xf0S().X1, candle.jwPnh0xf0S().Y1), new Point(candle.jwPnh0xf0S().X2,
                        candle.jwPnh0xf0S().Y2));
                    visualHost.Add(secondConfig, secondRect);
                }
            }
            // Closing commits all the candle rectangles; gap boxes are drawn afterwards through
            // the panel, not through the host.
            visualHost.RenderClose();

            // Gaps are marked only when the chart enables them and LastVisibleRecord is at least
            // 2, and never for an overlay series.
            if (chart.ShowGap && chart.LastVisibleRecord >= 2)
            {
                if (!series.IsSuperposition)
                {
                    // Find gaps
                    Series highs = ohlc[1];
                    Series lows = ohlc[2];
                    // The scan starts at the bar before LastVisibleRecord and walks backwards,
                    // comparing each bar with the newer bar after it.
                    Double? prevHigh = highs[chart.LastVisibleRecord - 1].Value;
                    Double? prevLow = lows[chart.LastVisibleRecord - 1].Value;
                    Int32 gapCount = 0;
                    Double? high, low;

                    for (Int32 index = chart.LastVisibleRecord - 2;
                        index >= chart.hqdUEImOCY(); index--)
                    {
                        high = highs[index].Value;
                        low = lows[index].Value;

                        // Lifted comparisons on nullable values are false when either side is
                        // null, so a missing high or low never starts a gap.
                        if (prevLow > high)
                        {
                            // The value FkeRVCSZdZ returns over the lows from index+1 to
                            // RecordCount must also exceed this high. For example, with a high of
                            // 10 and a next low of 12, a result of 11 gives a box labelled "10 ->
                            // 11", while a result of 9 gives none.
                            Double nextLow = chart.FkeRVCSZdZ(lows, index + 1, chart.RecordCount, false, false);

                            if (nextLow > high)
                            {
                                // Found upwards gap
                                pb6J7Mnmnsg244mfY8q.SjfwJsnQxXZ18HhPuYA gapShape = UJZrHlYXNM.Panel.
                                    RA7Bnh6rd();

                                // The box runs across from this bar's x to the next bar's, with
                                // positions taken relative to hqdUEImOCY.
                                Double x1 = chart.SZbUFJqVY1(index - chart.hqdUEImOCY(), true);
                                Double x2 = chart.SZbUFJqVY1(index - chart.hqdUEImOCY() + 1, true);
                                Double y1 = UJZrHlYXNM.Panel.GetY(nextLow);
                                Double y2 = UJZrHlYXNM.Panel.GetY(high.Value);
                                // The label reads from the earlier level to the later one; the
                                // last argument is true for an upward gap and false for a downward
                                // one.
                                UJZrHlYXNM.Panel.w6H3t8LUe(gapShape,
                                    x1, x2,
                                    y1, y2,
                                    String.Format("{0} -> {1}", high, nextLow), true);
                                gapCount++;
                            }
                        }
                        else if (prevHigh < low)
                        {
                            // This mirrors the upward case, using highs, pnaUwDc0qv and this bar's
                            // low.
                            Double nextHigh = chart.pnaUwDc0qv(highs, index + 1, chart.RecordCount, false, false);
                            if (nextHigh < low)
                            {
                                // Found downwards gap
                                pb6J7Mnmnsg244mfY8q.SjfwJsnQxXZ18HhPuYA gapShape = UJZrHlYXNM.Panel.
                                    RA7Bnh6rd();

                                Double x1 = chart.SZbUFJqVY1(index - chart.hqdUEImOCY(), true);
                                Double x2 = chart.SZbUFJqVY1(index - chart.hqdUEImOCY() + 1, true);
                                Double y1 = UJZrHlYXNM.Panel.GetY(low.Value);
                                Double y2 = UJZrHlYXNM.Panel.GetY(nextHigh);
                                UJZrHlYXNM.Panel.w6H3t8LUe(gapShape,
                                    x1, x2,
                                    y1, y2,
                                    String.Format("{0} -> {1}", low, nextHigh), false);
                                gapCount++;
                            }
                        }

                        // This bar's values are carried forward so that the next, older bar is
                        // compared against them.
                        prevHigh = high;
                        prevLow = low;

                        // The scan stops once MaxGaps boxes have been drawn, so only the newest
                        // gaps appear; a MaxGaps of 0 or less ends it after the first bar checked.
                        if (gapCount >= chart.MaxGaps)
                        {
                            break;
                        }
                    }
                }
            }
            // Returns true whenever the candles were drawn, whether or not any gap was found.
            return true;
        }
    }
}
