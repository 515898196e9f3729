/*
 * Draws a heat map: one horizontal band per indicator plus each series marked to show in it, one
 * cell per visible record, coloured by where the value sits between that series' visible minimum
 * and maximum. Paint gathers the series, sizes rows and columns from the canvas and chart, then
 * creates rectangles and title labels through the shape factory into two shape lists. Those lists
 * are started before drawing and stopped afterwards, after which their z-order is set. A _painting
 * flag blocks re-entrant painting while one pass runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using JalvaDor;

namespace HeatMapRendering
{
    internal class HeatMapPanel : ChartPanel
    {
        /// <summary>
        /// Colour ramp of 48 opaque brushes, running from pure red at index 0 through white at
        /// index 23 to pure green at index 47. Low values map to the red end and high values to the
        /// green end.
        /// </summary>
        private readonly SolidColorBrush[] _heatBrushes = new SolidColorBrush[]
        {
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, byte.MaxValue, 0, 0)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, byte.MaxValue, 11, 11)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, byte.MaxValue, 22, 22)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, byte.MaxValue, 33, 33)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, byte.MaxValue, 44, 44)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, byte.MaxValue, 55, 55)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, byte.MaxValue, 66, 66)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, byte.MaxValue, 77, 77)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, byte.MaxValue, 88, 88)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, byte.MaxValue, 99, 99)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, byte.MaxValue, 110, 110)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, byte.MaxValue, 121, 121)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, byte.MaxValue, 132, 132)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, byte.MaxValue, 143, 143)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, byte.MaxValue, 154, 154)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, byte.MaxValue, 165, 165)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, byte.MaxValue, 176, 176)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, byte.MaxValue, 187, 187)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, byte.MaxValue, 198, 198)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, byte.MaxValue, 209, 209)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, byte.MaxValue, 220, 220)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, byte.MaxValue, 231, 231)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, byte.MaxValue, 242, 242)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, byte.MaxValue, 255, 255)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, 253, byte.MaxValue, 253)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, 242, byte.MaxValue, 242)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, 231, byte.MaxValue, 231)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, 220, byte.MaxValue, 220)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, 209, byte.MaxValue, 209)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, 198, byte.MaxValue, 198)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, 187, byte.MaxValue, 187)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, 176, byte.MaxValue, 176)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, 165, byte.MaxValue, 165)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, 154, byte.MaxValue, 154)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, 143, byte.MaxValue, 143)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, 132, byte.MaxValue, 132)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, 121, byte.MaxValue, 121)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, 110, byte.MaxValue, 110)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, 99, byte.MaxValue, 99)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, 88, byte.MaxValue, 88)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, 77, byte.MaxValue, 77)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, 66, byte.MaxValue, 66)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, 55, byte.MaxValue, 55)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, 44, byte.MaxValue, 44)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, 33, byte.MaxValue, 33)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, 22, byte.MaxValue, 22)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, 11, byte.MaxValue, 11)), 
            new SolidColorBrush(Color.FromArgb(byte.MaxValue, 0, byte.MaxValue, 0))
        };

        private readonly ShapeCollections.ShapeList<ShapeModels.Rect> _rects = new ShapeCollections.ShapeList<ShapeModels.Rect>();

        private readonly ShapeCollections.ShapeList<LabelModels.LabelBlock> _labels = new ShapeCollections.ShapeList<LabelModels.LabelBlock>();

        internal HeatMapPanel(global::JalvaDor.StockChartX chartX)
        {
            this._chartX = chartX;
            this._isHeatMap = true;
            // The dictionary source URI comes from the string table, and only its
            // PlotCanvasBackground entry is used, as the panel background.
            ResourceDictionary resources = new ResourceDictionary
            {
                Source = new Uri(StringTables.StringLookup.GetString(3144), UriKind.RelativeOrAbsolute)
            };
            base.Background = (Brush)resources["PlotCanvasBackground"];
        }

        internal override void Paint()
        {
            // Painting before the template is loaded, or while a pass is already running, is
            // skipped.
            if (!this._templateLoaded || this._painting)
            {
                TraceLog.Write("StockChartX");
                return;
            }
            this._rects.SetContainer(this._rootCanvas);
            this._rects.Start();
            this._labels.SetContainer(this._rootCanvas);
            this._labels.Start();
            // Indicators come first and the flagged series after them, which fixes the
            // top-to-bottom row order.
            List<Series> allSeries = Enumerable.ToList<Series>(Enumerable.Cast<Series>(this._chartX.IndicatorsCollection));
            IEnumerable<Series> shownSeries = Enumerable.Where<Series>(this._chartX.SeriesCollection, (Series s) => s.ShowInHeatMap);
            allSeries.AddRange(shownSeries);
            // With nothing to draw, both lists are still stopped so the Start calls above are
            // closed.
            if (Enumerable.Count<Series>(allSeries) == 0)
            {
                TraceLog.Write("StockChartX");
                this._rects.Stop();
                this._labels.Stop();
                return;
            }
            this._painting = true;
            // Row height divides by every gathered series, but row only advances for series that
            // have records, so an empty series draws nothing and leaves its share of height unused
            // at the bottom.
            double rowHeight = this._rootCanvas.ActualHeight / (double)allSeries.Count;
            // The record range is end-exclusive, so there is one column per visible record. For
            // records 100 to 150 over 500 units, each column is 10 wide.
            double columnWidth = this._chartX.PaintableWidth / (double)(this._chartX.LastVisibleRecord - this._chartX.GetFirstVisibleRecord());
            int row = 0;
            foreach (Series series in allSeries)
            {
                double min;
                double max;
                series.GetDataManager().VisibleMinMax(series.SeriesIndex, out min, out max);
                if (series.GetRecordCount() != 0)
                {
                    int column = 0;
                    for (int i = this._chartX.GetFirstVisibleRecord(); i < this._chartX.LastVisibleRecord; i++)
                    {
                        double? value = series[i].Value;
                        // A missing value, or a series whose visible values are all equal, leaves
                        // the cell undrawn. The min == max test also keeps the colour formula from
                        // dividing by zero. Column still advances, so later cells stay aligned.
                        if (value.HasValue && min != max)
                        {
                            // Scales the value linearly onto the 48-brush ramp and truncates. With
                            // min 10, max 20 and value 15, 47 * 0.5 = 23.5 gives index 23 (white);
                            // value 20 gives 47, and value 10 gives 0.
                            Brush brush = this._heatBrushes[(int)((double)(this._heatBrushes.Length - 1) * (value.Value - min) / (max - min))];
                            double left = (double)column * columnWidth;
                            double top = (double)row * rowHeight;
                            // The right edge is widened by one unit so neighbouring cells overlap,
                            // and the stroke is set to the fill brush so the outline does not show
                            // as a separate colour.
                            ShapeModels.Rect rect = ShapeFactory.Instance.CreateRect(left, top, left + columnWidth + 1.0, top + rowHeight, brush, this._rects);
                            rect.Rectangle.Stroke = brush;
                        }
                        column++;
                    }
                    // The series title is placed 10 units in and 2 below the top of its row, using
                    // the chart's heat-panel label colours and font size.
                    LabelModels.LabelBlock label = ShapeFactory.Instance.CreateLabel(10.0, (double)row * rowHeight + 2.0, series.Title, this._chartX.HeatPanelLabelsForeground, this._chartX.HeatPanelLabelsFontSize, this._chartX.FontFamily, this._labels);
                    label.TextBlock.Background = this._chartX.HeatPanelLabelsBackground;
                    row++;
                }
            }
            this._rects.Stop();
            this._labels.Stop();
            // Z-indexes are assigned after Stop, to every shape left in each list, putting cells
            // and labels on their fixed layers.
            this._rects.ForEach(delegate(ShapeModels.Rect r)
            {
                r.ZIndex = ChartConstants.ZIndexValues.HeatMapCell;
            });
            this._labels.ForEach(delegate(LabelModels.LabelBlock l)
            {
                l.ZIndex = ChartConstants.ZIndexValues.HeatMapLabel;
            });
            this._painting = false;
            TraceLog.Write("StockChartX");
        }

        /// <summary>
        /// The heat map draws no vertical grid lines, so this override does nothing.
        /// </summary>
        internal override void PaintXGrid()
        {
        }
    }
}
