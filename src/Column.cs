/*
 * Draws a series as columns on the panel's base render layer. Each calculated point becomes a
 * rectangle, widened by half a candle on each side. Paint checks activity and the visible range,
 * then PaintSettings decides whether negative values are present and which close and open series
 * to follow. FamilyColumn passes these to a FamilyColumn calculator over the visible records. Each
 * point is drawn as a filled rectangle, or as a one-pixel vertical line when the box would be one
 * pixel wide or less, using the pen chosen by its Up, Normal or Down tag. For a Line-type
 * superposed series, heights are scaled by the ratio of this series' range to the range of the
 * foremost series.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using JalvaDor.Models;
using JalvaDor.Controls;
using JalvaDor.PaintObjects;
using JalvaDor.DataManager;
using JalvaDor.BaseClasses;
using JalvaDor.Indicators;
using JalvaDor.Settings;
using JalvaDor.Collections;
using JalvaDor.Licensing;
using JalvaDor.Exceptions;
using JalvaDor.PaintObjects.Special;
using IUV.Engine.iChartQFormula;
using Formula = IUV.Engine.SpreadsFormula.Formula;

namespace JalvaDor
{
    public sealed class Column : Series
    {
        public Column(string name, SeriesTypeEnum seriesType, SeriesTypeOHLC seriesTypeOHLC, ChartPanel chartPanel)
            : base(name, seriesType, seriesTypeOHLC, chartPanel)
        {
            seriesBarType = StandSeriesBarType.Column;

            Init();
            // While this is true, PaintSettings marks the series negative without scanning any
            // values and CalculateLine runs in oscillator mode.
            ForceOscilatorPaint = true;
        }

        private bool isNegative;
        private bool paintOscilator;
        private Series follow_close;
        private Series follow_open;

        private VisualHost VHbase;

        private VisualHostConfig stickPenUp;
        private VisualHostConfig stickPenNorm;
        private VisualHostConfig stickPenDown;
        internal StandSeriesBarType seriesBarType;

        internal override void UnSubscribe()
        {
            base.UnSubscribe();
        }

        public bool ForceOscilatorPaint { get; set; }
        public bool ForceLinearPaint { get; set; }
        /// <summary>
        /// A positive value removes the half-candle widening. It is handed to the calculator before
        /// the points are read.
        /// </summary>
        public double StandardValue { get; set; }

        internal override void Paint()
        {
            // Unlike CollectBidVolume, this guard does not test whether FirstRecord itself is
            // negative.
            if (IsPaintLocked || !IsActive
                || FirstVisibleRecord < 0 || FirstVisibleRecord < PPanel.MyCS.FirstRecord)
                return;

            CalculatePoints(true);
            PaintSettings();

            PaintAll();
        }

        private void PaintAll()
        {
            FamilyColumn();
        }

        private void FamilyColumn()
        {
            // Only the range from FirstRecord to LastVisibleRecord is calculated, not the whole
            // record set.
            FamilyColumn famCol = new FamilyColumn(PPanel.MyCS.FirstRecord, PPanel.MyCS.LastVisibleRecord, isNegative, realMin, this, paintOscilator);
            famCol.CalculateLine(ForceOscilatorPaint);
            famCol.RS_TimesX(follow_close);
            famCol.RS_TimesY(follow_open);
            famCol.RS_TimesZ(OHLCType);
            
            Color UpColor = this.UpColor == null ? PPanel.MyCS.ChartUpColor : (Color)this.UpColor;
            Color DownColor = this.DownColor == null ? PPanel.MyCS.ChartDownColor : (Color)this.DownColor;
            Color NormalColor = NSColor;

            // The first paint creates the host and the pens; later paints only resize the host to
            // the render layer.
            if (VHbase == null)
            {
                VHbase = new VisualHost((int)PPanel.RenderObjBase.ActualWidth, (int)PPanel.RenderObjBase.ActualHeight); VHbase.Tag = this;
                PPanel.RenderObjBase.Children.Add(VHbase); System.Windows.Controls.Panel.SetZIndex(VHbase, SettingsManager.Z_INDEX_SERIES);

                stickPenUp = new VisualHostConfig();
                stickPenNorm = new VisualHostConfig();
                stickPenDown = new VisualHostConfig(); 
            }
            else
            {
                VHbase.Resize((int)PPanel.RenderObjBase.ActualWidth, (int)PPanel.RenderObjBase.ActualHeight);
            }

            // The drawing is opened before the pens are configured. No Add happens until the pens
            // are ready, so this order is harmless.
            VHbase.RenderOpen(false);
            stickPenDown.StrokeThickness = stickPenNorm.StrokeThickness = stickPenUp.StrokeThickness = (double)StrokeThickness;
            VHbase.Opacity = (double)Opacity;

            JalvaDor.PaintObjects.Types.VisualHostConfig_VisualHostPenObject(stickPenUp, StrokeType);
            JalvaDor.PaintObjects.Types.VisualHostConfig_VisualHostPenObject(stickPenDown, StrokeType);
            JalvaDor.PaintObjects.Types.VisualHostConfig_VisualHostPenObject(stickPenNorm, StrokeType);

            // Fill and stroke share one brush per pen. The colours follow the brush cases: Up uses
            // stickPenNorm (UpColor), Normal uses stickPenDown (NormalColor), and Down uses
            // stickPenUp (DownColor).
            stickPenUp.Fill = stickPenUp.Stroke = new SolidColorBrush(DownColor); Record.Freeze(stickPenUp.Stroke);
            stickPenDown.Fill = stickPenDown.Stroke = new SolidColorBrush(NormalColor); Record.Freeze(stickPenDown.Stroke);
            stickPenNorm.Fill = stickPenNorm.Stroke = new SolidColorBrush(UpColor); Record.Freeze(stickPenNorm.Stroke);

            // With hollow up candles, up columns are filled with the layer background, so only
            // their outline shows.
            if (PPanel.MyCS.CandleUpHollow)
                stickPenNorm.Fill = PPanel.RenderObjBase.Background;
            else // otherwise the candle fill should be just as the stroke
                stickPenNorm.Fill = stickPenNorm.Stroke;

            // Example: with a HalfCandle of 3 and a point at X1 = X2 = 100, the box spans 97 to
            // 103, which is 6 wide.
            double barHalfspan = StandardValue > 0 
                ? 0
                : PPanel.GetZoomInfo().ZoomLevel.HalfCandle; // width

            double Multiplier = 1;
            // Superposition scaling applies only to Line indicators.
            if (_indicatorType != IndicatorType.Line)
            {
                IsSuperposition = false;
                famCol.StandardValue = 0;
            } 
            else
            {
                // For Line indicators this replaces the hollow fill chosen above with a solid
                // UpColor fill.
                stickPenNorm.Fill = new SolidColorBrush(UpColor);
            }

            if (IsSuperposition)
            {
                // The reference is the first series on the panel that has VarietyInfo and is not
                // itself superposed.
                Series foremostSeries = Panel.AllSeriesCollection.FirstOrDefault(a => a.VarietyInfo != null && !a.IsSuperposition);
                if (foremostSeries != null)
                {
                    double today_max = foremostSeries.Max, today_min = foremostSeries.Min
                        , today_span = today_max - today_min;

                    double backward_max = Max, backward_min = Min
                          , backward_span = backward_max - backward_min;

                    // Example: if this series spans 50 and the reference spans 200, the multiplier
                    // is 0.25. When either span is zero, the division is skipped and the
                    // calculator's multiplier is left unchanged.
                    if (today_span != 0 && backward_span != 0)
                    {
                        Multiplier = backward_span / today_span;
                        famCol.Multiplier = Multiplier;
                    }
                }
            }

            famCol.StandardValue = StandardValue;
            foreach (var cPoint in famCol.GetLazyPointValues())
            {
                switch (cPoint.Brush)
                {
                    case BrushType.Up:
                        var outBox = new Rect(new Point(cPoint.X1 - barHalfspan, cPoint.Y1), new Point(cPoint.X2 + barHalfspan, cPoint.Y2));
                        // Boxes one pixel wide or narrower become a vertical line. Adding 0.5 to
                        // the truncated centre places a one-pixel WPF stroke on a whole pixel. For
                        // example, X1 = 100 and X2 = 100.6 with no widening give a line at 100.5.
                        if (outBox.Width <= 1)
                            VHbase.Add(stickPenNorm, new Point((int)((cPoint.X1 + cPoint.X2) / 2)+0.5, outBox.Top), new Point((int)((cPoint.X1 + cPoint.X2)/2)+0.5, outBox.Top + outBox.Height), 1);
                        else
                            VHbase.Add(stickPenNorm, outBox);
                        break;
                    case BrushType.Normal:
                        outBox = new Rect(new Point(cPoint.X1 - barHalfspan, cPoint.Y1), new Point(cPoint.X2 + barHalfspan, cPoint.Y2));
                        if (outBox.Width <= 1)
                            VHbase.Add(stickPenDown, new Point((int)((cPoint.X1 + cPoint.X2) / 2)+0.5, outBox.Top), new Point((int)((cPoint.X1 + cPoint.X2)/2 )+0.5, outBox.Top + outBox.Height), 1);
                        else
                            VHbase.Add(stickPenDown, outBox);
                        break;
                    case BrushType.Down:
                        outBox = new Rect(new Point(cPoint.X1 - barHalfspan, cPoint.Y1), new Point(cPoint.X2 + barHalfspan, cPoint.Y2));
                        if (outBox.Width <= 1)
                            VHbase.Add(stickPenUp, new Point((int)((cPoint.X1 + cPoint.X2) / 2)+0.5, outBox.Top), new Point((int)((cPoint.X1 + cPoint.X2)/2)+0.5, outBox.Top + outBox.Height), 1);
                        else
                            VHbase.Add(stickPenUp, outBox);
                        break;
                }
            }

            VHbase.RenderClose();
        }

        private void PaintSettings()
        {
            // The oscillator mode applies only when the chart's VolumeUpDown is on and the
            // indicator is not a Line.
            paintOscilator = PPanel.MyCS.VolumeUpDown && _indicatorType != IndicatorType.Line;
            isNegative = false;
            // isNegative is set directly when ForceOscilatorPaint is on. With both force flags
            // off, the visible values are scanned instead. ForceLinearPaint alone leaves
            // isNegative false.
            if (ForceOscilatorPaint == false)
            {
                if (false == ForceLinearPaint)
                {
                    // The loop stops before LastVisibleRecord, so that record is not checked.
                    for (int ix = PPanel.MyCS.FirstRecord; ix < PPanel.MyCS.LastVisibleRecord; ix++)
                    {
                        // Null values are skipped. The first value that fails the test ">= 0"
                        // marks the series negative and ends the scan.
                        if (this[ix].Value != null && !(this[ix].Value >= 0))
                        {
                            isNegative = true;
                            break;
                        }
                    }
                }
            }
            else
                isNegative = true;
            
            follow_close = PPanel.MyCS.GetSeriesOHLCV(this, SeriesTypeOHLC.Close);
            follow_open = PPanel.MyCS.GetSeriesOHLCV(this, SeriesTypeOHLC.Open);
            // With neither a close series nor a follow series available, the oscillator mode is
            // turned off.
            if (follow_close == null)
            {
                if (PPanel.MyCS.VolumeUpDownFollowSeries != null)
                    follow_close = PPanel.MyCS.VolumeUpDownFollowSeries;
                else
                {
                    paintOscilator = false; 
                    return;
                }
            }
        }

        /// <summary>
        /// All three pens get the single NSColor brush until the next Paint reassigns the per-brush
        /// colours. Fills are left as they were.
        /// </summary>
        internal override void SetStrokeColor()
        {
            if (stickPenUp != null)
            {
                SolidColorBrush foreColor = new SolidColorBrush(NSColor);
                stickPenUp.Stroke = foreColor;
                stickPenDown.Stroke = foreColor;
                stickPenNorm.Stroke = foreColor;
            }
        }

        /// <summary>
        /// Updates the pens in place. This does nothing before the first paint, and Paint reapplies
        /// the value anyway.
        /// </summary>
        internal override void SetStrokeThickness()
        {
            if (stickPenUp != null)
            {
                double strokeThickness = StrokeThickness;
                stickPenUp.StrokeThickness = stickPenDown.StrokeThickness = stickPenNorm.StrokeThickness = strokeThickness;
            }
        }

        internal override void SetOpacity() 
        { 
            if (VHbase != null) 
                VHbase.Opacity = (double)Opacity; 
        }

        internal override void SetStrokeType()
        {
            if (stickPenUp != null)
            {
                JalvaDor.PaintObjects.Types.VisualHostConfig_VisualHostPenObject(stickPenUp, StrokeType);
                JalvaDor.PaintObjects.Types.VisualHostConfig_VisualHostPenObject(stickPenDown, StrokeType);
                JalvaDor.PaintObjects.Types.VisualHostConfig_VisualHostPenObject(stickPenNorm, StrokeType);
            }
        }

        /// <summary>
        /// Detaches and disposes the host on the base layer and drops the pens, so the next Paint
        /// rebuilds them.
        /// </summary>
        internal override void RemovePaint()
        {
            if (stickPenUp != null)
            {
                PPanel.RenderObjBase.Children.Remove(VHbase);
                VHbase.Dispose(); VHbase = null;

                stickPenNorm = null; stickPenUp = null; stickPenDown = null;
            }
        }

        internal override void MoveToPanel(ChartPanel chartPanel)
        {
            // Removal comes first, because RemovePaint works on the panel PPanel still refers to,
            // which must be the old one.
            this.RemovePaint();
            this.PPanel.CollectSeries(this);
            this.PPanel = chartPanel;
            this.PPanel.AppendSeries(this);
            base.MoveToPanel(chartPanel);
        }
    }
}
