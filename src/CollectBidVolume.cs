/*
 * Draws a series as vertical line segments on the panel's ask render layer. Paint first checks
 * that the series is active and that the visible range is valid. CalculatePoints and PaintSettings
 * then refresh the fields that FamilyCollectBidVolume reads: the oscillator flag and the close and
 * open series to follow. FamilyAskBidVolume turns the records into segments tagged Up, Normal or
 * Down, and each segment is drawn with a matching pen into a VisualHost. That host is created on
 * the first paint and reused afterwards. The Set* overrides adjust the pens and host between
 * paints, and RemovePaint tears them down so that the next Paint builds them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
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
    public sealed class CollectBidVolume : Series
    {
        public CollectBidVolume(string name, SeriesTypeEnum seriesType, SeriesTypeOHLC seriesTypeOHLC, ChartPanel chartPanel)
            : base(name, seriesType, seriesTypeOHLC, chartPanel)
        {
            this.recordsCollect = new SynchronizedCollection<JalvaDor.DataManager.DataManager.RecordModus>();

            Init();
        }

        /// <summary>
        /// Both flags are recomputed by PaintSettings on every Paint and passed to
        /// FamilyAskBidVolume. isNegative is reset to false each time.
        /// </summary>
        private bool paintOscilator;
        private bool isNegative;
        /// <summary>
        /// These are the close and open series the segments follow. When no close series is found,
        /// follow_close falls back to the chart's VolumeUpDownFollowSeries.
        /// </summary>
        private Series follow_close;
        private Series follow_open;

        /// <summary>
        /// The drawing surface is created on the first paint and released by RemovePaint. While it
        /// is null, nothing has been drawn.
        /// </summary>
        private VisualHost VHbase;

        /// <summary>
        /// The three pens are created together with VHbase and cleared together. Because of that,
        /// the other methods test stickPenUp for null as the check for all of them.
        /// </summary>
        private VisualHostConfig stickPenUp;
        private VisualHostConfig stickPenNorm;
        private VisualHostConfig stickPenDown;
        private readonly SynchronizedCollection<DataManager.DataManager.RecordModus> recordsCollect;

        /// <summary>
        /// When true, every segment is mirrored vertically inside the paintable height before it is
        /// drawn.
        /// </summary>
        public bool Reverse { get; set; }

        internal override JalvaDor.DataManager.DataManager DM { get { return this.PPanel.MyCS.DataManager; } }

        internal override void UnSubscribe()
        {
            base.UnSubscribe();
        }

        internal override void Paint()
        {
            // Skips painting while painting is locked, while the series is inactive, or while the
            // first visible record is negative or lies before the chart's first record.
            if (IsPaintLocked || !IsActive
                || FirstVisibleRecord < 0 || FirstVisibleRecord < PPanel.MyCS.FirstRecord || PPanel.MyCS.FirstRecord < 0)
                return;

            CalculatePoints(true);
            PaintSettings();

            PaintAll();
        }

        private void PaintAll()
        {
            FamilyCollectBidVolume();
        }

        private void FamilyCollectBidVolume()
        {
            // The calculator covers every record from 0 to RecordCount-1. Math.Max keeps the end
            // index at 0 rather than -1 when there are no records.
            var bAskVolumeDeltaBars = new FamilyAskBidVolume(0, System.Math.Max(PPanel.MyCS.DataManager.RecordCount-1,0), isNegative, realMin, this, paintOscilator);
            bAskVolumeDeltaBars.CalculateLine(true);
            // These calls run after CalculateLine and use the follow series that PaintSettings
            // stored during this same Paint.
            bAskVolumeDeltaBars.RS_TimesX(follow_close);
            bAskVolumeDeltaBars.RS_TimesY(follow_open);
            bAskVolumeDeltaBars.RS_TimesZ(OHLCType);
            
            // A null per-series colour falls back to the chart-wide up or down colour.
            Color UpColor = this.UpColor == null ? PPanel.MyCS.ChartUpColor : (Color)this.UpColor;
            Color DownColor = this.DownColor == null ? PPanel.MyCS.ChartDownColor : (Color)this.DownColor;
            Color NormalColor = NSColor;
            
            // The first paint builds the host at the render layer's current size and gives it the
            // series Z-index. Later paints only resize it, so the host follows layout changes.
            if (VHbase == null)
            {
                VHbase = new VisualHost((int)PPanel.RenderObjBaseAsk.ActualWidth, (int)PPanel.RenderObjBaseAsk.ActualHeight); VHbase.Tag = this;
                PPanel.RenderObjBaseAsk.Children.Add(VHbase); System.Windows.Controls.Panel.SetZIndex(VHbase, SettingsManager.Z_INDEX_SERIES);

                stickPenUp = new VisualHostConfig();
                stickPenNorm = new VisualHostConfig();
                stickPenDown = new VisualHostConfig();
            }
            else
            {
                VHbase.Resize((int)PPanel.RenderObjBaseAsk.ActualWidth, (int)PPanel.RenderObjBaseAsk.ActualHeight);
            }

            // Thickness, opacity and stroke type are reapplied on every paint, so they pick up the
            // current series properties.
            stickPenDown.StrokeThickness = stickPenNorm.StrokeThickness = stickPenUp.StrokeThickness = (double)StrokeThickness;
            VHbase.Opacity = (double)Opacity;

            JalvaDor.PaintObjects.Types.VisualHostConfig_VisualHostPenObject(stickPenUp, StrokeType);
            JalvaDor.PaintObjects.Types.VisualHostConfig_VisualHostPenObject(stickPenDown, StrokeType);
            JalvaDor.PaintObjects.Types.VisualHostConfig_VisualHostPenObject(stickPenNorm, StrokeType);

            // Colours follow the brush case rather than the pen names. Up points use stickPenNorm
            // (UpColor), Normal points use stickPenDown (NormalColor), and Down points use
            // stickPenUp (DownColor).
            stickPenUp.Stroke = new SolidColorBrush(DownColor);  Record.Freeze(stickPenUp.Stroke);
            stickPenDown.Stroke = new SolidColorBrush(NormalColor); Record.Freeze(stickPenDown.Stroke);
            stickPenNorm.Stroke = new SolidColorBrush(UpColor); Record.Freeze(stickPenNorm.Stroke);

            // Every Add between RenderOpen and RenderClose makes up the new drawing for this
            // paint.
            VHbase.RenderOpen(false);
            foreach (var cPoint in bAskVolumeDeltaBars.GetLazyPointValues())
            {
                if (Reverse)
                {
                    // Example: with a PaintableHeight of 300, a Y1 of 40 becomes 260. The point
                    // objects are changed in place.
                    cPoint.Y1 = PPanel.PaintableHeight - cPoint.Y1;
                    cPoint.Y2 = PPanel.PaintableHeight - cPoint.Y2;
                }

                // A point whose brush matches none of these cases is not drawn.
                switch (cPoint.Brush)
                {
                    case BrushType.Up:
                        VHbase.Add(stickPenNorm, new Point(cPoint.X1, cPoint.Y1), new Point(cPoint.X2, cPoint.Y2), 1);
                        break;
                    case BrushType.Normal:
                        VHbase.Add(stickPenDown, new Point(cPoint.X1, cPoint.Y1), new Point(cPoint.X2, cPoint.Y2), 1);
                        break;
                    case BrushType.Down:
                        VHbase.Add(stickPenUp, new Point(cPoint.X1, cPoint.Y1), new Point(cPoint.X2, cPoint.Y2), 1);
                        break;
                }
            }

            VHbase.RenderClose();
        }

        private void PaintSettings()
        {
            // The oscillator mode applies only when the chart's VolumeUpDown is on and this series
            // shows volume.
            paintOscilator = PPanel.MyCS.VolumeUpDown && OHLCType == SeriesTypeOHLC.Volume;
            isNegative = false;
            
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
        /// All three pens get the single NSColor brush. This replaces the up and down colours only
        /// until the next Paint assigns the per-brush colours again.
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
            // Without a host there is nothing to update, and the next Paint sets the opacity
            // itself.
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
        /// Detaches and disposes the host and drops the pens. The next Paint then recreates all of
        /// them on whatever panel is current.
        /// </summary>
        internal override void RemovePaint()
        {
            if (stickPenUp != null)
            {
                PPanel.RenderObjBaseAsk.Children.Remove(VHbase);
                VHbase.Dispose(); VHbase = null;

                stickPenNorm = null; stickPenUp = null; stickPenDown = null;
            }
        }

        internal override void MoveToPanel(ChartPanel chartPanel)
        {
            // The visuals must be removed while PPanel still refers to the old panel, because
            // RemovePaint detaches them from PPanel's render layer.
            RemovePaint();
            PPanel.CollectSeries(this);
            PPanel = chartPanel;
            PPanel.AppendSeries(this);
            base.MoveToPanel(chartPanel);
        }
    }
}
