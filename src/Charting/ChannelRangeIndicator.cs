/*
 * Finds price ranges in the visible bars of a Close series and draws each one as a
 * half-transparent rectangle with an envelope outline and a band below its low. Paint gets the
 * matching High and Low series and runs the visible records through a five-state machine. A run of
 * rising highs sets the top, the lows that follow set the bottom, and bars that break neither
 * confirm the range. A confirmed range ends at the first bar outside it, which then starts the
 * next range, and the last visible bar draws whatever range is still pending.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using JalvaDor;

namespace Charting
{
    internal class ChannelRangeIndicator : IndicatorBase
    {
        /// <summary>
        /// These two collections are created once and reused by every Paint until RemovePaint
        /// releases them; fills and bands go here, envelope markers in _linesU.
        /// </summary>
        private readonly ShapeCollection<ChartShape> _rectsU;
        private readonly ShapeCollection<ChartMarker> _linesU;

        public ChannelRangeIndicator(Series series) : base(series)
        {
            _rectsU = new ShapeCollection<ChartShape>();
            _linesU = new ShapeCollection<ChartMarker>();
        }

        #region SetSeries
        public void SetSeries(Series series)
        {
            UJZrHlYXNM = series;
        }
        #endregion

        #region Paint
        public override bool Paint()
        {
            JalvaDor.StockChartX chart = this.UJZrHlYXNM.Panel.Chart;
            chart.FfMZUoIjSd.Clear();
            chart.RehZABMssb.Clear();
            chart.mMfZwVN8ts.Clear();

            // Only a Close series drives the indicator; for any other OHLC type, or when the High
            // or Low companion series can't be found, Paint draws nothing and returns false.
            if (!(UJZrHlYXNM.OHLCType == SeriesTypeOHLC.Close)) return false;

            Series sClose = this.UJZrHlYXNM;
            Series sLow = chart.GetSeriesOHLCV(UJZrHlYXNM, SeriesTypeOHLC.Low);
            if (sLow == null) return false;

            Series sHigh = chart.GetSeriesOHLCV(UJZrHlYXNM, SeriesTypeOHLC.High);
            if (sHigh == null) return false;


            Brush bgUp = new SolidColorBrush(Color.FromArgb(255, 0, 0, 255));
            Brush bgDow = new SolidColorBrush(Color.FromArgb(255, 100, 115, 255));
            Brush bgEnv = new SolidColorBrush(Color.FromArgb(255, 240, 240, 240));
            Brush bdEnv = new SolidColorBrush(Color.FromArgb(255, 150, 150, 150));
            Brush brZig = ShapeFactory.VWF9kmY5v6(Color.FromArgb(0xff, 0xff, 0xff, 0xff), Colors.Red);

            // levHigh and levLow are the range's top and bottom prices, and itopIdx and ibotIdx
            // are its start and current x slots. ihilo is the record of the lowest low and stays 0
            // until a low is recorded.
            double levHigh = 0;
            double levLow = 0;
            int itopIdx = 0;
            int ibotIdx = 0;
            int ihilo = 0;

            ShapeCollection<ChartShape> rectsU = _rectsU;
            ShapeCollection<ChartMarker> linesU = _linesU;

            // State 0 opens a range, 1 follows rising highs, 2 waits for a bar below the top, 3
            // tracks falling lows, 4 waits for a bar that breaks neither, and 5 is a confirmed
            // range.
            int state = 0;

            Action<ChartShape> zu = r => r.ZIndex = LayerOrder.kNKNRtlLJy;
            Action<ChartMarker> zd = r => r.ZIndex = LayerOrder.jsoNdsYSx6;

            Canvas canvas = UJZrHlYXNM.Panel.RootCanvas;
            linesU.IKLYA5pyx6(canvas);
            rectsU.IKLYA5pyx6(canvas);

            linesU.GwLYhTiljx();
            rectsU.GwLYhTiljx();

            // ibotIdx counts from 0 at the first visible record and advances with i, including
            // skipped bars, so it is the x slot given to GetXPixel while i indexes the series.
            for (int i = chart.hqdUEImOCY(); i < chart.LastVisibleRecord; i++, ibotIdx++)
            {
                if (!(sClose[i].Value.HasValue && sHigh[i].Value.HasValue && sLow[i].Value.HasValue)) continue;

                // The last visible bar never enters the state machine; it only draws the pending
                // range, 2 pixels wider.
                if (i == chart.LastVisibleRecord - 1)
                {
                    double xPtop = chart.GetXPixel(itopIdx);
                    double xPbot = chart.GetXPixel(ibotIdx);
                    double yPtop = UJZrHlYXNM.Panel.GetY(levHigh);
                    double yPbot = UJZrHlYXNM.Panel.GetY(levLow);

                    if (state == 5)
                    {
                        var rr = ShapeFactory.nZr9Jp7KyU(xPtop, yPtop, xPbot + 2, yPbot, bgUp, rectsU);
                        rr.k9kcH8OMoO.Opacity = 0.5;

                        ShapeFactory.bCF9CEgSfM(xPtop, yPtop, xPbot + 2, yPbot, bgEnv, bdEnv, linesU);
                    }
                    else if (ihilo > 0)
                    {
                        var rr = ShapeFactory.nZr9Jp7KyU(xPtop, yPtop, xPbot + 2, yPbot, bgDow, rectsU);
                        rr.k9kcH8OMoO.Opacity = 0.5;

                        ShapeFactory.bCF9CEgSfM(xPtop, yPtop, xPbot + 2, yPbot, bgEnv, bdEnv, linesU);
                    }
                    // The band reaches a fraction AmNZM2HtjD below the low; with levLow 100 and
                    // 0.02 it ends at price 98. A pixel y smaller than the bottom edge's is
                    // clamped to that edge.
                    double levZZ = UJZrHlYXNM.Panel.GetY(levLow - levLow * chart.AmNZM2HtjD);

                    if (levZZ < yPbot)
                    {
                        levZZ = yPbot;
                    }
                    ShapeFactory.nZr9Jp7KyU(xPtop, yPbot, xPbot + 2, levZZ, brZig, rectsU);

                    break;
                }

                // The bottom stays at -1 until state 2 records a real low; the switch then runs on
                // this same bar, and because its high equals levHigh, state 1 moves straight to 2.
                if (state == 0)
                {
                    itopIdx = ibotIdx;
                    ihilo = 0;
                    levHigh = sHigh[i].Value.Value;
                    levLow = -1;
                    state = 1;
                }

                switch (state)
                {
                    case 1:
                        // A higher high in any of states 1 to 4 raises the top and drops back to
                        // state 1, discarding progress toward confirmation.
                        if (sHigh[i].Value.Value > levHigh)
                        {
                            levHigh = sHigh[i].Value.Value;
                            state = 1;
                        }
                        else
                        {
                            state = 2;
                        }
                        break;
                    case 2:
                        if (sHigh[i].Value.Value > levHigh)
                        {
                            levHigh = sHigh[i].Value.Value;
                            state = 1;
                        }
                        else
                        {
                            ihilo = i;
                            levLow = sLow[i].Value.Value;
                            state = 3;
                        }
                        break;
                    case 3:
                        if (sHigh[i].Value.Value > levHigh)
                        {
                            levHigh = sHigh[i].Value.Value;
                            state = 1;
                        }
                        else
                        {
                            if (sLow[i].Value.Value < levLow)
                            {
                                levLow = sLow[i].Value.Value;
                                ihilo = i;
                                state = 3;
                            }
                            else
                            {
                                // Confirmation needs two bars in a row with neither a new high nor
                                // a new low (3 to 4, then 4 to 5); a new low in state 4 returns to
                                // 3.
                                state = 4;
                            }
                        }
                        break;
                    case 4:
                        if (sHigh[i].Value.Value > levHigh)
                        {
                            levHigh = sHigh[i].Value.Value;
                            state = 1;
                        }
                        else
                        {
                            if (sLow[i].Value.Value < levLow)
                            {
                                levLow = sLow[i].Value.Value;
                                ihilo = i;
                                state = 3;
                            }
                            else
                            {
                                state = 5;
                            }
                        }
                        break;
                }

                // The bar that reaches state 5 is always inside the range. Later bars stay in
                // state 5, since the switch has no case 5, while they remain within levLow and
                // levHigh.
                if (!(state == 5)) continue;
                if (sLow[i].Value.Value >= levLow && sHigh[i].Value.Value <= levHigh)
                {
                    continue;
                }

                {
                    double xPtop = chart.GetXPixel(itopIdx);
                    double xPbot = chart.GetXPixel(ibotIdx);
                    double yPtop = UJZrHlYXNM.Panel.GetY(levHigh);
                    double yPbot = UJZrHlYXNM.Panel.GetY(levLow);

                    var rr = ShapeFactory.nZr9Jp7KyU(xPtop, yPtop, xPbot, yPbot, bgUp, rectsU);
                    rr.k9kcH8OMoO.Opacity = 0.5;

                    ShapeFactory.bCF9CEgSfM(xPtop, yPtop, xPbot, yPbot, bgEnv, bdEnv, linesU);

                    ShapeFactory.nZr9Jp7KyU(xPtop, yPbot, xPbot, UJZrHlYXNM.Panel.GetY(levLow - levLow * chart.AmNZM2HtjD), brZig, rectsU);
                }
                // Stepping i and ibotIdx back makes the loop re-read the breakout bar in state 0,
                // so it opens the next range.
                state = 0;
                ibotIdx--;
                i--;
            }

            linesU.B5yYvAhmWL();
            rectsU.B5yYvAhmWL();

            // The ZIndex setters put fills and bands on one layer and envelope markers on another.
            rectsU.UiBYQbWGlN(zu);
            linesU.UiBYQbWGlN(zd);
            return true;
        }
        #endregion

        #region RemovePaint
        public override void RemovePaint()
        {
            _linesU.fIfYd97Hir();
            _rectsU.fIfYd97Hir();
        }
        #endregion

    }
}
