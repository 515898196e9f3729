/*
 * Draws a chart series as one polyline on its own visual host, placed on the panel's root canvas.
 * Paint first checks that there is something visible to draw. ExtractVisibleCurves then picks the
 * paint mode and finds the close and open series, and only after that PaintStuff passes those
 * fields to a PercentLinePainter. PaintStuff turns the painter's segments into points, optionally
 * smooths them, and draws them with one pen. The visual host and its three pen configs are created
 * together on first paint and torn down together by RemovePaint. The Set* overrides change them in
 * place, and only once they exist.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using JalvaDor.Controls;
using JalvaDor.Models;
using JalvaDor.PaintObjects;

#endregion Using

namespace JalvaDor
{
    public sealed class PercentLine : Series
    {
        #region Public Members

        #region Constructor

        public PercentLine(string name, SeriesTypeEnum seriesType, SeriesTypeOHLC seriesTypeOHLC, ChartPanel chartPanel)
            : base(name, seriesType, seriesTypeOHLC, chartPanel)
        {
            Init();
        }

        #endregion Constructor

        #region UnSubscribe

        internal override void UnSubscribe()
        {
            base.UnSubscribe();
        }

        #endregion UnSubscribe

        #region ForceOscilatorPaint

        public bool ForceOscilatorPaint { get; set; }

        #endregion ForceOscilatorPaint

        #region ForceLinearPaint

        public bool ForceLinearPaint { get; set; }

        #endregion ForceLinearPaint

        #endregion Public Members

        #region Internal Members

        #region Paint
        internal override void Paint()
        {
            // Skips painting when there are no records, the series is hidden, or nothing has been
            // painted up to the first visible record.
            if (RecordsCount == 0 || !IsVisible ||
                LastPaintedIndex < 0 ||
                LastPaintedIndex < panel.ChartEngineControl.FirstVisibleRecord)
            {
                return;
            }
            CheckResources(true);

            // Must run before PaintStuff, because it sets extractVolumeUpDown, forcedLinearPaint,
            // priceCloseValue and priceOpenValue, which the painter is built from.
            ExtractVisibleCurves();

            PaintStuff();
        }

        private void PaintStuff()
        {
            var painter = new SeriesPainters.PercentLinePainter(panel.ChartEngineControl.FirstVisibleRecord, panel.ChartEngineControl.LastVisibleRecord,
                                                                forcedLinearPaint, seriesData, this, extractVolumeUpDown);
            painter.SetForceOscilatorPaint(ForceOscilatorPaint);
            painter.SetPriceCloseSeries(priceCloseValue);
            painter.SetPriceOpenSeries(priceOpenValue);
            painter.SetUnderlyingData(UnDerLyingData);

            Color upColor = UpColor ?? panel.ChartEngineControl.UpColor;
            Color downColor = DownColor ?? panel.ChartEngineControl.DownColor;
            Color strokeColor = StrokeColor;

            // On first paint, the host is sized to the canvas and added above other content at the
            // series z-index, and the three pen configs are created with it. On later paints the
            // existing host is only resized to the current canvas size.
            if (visual == null)
            {
                visual = new VisualHost((int)panel.RootCanvas.ActualWidth, (int)panel.RootCanvas.ActualHeight) { Tag = this };
                panel.RootCanvas.Children.Add(visual);
                System.Windows.Controls.Panel.SetZIndex(visual, ZIndexConstants.Series);
                lineUpsPen = new VisualHostConfig();
                pen = new VisualHostConfig();
                lineFlatPen = new VisualHostConfig();
            }
            else
            {
                visual.Resize((int)panel.RootCanvas.ActualWidth, (int)panel.RootCanvas.ActualHeight);
            }

            visual.RenderOpen(true);

            lineUpsPen.StrokeThickness = lineFlatPen.StrokeThickness = pen.StrokeThickness = strokeThickness;
            visual.Opacity = Opacity;
            Types.SetDashStyle(lineUpsPen, StrokeType);
            Types.SetDashStyle(lineFlatPen, StrokeType);
            Types.SetDashStyle(pen, StrokeType);

            // These brushes are set on every paint from the up, down and stroke colours, so they
            // replace the single-colour brush that SetStrokeColor assigns. They are frozen once
            // built.
            lineUpsPen.Stroke = new SolidColorBrush(downColor);
            Utils.FreezeBrush(lineUpsPen.Stroke);
            lineFlatPen.Stroke = new SolidColorBrush(strokeColor);
            Utils.FreezeBrush(lineFlatPen.Stroke);
            pen.Stroke = new SolidColorBrush(upColor);
            Utils.FreezeBrush(pen.Stroke);

            // A superposed series scales against the main series: the painter's MaxValue becomes
            // the first non-null value of the first series that has VarietyInfo and is not itself
            // superposed. If there is no such series or value, MaxValue is left as the painter set
            // it.
            if (this.IsSuperposition)
            {
                var varietyInfo = Panel.AllSeriesCollection.FirstOrDefault(p => p.VarietyInfo != null && !p.IsSuperposition);
                if (varietyInfo != null)
                {
                    var firstValue = varietyInfo.AllValues.FirstOrDefault(p => p.HasValue);
                    if (firstValue != null)
                    {
                        painter.MaxValue = firstValue.Value;
                    }
                }
            }
            var lstPercentLine = painter.GetPercentLineValueType();

            // The capacity is only a size hint: twice the number of visible records.
            List<Point> arBar = new List<Point>((panel.ChartEngineControl.LastVisibleRecord - panel.ChartEngineControl.FirstVisibleRecord) * 2);
            Point lastPoint = new Point();
            // Each segment adds its end point (X2, Y2). After the loop, lastPoint holds the start
            // point (X1, Y1) of the final segment, and that point is appended at the end.
            foreach (SeriesValueType seriesValue in lstPercentLine)
            {
                arBar.Add(new Point(seriesValue.X2, seriesValue.Y2));
                lastPoint.X = seriesValue.X1;
                lastPoint.Y = seriesValue.Y1;
            }

            if (arBar.Count > 0)
            {
                arBar.Add(lastPoint);
            }

            if (SmoothLineChart) { arBar = GetSmooth(arBar, 2); }

            // A line needs at least two points, so a single point is not drawn.
            if (arBar.Count > 1)
            {
                visual.Add(pen, arBar);
            }

            visual.RenderClose();
        }

        #endregion Paint

        #region GetSmooth
        /// <summary>
        /// Returns a copy with the same X values, where each Y is the average of a window that ends
        /// at index i. The averages read from the original list, so smoothed values never feed into
        /// later ones. With n = 2, d = 1 and the window is j = i-1..i. For example, Y values 10,
        /// 20, 40 become 10, 15, 30, because index 0 averages only itself.
        /// </summary>
        private List<Point> GetSmooth(List<Point> points, int n)
        {
            List<Point> retPoints = new List<Point>(points);
            int d = (n + 1) / 2;
            for (int i = 0; i < points.Count; i++)
            {
                double res = 0;
                int total = 0;
                for (int j = Math.Max(0, i - d); j < i + n - d; j++)
                {
                    res += points[j].Y;
                    total++;
                }
                Point t = retPoints[i];
                t.Y = res / total;
                retPoints[i] = t;
            }
            return retPoints;
        }
        #endregion GetSmooth
        #region ExtractVisibleCurves

        private void ExtractVisibleCurves()
        {
            // Up/down volume colouring is wanted only when the chart option is on and the
            // underlying data is Volume.
            extractVolumeUpDown = panel.ChartEngineControl.ShowPercentLineAsUpDownColorInVolumeSeries && UnDerLyingData == SeriesTypeOHLC.Volume;
            forcedLinearPaint = false;

            // ForceOscilatorPaint always sets forcedLinearPaint. When ForceLinearPaint is set, the
            // scan below is skipped and the flag stays false. Otherwise the flag is set only if a
            // visible record from First up to, but not including, Last has a non-null value that
            // is not >= 0, meaning negative or not a number.
            if (!ForceOscilatorPaint)
            {
                if (!this.ForceLinearPaint)
                {
                    for (int i = panel.ChartEngineControl.FirstVisibleRecord; i < panel.ChartEngineControl.LastVisibleRecord; i++)
                    {
                        if (this[i].Value != null && !(this[i].Value >= 0))
                        {
                            forcedLinearPaint = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                forcedLinearPaint = true;
            }

            priceCloseValue = panel.ChartEngineControl.GetSeriesOHLCV(this, SeriesTypeOHLC.Close);
            priceOpenValue = panel.ChartEngineControl.GetSeriesOHLCV(this, SeriesTypeOHLC.Open);

            // When there is no Close series, VolumeUpDownFollowSeries is used in its place. If
            // that is also null, up/down extraction is turned off. priceOpenValue has already been
            // assigned by this point.
            if (priceCloseValue == null)
            {
                if (panel.ChartEngineControl.VolumeUpDownFollowSeries == null)
                {
                    extractVolumeUpDown = false;
                    return;
                }
                priceCloseValue = panel.ChartEngineControl.VolumeUpDownFollowSeries;
            }
        }

        #endregion ExtractVisibleCurves

        #region SetStrokeColor
        /// <summary>
        /// lineUpsPen is only non-null after the first paint, so this does nothing before then. All
        /// three pens share one brush until the next Paint sets separate colours again.
        /// </summary>
        internal override void SetStrokeColor()
        {
            if (lineUpsPen != null)
            {
                var brush = new SolidColorBrush(StrokeColor);
                lineUpsPen.Stroke = brush;
                lineFlatPen.Stroke = brush;
                pen.Stroke = brush;
            }
        }

        #endregion SetStrokeColor

        #region SetStrokeThickness
        internal override void SetStrokeThickness()
        {
            if (lineUpsPen != null)
            {
                lineUpsPen.StrokeThickness = pen.StrokeThickness = lineFlatPen.StrokeThickness = strokeThickness;
            }
        }

        #endregion SetStrokeThickness

        #region SetOpacity

        internal override void SetOpacity()
        {
            if (visual != null)
            {
                visual.Opacity = Opacity;
            }
        }

        #endregion SetOpacity

        #region SetStrokeType
        internal override void SetStrokeType()
        {
            if (lineUpsPen != null)
            {
                Types.SetDashStyle(lineUpsPen, StrokeType);
                Types.SetDashStyle(lineFlatPen, StrokeType);
                Types.SetDashStyle(pen, StrokeType);
            }
        }

        #endregion SetStrokeType

        #region RemovePaint

        /// <summary>
        /// lineUpsPen is created together with the visual, so it stands in for whether anything is
        /// painted. Clearing everything makes the next PaintStuff build a fresh host.
        /// </summary>
        internal override void RemovePaint()
        {
            if (lineUpsPen != null)
            {
                panel.RootCanvas.Children.Remove(visual);
                visual.Dispose();
                visual = null;
                pen = null;
                lineUpsPen = null;
                lineFlatPen = null;
            }
        }

        #endregion RemovePaint

        #region MoveToPanel
        internal override void MoveToPanel(ChartPanel chartPanel)
        {
            // The visual has to be removed while panel still points at the old panel, because
            // RemovePaint takes it off that panel's RootCanvas.
            RemovePaint();
            panel.RemoveSeries(this);
            panel = chartPanel;
            panel.AddSeries(this);
            base.MoveToPanel(chartPanel);
        }

        #endregion MoveToPanel

        #region Public Overrides

        public override string FormatYValueString
        {
            // Built as "0." followed by the string form of Pricesion.
            get { return string.Format("0.{0}", Pricesion); }
        }

        #endregion Public Overrides

        #endregion Internal Members

        #region Private Members

        /// <summary>
        /// These two fields are filled by ExtractVisibleCurves on each paint and handed to the
        /// painter.
        /// </summary>
        private Series priceCloseValue;
        private Series priceOpenValue;
        private bool extractVolumeUpDown;
        private bool forcedLinearPaint;
        /// <summary>
        /// Null until the first paint and again after RemovePaint.
        /// </summary>
        private VisualHost visual;
        private VisualHostConfig lineUpsPen;
        private VisualHostConfig pen;
        private VisualHostConfig lineFlatPen;

        #endregion Private Members
    }
}
