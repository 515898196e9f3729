/*
 * Draws a price series as candlesticks on its panel's root canvas. Paint collects the open, high,
 * low and close series, resolves up and down colors, then hands off to RenderCandles.
 * RenderCandles reuses one VisualHost across calls, fills it with up and down rectangles between
 * RenderOpen and RenderClose, and can add gap annotations. The scale field is set during rendering
 * and read later by SetHighlighted. RemovePaint drops the host so the next render builds it again.
 */
namespace Candlesticks
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using JalvaDor;
    using JalvaDor.Controls;
    using System.Windows.Media;

    internal class CandlestickPainter : Painting.SeriesPainterBase
    {
        /// <summary>
        /// Set by Paint from the series' own up and down colors, or from the chart defaults when
        /// the series has none; used by RenderCandles when enhanced coloring is off.
        /// </summary>
        private System.Windows.Media.Color upColor;
        private System.Windows.Media.Color downColor;
        private VisualHost visualHost;
        /// <summary>
        /// The three configs are created together with visualHost and cleared with it, so they are
        /// non-null whenever the host exists.
        /// </summary>
        private VisualHostConfig downConfig;
        private VisualHostConfig upConfig;
        private VisualHostConfig lineConfig;
        private StockChartX chart;

        /// <summary>
        /// False when there is no source series, otherwise the source's own Selectable value.
        /// </summary>
        public bool Selectable
        {
            get
            {
                if (this.Source != null)
                {
                    return this.Source.Selectable;
                }
                return false;
            }
        }

        private bool highlighted;
        public bool GetHighlighted()
        {
            return highlighted;
        }
        /// <summary>
        /// Does nothing when the value is unchanged. Turning it on passes the scale from the last
        /// render, which is 0 if nothing has rendered yet.
        /// </summary>
        public void SetHighlighted(bool value)
        {
            if (value == highlighted)
                return;
            highlighted = value;
            if (highlighted)
                Source.VJS6YyGYLy(GetScale());
            else
                Source.jdP63n1kUe();
        }

        public CandlestickPainter(Series series): base(series)
		{
		}

        /// <summary>
        /// Returns false for volume series, and when any of the four OHLC series is missing, has
        /// TAG6aIceAd() equal to 0, or has uT36dJZrtI() true. After that, Source points at the
        /// close series, and RenderCandles and later calls use it.
        /// </summary>
        public override bool Paint()
        {
			if (Source.OHLCType != SeriesTypeOHLC.Volume)
			{
				Series open = Source.Panel.GetSeriesOHLCV(Source, SeriesTypeOHLC.Open);
				if (open != null && open.TAG6aIceAd() != 0 && !open.uT36dJZrtI())
				{
                    Series high = Source.Panel.GetSeriesOHLCV(Source, SeriesTypeOHLC.High);
                    if (high != null && high.TAG6aIceAd() != 0 && !high.uT36dJZrtI())
					{
                        Series seriesOHLCV3 = Source.Panel.GetSeriesOHLCV(Source, SeriesTypeOHLC.Low);
                        if (seriesOHLCV3 != null && seriesOHLCV3.TAG6aIceAd() != 0 && !seriesOHLCV3.uT36dJZrtI())
						{
							Series close = Source.Panel.GetSeriesOHLCV(Source, SeriesTypeOHLC.Close);
                            if (close != null && close.TAG6aIceAd() != 0 && !close.uT36dJZrtI())
							{
								Source = close;
								close.WBS6NyEBya(true);
								seriesOHLCV3.WBS6NyEBya(true);
								high.WBS6NyEBya(true);
								open.WBS6NyEBya(true);
								Series[] listOfSeries = new Series[4] { open, high, seriesOHLCV3, close };
								chart = Source.Panel.Chart;
								upColor = (Source.UpColor.HasValue ? Source.UpColor.Value : chart.ChartUpColor);
								downColor = (Source.DownColor.HasValue ? Source.DownColor.Value : chart.ChartDownColor);
								return RenderCandles(listOfSeries, Source);
							}
							return false;
						}
						return false;
					}
					return false;
				}
				return false;
			}
			return false;
        }

        /// <summary>
        /// Clearing the configs along with the host matters because RenderCandles only builds new
        /// configs when visualHost is null.
        /// </summary>
        public override void RemovePaint()
        {
            if (visualHost != null)
            {
                Source.Panel.RootCanvas.Children.Remove(visualHost);
                visualHost.Dispose();
                visualHost = null;
                downConfig = null;
                upConfig = null;
                lineConfig = null;
            }
        }

        /// <summary>
        /// Stays 1 unless the series is a superposition and a usable ratio is found; SetHighlighted
        /// passes it on.
        /// </summary>
        private double scale;
        private double GetScale() { return scale; }
        private void SetScale(double value) { scale = value; }

        /// <summary>
        /// Returns false when chart.s9b0RqOTEI() is negative. Otherwise it redraws every rectangle
        /// on each call and returns true. The host is sized from the canvas's actual width and
        /// height, truncated to whole pixels.
        /// </summary>
        public bool RenderCandles(Series[] ohlcSeries, Series series)
		{
            if (0 > chart.s9b0RqOTEI())
				return false;
            CandleRenderRange range = new CandleRenderRange(chart.s9b0RqOTEI(), chart.LastVisibleRecord, ohlcSeries);
            if (this.visualHost == null)
            {
                visualHost = new VisualHost((int)Source.Panel.RootCanvas.ActualWidth, (int)Source.Panel.RootCanvas.ActualHeight)
                {
                    Tag = this
                };
                Source.Panel.RootCanvas.Children.Add(visualHost);
                Panel.SetZIndex(visualHost, Layers.JRSUT9qYHb);
                downConfig = new VisualHostConfig();
                upConfig = new VisualHostConfig();
                lineConfig = new VisualHostConfig();                
            }
            else
            {
                visualHost.Resize((int)Source.Panel.RootCanvas.ActualWidth, (int)Source.Panel.RootCanvas.ActualHeight);
            }
            // Each Add below must fall between this call and RenderClose.
            visualHost.RenderOpen(false);
            // Brushes are rebuilt on every render, so color changes on the chart or the series
            // show up without recreating the host.
            if (true != series.UseEnhancedColoring)
            {
                // Hollow up candles take the canvas background as their fill, so only the outline
                // shows.
                if (chart.CandleUpHollow || Source.IsSuperposition)
                    upConfig.Fill = Source.Panel.RootCanvas.Background;
                else
                    upConfig.Fill = new SolidColorBrush(upColor);
                if (upConfig?.Fill != null)
                    BrushFreezer.H0oMsE7Y5Z(upConfig.Fill);
                downConfig.Fill = new SolidColorBrush(downColor);
                BrushFreezer.H0oMsE7Y5Z(downConfig.Fill);
                // The down outline uses a separate outline color only when the chart defines one;
                // the series value then wins over the chart's. Otherwise the outline matches the
                // down fill.
                if (chart.CandleDownOutlineColor.HasValue)
                {
                    if (series.CandleDownOutlineColor.HasValue)
                        downConfig.Stroke = new SolidColorBrush(series.CandleDownOutlineColor.Value);
                    else
                        downConfig.Stroke = new SolidColorBrush(chart.CandleDownOutlineColor.Value);
                    downConfig.StrokeThickness = 1;
                    BrushFreezer.H0oMsE7Y5Z(downConfig.Stroke);
                }
                else
                {
                    downConfig.Stroke = new SolidColorBrush(downColor);
                    BrushFreezer.H0oMsE7Y5Z(downConfig.Stroke);
                    downConfig.StrokeThickness = 1;
                }
                // Unlike the down side, a series-only outline color is enough here. With no
                // outline color from either, up candles are drawn with no stroke.
                if (chart.CandleUpOutlineColor.HasValue || series.CandleUpOutlineColor.HasValue)
                {
                    if (series.CandleUpOutlineColor.HasValue)
                        upConfig.Stroke = new SolidColorBrush(series.CandleUpOutlineColor.Value);
                    else
                        upConfig.Stroke = new SolidColorBrush(chart.CandleUpOutlineColor.Value);
                    upConfig.StrokeThickness = 1;
                    BrushFreezer.H0oMsE7Y5Z(upConfig?.Stroke);
                }
                else
                {
                    upConfig.StrokeThickness = 0;
                }
            }
            else
            {
                // Enhanced coloring takes frozen copies of the series' brushes, and both
                // directions share one stroke thickness.
                upConfig.Stroke = (Brush)series.CandleUpStroke.GetAsFrozen();
                upConfig.Fill = (Brush)series.CandleUpFill.GetAsFrozen();
                upConfig.StrokeThickness = series.CandleStrokeThickness;
                downConfig.Stroke = (Brush)series.CandleDownStroke.GetAsFrozen();
                downConfig.Fill = (Brush)series.CandleDownFill.GetAsFrozen();
                downConfig.StrokeThickness = series.CandleStrokeThickness;
            }
            range.qCZsUtNcLP(chart.ZoomLevel.HalfCandle);
            SetScale(1);
            if (series.IsSuperposition)
            {
                // The reference is the first series in the panel that has VarietyInfo and is not
                // itself a superposition. Without one, the scale stays 1.
                Series rel = series.Panel.AllSeriesCollection.FirstOrDefault(x => x.VarietyInfo != null && !x.IsSuperposition);
                if (null != rel) {
                    double numerator = 0;
                    double denominator = 0;
                    // The first visible bar where the overlaid and main values are both non-zero
                    // sets the ratio, e.g. 50 over a main value of 200 gives 0.25. Bars with a
                    // main value of 0 are skipped.
                    for (int i = chart.s9b0RqOTEI(); i < chart.RecordCount; i++)
                    {
                        denominator = series[i].Value ?? 0;
                        numerator = rel[i].Value ?? 0;
                        if (0 != denominator && 0 != numerator)
                        {
                            SetScale(denominator / numerator);
                            range.x8EsM4iyT7 = GetScale();
                            break;
                        }
                    }
                }
            }
            // A segment can carry two shapes; each one that is present becomes a rectangle. An
            // x61QXdje2P of 0 selects the up style, and any other value selects down.
            foreach (ShapeSegment segment in range.c32s6KsHhF())
            {
                if (segment.wbDs5QgB55() != null)
                {
                    VisualHostConfig hostConfig = (int)segment.wbDs5QgB55().x61QXdje2P == 0 ? upConfig : downConfig;
                    // The Rect is built from two corner points, so it covers them whichever corner
                    // comes first.
                    Rect rect = new Rect(new Point(segment.wbDs5QgB55().X1, segment.wbDs5QgB55().Y1), new Point(segment.wbDs5QgB55().X2, segment.wbDs5QgB55().Y2));
                    visualHost.Add(hostConfig, rect);
                }
                if (segment.HSpsAK4kUG() != null)
                {
                    VisualHostConfig hostConfig = (int)segment.HSpsAK4kUG().x61QXdje2P == 0 ? upConfig : downConfig;
                    Rect rect = new Rect(new Point(segment.HSpsAK4kUG().X1, segment.HSpsAK4kUG().Y1), new Point(segment.HSpsAK4kUG().X2, segment.HSpsAK4kUG().Y2));
                    visualHost.Add(hostConfig, rect);
                }
            }
            visualHost.RenderClose();
            // Gap marking needs at least bars up to index 2 visible and is skipped for superposed
            // series.
            if (chart.ShowGap && chart.LastVisibleRecord >= 2 && !series.IsSuperposition)
            {
                Series highSeries = ohlcSeries[1];
                Series lowSeries = ohlcSeries[2];
                // The scan walks backwards, so the previous values always belong to the bar just
                // after the one being checked.
                double? previousHigh = highSeries[chart.LastVisibleRecord - 1].Value;
                double? previousLow = lowSeries[chart.LastVisibleRecord - 1].Value;
                int gapCount = 0;
                for (int index = chart.LastVisibleRecord - 2; index >= chart.s9b0RqOTEI(); index--)
                {
                    double? high = highSeries[index].Value;
                    double? low = lowSeries[index].Value;
                    // Comparisons with a missing high or low are false, so bars with null values
                    // never start a gap. Example: high 10 with next bar's low 12 is a candidate up
                    // gap. It is drawn only if the value Q1jauccdyB returns for the bars after it
                    // is also above 10.
                    if (previousLow > high)
                    {
                        double laterLow = chart.Q1jauccdyB(lowSeries, index + 1, chart.RecordCount, false, false);
                        if (laterLow > high)
                        {
                            AnnotationLayer rect = Source.Panel.tLbWBgaHr();
                            // Both edges are taken relative to the first visible bar, so the
                            // annotation spans exactly that bar's column.
                            double x1 = chart.Opp0igM1BF(index - chart.s9b0RqOTEI(), true);
                            double x2 = chart.Opp0igM1BF(index - chart.s9b0RqOTEI() + 1, true);
                            double y1 = Source.Panel.GetY(laterLow);
                            double y2 = Source.Panel.GetY(high.Value);
                            Source.Panel.yY1z9Kaaw(rect, x1, x2, y1, y2, string.Format("{0} < {1}", high, laterLow), true);
                            gapCount++;
                        }
                    }
                    else if (previousHigh < low)
                    {
                        double laterHigh = chart.h7w06MkX77(highSeries, index + 1, chart.RecordCount, false, false);
                        if (laterHigh < low)
                        {
                            AnnotationLayer rect = Source.Panel.tLbWBgaHr();
                            double x1 = chart.Opp0igM1BF(index - chart.s9b0RqOTEI(), true);
                            double x2 = chart.Opp0igM1BF(index - chart.s9b0RqOTEI() + 1, true);
                            double y1 = Source.Panel.GetY(low.Value);
                            double y2 = Source.Panel.GetY(laterHigh);
                            Source.Panel.yY1z9Kaaw(rect, x1, x2, y1, y2, string.Format("{0} > {1}", low, laterHigh), false);
                            gapCount++;
                        }
                    }
                    previousHigh = high;
                    previousLow = low;
                    // The check comes after each bar, so a MaxGaps of 0 or less still lets the
                    // first bar be checked before the scan stops.
                    if (gapCount >= chart.MaxGaps)
                    {
                        break;
                    }
                }
            }
            return true;
		}
	}
}
