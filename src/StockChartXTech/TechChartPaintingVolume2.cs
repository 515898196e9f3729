using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using JalvaDor;

namespace StockChartXTech
{
    /// <summary>
    /// Scans the visible bars with a small state machine, boxing each swing range from its highest
    /// high to its lowest low and marking a block below the low.
    /// </summary>
    internal class TechChartPaintingVolume2 : PaintingManager
    {
        private readonly ElementCollection<DrawRectangle> _listImg;
        private readonly ElementCollection<DrawText> _listText;
        public TechChartPaintingVolume2(Series s)
            : base(s)
        {
            _listImg = new ElementCollection<DrawRectangle>();
            _listText = new ElementCollection<DrawText>();
        }

        public void Init(Series s)
        {
            Series = s;
        }
        /// <summary>
        /// Returns false, drawing nothing new, unless this is the Close series and matching Low and
        /// High series exist.
        /// </summary>
        public override bool Paint()
        {
            var api = Series.OwnerPanel.ChartX;
            // These shared lists are cleared before the checks, so they are emptied even when
            // painting is skipped.
            api.arrTriangle.Clear();
            api.arrRenko.Clear();
            api.arrTextBlock.Clear();
            if (Series.OHLCType != SeriesTypeOHLC.Close)
                return false;
            var zer = Series;
            var ser = api.GetSeriesOHLCV(Series, SeriesTypeOHLC.Low);
            if (ser == null)
                return false;
            var serh = api.GetSeriesOHLCV(Series, SeriesTypeOHLC.High);
            if (serh == null)
                return false;
            var upbrush = new SolidColorBrush(Color.FromArgb(255, 0, 0, 255));
            var dnbrush = new SolidColorBrush(Color.FromArgb(255, 100, 115, 255));
            var bgbrush = new SolidColorBrush(Color.FromArgb(255, 240, 240, 240));
            var bcbrush = new SolidColorBrush(Color.FromArgb(255, 150, 150, 150));
            var tribrush = PaintingHelper.GetMyBrush(Color.FromArgb(255, 255, 255, 255), Colors.Red);
            double maxh = 0;
            double minh = 0;
            int maxi = 0;
            int minx = 0;
            int startx = 0;
            int i2 = 0;
            int step = 0;
            var canvas = Series.OwnerPanel.RootCanvas;
            var img = _listImg;
            var txt = _listText;

            txt.SetCanvas(canvas);
            img.SetCanvas(canvas);
            txt.BeginPaint();
            img.BeginPaint();
            // i indexes the data while i2 counts scanned bars from the start record; both are
            // stepped back together when a range closes.
            for (var i = api.GetStartRecord(); i < api.LastVisibleRecord; i++, i2++)
            {
                // Bars missing any of close, high or low are skipped without advancing the state.
                if (!zer[i].Value.HasValue)
                    continue;
                if (!serh[i].Value.HasValue)
                    continue;
                if (!ser[i].Value.HasValue)
                    continue;
                // On the final visible bar the range still open is closed; its box is drawn only
                // if the scan reached step 5 or a low was recorded, but the marker is always
                // drawn.
                if (i == api.LastVisibleRecord - 1)
                {
                    // x values come from GetXPixel and y values from GetY, despite the local
                    // names; the argument order to AddRectangle matches the closed-range case.
                    var x1 = api.GetXPixel(startx);
                    var y1 = api.GetXPixel(i2);
                    var x2 = Series.OwnerPanel.GetY(maxh);
                    var y2 = Series.OwnerPanel.GetY(minh);
                    if (step == 5)
                    {
                        PaintingHelper.AddRectangle(x1, x2, y1 + 2, y2, upbrush, img).Rectangle.Opacity = 0.5;
                        PaintingHelper.DrawLine(x1, x2, y1 + 2, y2, bgbrush, bcbrush, txt);
                    }
                    else if (minx > 0)
                    {
                        PaintingHelper.AddRectangle(x1, x2, y1 + 2, y2, dnbrush, img).Rectangle.Opacity = 0.5;
                        PaintingHelper.DrawLine(x1, x2, y1 + 2, y2, bgbrush, bcbrush, txt);
                    }

                    // The marker extends below the low by TriangleOffsetRatio of the low's price;
                    // y3 is clamped so its top is never above the box bottom.
                    var y3 = Series.OwnerPanel.GetY(minh - minh * api.TriangleOffsetRatio);
                    if (y3 < y2)
                        y3 = y2;
                    PaintingHelper.AddRectangle(x1, y2, y1 + 2, y3, tribrush, img);
                    break;
                }
                // Step 0 starts a new range at the current bar with its high as the running
                // maximum; minh of -1 marks that no low is set yet.
                if (step == 0)
                {
                    startx = i2;
                    minx = 0;
                    maxh = serh[i].Value.Value;
                    minh = -1;
                    step = 1;
                }
                // Steps 1 to 4 require consecutive bars without a new high: one to stop rising,
                // one to take a first low, then two without a lower low. A new high always returns
                // to step 1.
                switch (step)
                {
                    case 1:
                        {
                            if (serh[i].Value.Value > maxh)
                            {
                                maxh = serh[i].Value.Value;
                                step = 1;
                            }
                            else
                                step = 2;
                            break;
                        }
                    case 2:
                        {
                            if (serh[i].Value.Value > maxh)
                            {
                                maxh = serh[i].Value.Value;
                                step = 1;
                            }
                            else
                            {
                                // minx stores the data index of the low, while startx stores a
                                // scan count.
                                minx = i;
                                minh = ser[i].Value.Value;
                                step = 3;
                            }
                            break;
                        }
                    case 3:
                        {
                            if (serh[i].Value.Value > maxh)
                            {
                                maxh = serh[i].Value.Value;
                                step = 1;
                            }
                            else
                            {
                                if (ser[i].Value.Value < minh)
                                {
                                    minh = ser[i].Value.Value;
                                    minx = i;
                                    step = 3;
                                }
                                else
                                {
                                    step = 4;
                                }
                            }
                            break;
                        }
                    case 4:
                        {
                            if (serh[i].Value.Value > maxh)
                            {
                                maxh = serh[i].Value.Value;
                                step = 1;
                            }
                            else
                            {
                                if (ser[i].Value.Value < minh)
                                {
                                    minh = ser[i].Value.Value;
                                    minx = i;
                                    step = 3;
                                }
                                else
                                {
                                    step = 5;
                                }
                            }
                            break;
                        }
                }
                // Once in step 5 the range is confirmed; the next bar breaking below the low or
                // above the high closes and draws it.
                if (step == 5)
                {
                    if (ser[i].Value.Value < minh ||
                        serh[i].Value.Value > maxh)
                    {
                        var x1 = api.GetXPixel(startx);
                        var y1 = api.GetXPixel(i2);
                        var x2 = Series.OwnerPanel.GetY(maxh);
                        var y2 = Series.OwnerPanel.GetY(minh);
                        PaintingHelper.AddRectangle(x1, x2, y1, y2, upbrush, img).Rectangle.Opacity = 0.5;
                        PaintingHelper.DrawLine(x1, x2, y1, y2, bgbrush, bcbrush, txt);
                        PaintingHelper.AddRectangle(x1, y2, y1, Series.OwnerPanel.GetY(minh - minh * api.TriangleOffsetRatio), tribrush, img);
                        // Stepping both counters back re-runs the breaking bar so it starts the
                        // next range at step 0.
                        step = 0;
                        i2--;
                        i--;
                    }
                }
            }
            txt.EndPaint();
            img.EndPaint();

            // Z indexes are set after EndPaint so every element is ordered, including reused ones.
            img.ForEach(r => r.ZIndex = ZIndexes.TechRectangle);
            txt.ForEach(r => r.ZIndex = ZIndexes.TechText);

            return true;
        }
        public override void RemovePaint()
        {
            _listText.RemoveAll();
            _listImg.RemoveAll();
        }
    }
    /// <summary>
    /// Base for painters bound to a series; Paint returns whether anything was drawn.
    /// </summary>
    internal abstract class PaintingManager
    {
        internal Series Series;
        public PaintingManager(Series s)
        {
            Series = s;
        }
        internal void SetSeries(SeriesExtended s)
        {
            Series = s;
        }
        public abstract bool Paint();
        public abstract void RemovePaint();
    }
}
