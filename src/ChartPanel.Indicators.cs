using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JalvaDor.Indicators;
using JalvaDor.ModelObjects;

namespace JalvaDor
{
    /// <summary>
    /// The panel's studies: calculating them, the marks of their last values on the price scale
    /// (<see cref="SetLastClose"/>) and the symbol their scale's values carry.
    /// </summary>
    public partial class ChartPanel
    {
        private readonly Dictionary<string, LastClose> _lastCloses = new Dictionary<string, LastClose>();
        private readonly List<TextBlock> _lastCloseLabels = new List<TextBlock>();
        private Canvas _lastCloseAxis;

        /// <summary>
        /// A symbol written after each value of the panel's price scale, such as % for values in
        /// percent.
        /// </summary>
        public string AdditionalSymbolLabel { get; set; } = string.Empty;

        /// <summary>
        /// The background the panel's series are painted on.
        /// </summary>
        public Brush ChartBackground
        {
            get { return _rootCanvas.Background; }
        }

        /// <summary>
        /// The fill under a line drawn with its area (PriceStyles.FillArea).
        /// </summary>
        public Brush FillAreaBackground
        {
            get { return ResourceColorScheme.Get(ResourceColorScheme.ColorKey.BackGroundAreaFilling, Chart); }
        }

        /// <summary>
        /// The middle of the slot of the record <paramref name="record"/> places after the first in
        /// view.
        /// </summary>
        public double GetXPixel(double record, bool exact)
        {
            return Chart.GetXPixel(record, exact);
        }

        /// <summary>
        /// Repaints the panel.
        /// </summary>
        public void Refresh()
        {
            InvalidateVisual();
        }

        /// <summary>
        /// Calculates the panel's studies (their twins follow them), over again when
        /// <paramref name="recalculate"/>, and repaints the chart.
        /// </summary>
        public void CalculateIndicators(bool recalculate)
        {
            foreach (var indicator in IndicatorsCollection.Where(i => !i.IsTwin).ToList())
            {
                if (recalculate)
                {
                    indicator.Reset();
                }

                indicator.Calculate();
            }

            Chart.UpdatePanelLabels(this);
            Chart.Update(true);
        }

        /// <summary>
        /// Marks the last value of the series <paramref name="name"/> on the price scale.
        /// </summary>
        public void SetLastClose(string name, LastClose lastClose)
        {
            _lastCloses[name] = lastClose;
        }

        public void RemoveLastClose(string name)
        {
            _lastCloses.Remove(name);
        }

        /// <summary>
        /// A label on the price scale at each marked value, in the mark's colour (the scale's text
        /// colour on white where it has none), showing its display value where it has one.
        /// </summary>
        private void PaintLastCloses()
        {
            if (_lastCloseAxis == null)
            {
                _lastCloseAxis = new Canvas { ClipToBounds = true };
                Grid.SetRow(_lastCloseAxis, PanelRowDefinition.Main);
                Grid.SetColumn(_lastCloseAxis, PanelColumnDefinitions.RightYAxis);
                ((Grid)Content).Children.Add(_lastCloseAxis);
            }

            var count = 0;
            foreach (var lastClose in _lastCloses.Values.Where(l => !double.IsNaN(l.Value)).OrderBy(l => l.ZIndex))
            {
                if (count == _lastCloseLabels.Count)
                {
                    var label = new TextBlock { FontFamily = Chart.AxisFontFamily, FontSize = Chart.AxisFontSize, FontWeight = Chart.AxisFontWeight };
                    _lastCloseLabels.Add(label);
                    _lastCloseAxis.Children.Add(label);
                }

                var marker = _lastCloseLabels[count++];
                marker.Text = string.Format(FormatYValueString, double.IsNaN(lastClose.DisplayValue) ? lastClose.Value : lastClose.DisplayValue) + AdditionalSymbolLabel;
                marker.Background = lastClose.Brush ?? Brushes.White;
                marker.Foreground = lastClose.Brush == null ? Brushes.Black : Brushes.White;
                marker.Visibility = Visibility.Visible;
                marker.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                Panel.SetZIndex(marker, lastClose.ZIndex);
                Canvas.SetLeft(marker, YAxisLabelMargin);
                Canvas.SetTop(marker, GetYPixel(lastClose.Value) - marker.DesiredSize.Height / 2);
            }

            for (var i = count; i < _lastCloseLabels.Count; i++)
            {
                _lastCloseLabels[i].Visibility = Visibility.Collapsed;
            }
        }
    }
}
