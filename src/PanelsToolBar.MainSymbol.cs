namespace JalvaDor
{
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using JalvaDor.Commands;
    using JalvaDor.Indicators.Parameters;

    /// <summary>
    /// The main symbol's label among the studies' labels, shown with an additional symbol; clicked,
    /// it opens the chart's configuration (OpenChartConfigCommand).
    /// </summary>
    public partial class PanelsToolBar
    {
        /// <summary>
        /// Add the first column with the Main Symbol
        /// </summary>
        partial void AddMainSymbol(Grid indicators)
        {
            // Characters outside letters, digits, underscore and dot are stripped because the
            // result becomes part of a WPF element name. The displayed text keeps the full code.
            var mainSymbol = Regex.Replace(_panel.Chart.MainSymbol.Code, ALFANUMERIC_CHARACTERS,
                       string.Empty, RegexOptions.Compiled);

            var txtBlock = new TextBlock();
            txtBlock.Margin = new Thickness(0, 0, 6, 0);
            txtBlock.Name = TOOLBAR_TAG_STUDY_MIDDLE + mainSymbol;
            txtBlock.Text = _panel.Chart.MainSymbol.Code;
            txtBlock.Background = _panel.ChartBackground;
            txtBlock.Foreground = IndicatorParameterFactory.GetBrushDefaultColor(ParameterType.ptMainSymbolLine,
                IndicatorType.Unknown, IndicatorParameterFactory.HistogramType.Unknown, null);

            txtBlock.FontFamily = new FontFamily(_panel.Chart.TitleFont);
            txtBlock.FontSize = _panel.Chart.TitleFontSize;
            txtBlock.FontWeight = FontWeights.Bold;
            txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;

            SetMouseEvents(txtBlock);

            // Handling MouseDown stops the press reaching the chart; the configuration opens on
            // left button up.
            txtBlock.MouseDown += (sender, e) => { e.Handled = true; };

            //Opens the chart configuration when the main symbol is clicked
            txtBlock.MouseLeftButtonUp += (sender, e) =>
            {
                if (_panel == null)
                    return;

                OpenChartConfigCommand.Instance.Execute(_panel.Chart);
                e.Handled = true;
            };

            var cd = new ColumnDefinition();
            cd.Name = TOOLBAR_COLUMN_STUDY_MIDDLE + mainSymbol;
            cd.Width = new GridLength(1, GridUnitType.Auto);

            indicators.Children.Add(txtBlock);
            indicators.ColumnDefinitions.Add(cd);

            //Layout the text block in the last column
            Grid.SetColumn(txtBlock, indicators.ColumnDefinitions.Count - 1);

            if (_panel.Chart.HasMaximizedPanel)
            {
                txtBlock.Visibility = _panel.Index == _panel.Chart.MaximizedPanel.Index
                    ? Visibility.Visible : Visibility.Collapsed;
            }
            else
            {
                txtBlock.Visibility = Visibility.Visible;
            }

            if (txtBlock.Visibility == Visibility.Visible)
            {
                cd.Width = new GridLength(1, GridUnitType.Auto);
            }
            else if (txtBlock.Visibility == Visibility.Collapsed)
            {
                cd.Width = new GridLength(0, GridUnitType.Pixel);
            }

            if (_panel.IsMain && _panel.Chart.HasPanelsAndDrawingsHidden)
            {
                txtBlock.Visibility = Visibility.Collapsed;
            }
        }//AddMainSymbol.
    }
}
