using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using JalvaDor.Indicators;
using StockChartXDevExpress;

namespace JalvaDor
{
    /// <summary>
    /// A study's properties, opened from its label in its panel's row.
    /// </summary>
    public partial class StockChartX
    {
        /// <summary>
        /// Opens the study's properties form: each edit calculates the study again; OK keeps the
        /// edits with the colour and thickness chosen, Cancel puts the study back as it was.
        /// </summary>
        public void ShowIndicatorProperties(Indicator indicator)
        {
            var saved = indicator.Serialize();
            using (var form = new IndicatorPropertiesXtraForm(indicator.Panel, indicator))
            {
                var stroke = indicator.StrokeColor as SolidColorBrush;
                form.Color = stroke == null ? Colors.Black : stroke.Color;
                form.Tickness = indicator.StrokeThickness;
                if (form.ShowDialog() != DialogResult.OK)
                {
                    indicator.Deserialize(saved);
                    indicator.ConfigChanged(true, true);
                    return;
                }

                try
                {
                    indicator.CalculateIndicator(form);
                }
                catch (InvalidOperationException)
                {
                    // The study's label shows its error.
                }
            }
        }

        /// <summary>
        /// Right-clicked, a study's label (tagged with the study) opens its properties.
        /// </summary>
        private void IndicatorLabelRightClick(object sender, MouseButtonEventArgs e)
        {
            var indicator = ((FrameworkElement)sender).Tag as Indicator;
            if (indicator != null)
            {
                e.Handled = true;
                ShowIndicatorProperties(indicator);
            }
        }
    }
}
