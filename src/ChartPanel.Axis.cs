using System;
using System.Windows;
using System.Windows.Controls;

namespace JalvaDor
{
    /// <summary>
    /// The panel's price scale, right of its canvas (<see cref="PanelColumnDefinitions"/>): a label
    /// at each of the scale's label values, repainted with the panel.
    /// </summary>
    public partial class ChartPanel
    {
        private const double YAxisLabelMargin = 3;

        private readonly Canvas _yAxis = new Canvas { Width = 0, ClipToBounds = true };

        /// <summary>
        /// The columns of a grid laid out as a panel: the price scales around the canvas. The right
        /// scales of all the panels, and the chart's rows under them, share one width, so that their
        /// canvases line up.
        /// </summary>
        internal static void AddYAxisColumns(Grid grid)
        {
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto, SharedSizeGroup = "RightYAxis" });
        }

        /// <summary>
        /// Labels the values of <see cref="YScaleValues"/> in <see cref="FormatYValueString"/>. The
        /// scale widens for wider labels and keeps its width, so that the canvas, and the records
        /// it holds, do not change with each new scale.
        /// </summary>
        private void PaintYAxis()
        {
            var count = 0;
            var width = 0.0;
            foreach (var value in YScaleValues)
            {
                if (count == _yAxis.Children.Count)
                {
                    _yAxis.Children.Add(new TextBlock { FontFamily = Chart.AxisFontFamily, FontSize = Chart.AxisFontSize, FontWeight = Chart.AxisFontWeight });
                }

                var label = (TextBlock)_yAxis.Children[count++];
                label.Text = string.Format(FormatYValueString, value) + AdditionalSymbolLabel;
                label.Visibility = Visibility.Visible;
                label.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                Canvas.SetLeft(label, YAxisLabelMargin);
                Canvas.SetTop(label, GetYPixel(value) - label.DesiredSize.Height / 2);
                width = Math.Max(width, label.DesiredSize.Width);
            }

            for (var i = count; i < _yAxis.Children.Count; i++)
            {
                _yAxis.Children[i].Visibility = Visibility.Collapsed;
            }

            _yAxis.Width = Math.Max(_yAxis.Width, Math.Ceiling(width + 2 * YAxisLabelMargin));
        }
    }
}
