namespace JalvaDor
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using JalvaDor.Commands;
    using JalvaDor.Indicators;
    using JalvaDor.Indicators.Parameters;

    /// <summary>
    /// The labels of a panel's indicators, which open the indicators' dialogs when clicked.
    /// </summary>
    public partial class PanelsToolBar
    {
        /// <summary>
        /// Creates the toolbar with new labels with current panel's indicators.
        /// </summary>
        /// <param name="mouseRightClick">Event Right Mouse</param>
        /// <param name="mouseLeftClick">Event Left Mouse</param>
        /// <param name="indicatorMouseDown">Mouse Event Indicator</param>
        /// <param name="listIndicatorsName_">Indicators Name</param>
        public void SetToolbarIndicators(MouseButtonEventHandler mouseRightClick, MouseButtonEventHandler mouseLeftClick, MouseButtonEventHandler indicatorMouseDown
            , List<string> listIndicatorsName_)
        {
            if (_panel == null)
                return;

            if (_panel.Chart == null)
                return;

            List<Indicator> indicatorsToSort = new List<Indicator>();

            //Get the visible indicators of this panel sorted by their internal order
            var sortedIndicators = from i in _panel.Chart.IndicatorsCollection
                                   where i.Panel == _panel && i.LabelVisible
                                   && !string.IsNullOrEmpty(i.VisibleName)
                                   orderby i.InternalOrder
                                   select i;

            bool marker = false;

            foreach (var i in sortedIndicators)
            {
                if (i.IndicatorType == IndicatorType.AdditionalSymbol)
                {
                    marker = true;
                }

                // Overlay twins are skipped here; their labels come only through a parent's
                // LinkedSeries, and only when ForceLabelVisible is set.
                if (_panel.Chart.IsOverlayIndicator(i) && i.IsTwin)
                    continue;

                indicatorsToSort.Add(i);

                //Get twins parameters too
                Series twin = null;
                foreach (var twinObject in i.LinkedSeries)
                {
                    // Every linked series is cast to Indicator, so a linked series that is not an
                    // Indicator throws InvalidCastException.
                    twin = (Indicator)twinObject;

                    if ((twin as Indicator).ForceLabelVisible)
                    {
                        indicatorsToSort.Add(((Indicator)twin));
                    }
                }
            }

            if (indicatorsToSort != null && indicatorsToSort.Count() > 0)
            {
                var panelStudyCount = new Grid();
                panelStudyCount.Margin = new Thickness(4, 0, 0, 0);

                foreach (var indicator in indicatorsToSort)
                {
                    var isOverlay = _panel.Chart.IsOverlayIndicator(indicator);

                    var txtBlockVariables = new TextBlock();
                    // Twin labels forced visible get a -5 left margin, which pulls them tight
                    // against the preceding label.
                    txtBlockVariables.Margin = new Thickness(indicator.ForceLabelVisible ? -5 : 0, 0, 6, 0);
                    txtBlockVariables.Name = TOOLBAR_TAG_STUDY_MIDDLE + indicator.Name.Replace(" ", "_");
                    txtBlockVariables.Text = indicator.LabelForPanel;
                    // A twin's label is tagged with its parent indicator, so a click on it acts on
                    // the parent.
                    txtBlockVariables.Tag = indicator.IsTwin ? ((TwinIndicator)indicator).TwinsParentIndicator : indicator;
                    txtBlockVariables.Background = _panel.ChartBackground;

                    //Main custom labels color
                    txtBlockVariables.Foreground = indicator.StrokeColor;

                    txtBlockVariables.FontFamily = new FontFamily(_panel.Chart.TitleFont);
                    txtBlockVariables.FontSize = _panel.Chart.TitleFontSize;
                    txtBlockVariables.FontWeight = FontWeights.Bold;
                    txtBlockVariables.VerticalAlignment = System.Windows.VerticalAlignment.Top;

                    //Marks the text block of indicators with errors
                    if (indicator.HasError)
                    {
                        txtBlockVariables.ToolTip = indicator.ErrorMessage;
                        txtBlockVariables.TextDecorations.Add(TextDecorations.Underline);
                    }

                    SetMouseEvents(txtBlockVariables);

                    //Creates the event to open configuration input the toolbar indicators with right click mouse
                    if (mouseRightClick != null)
                        txtBlockVariables.MouseRightButtonUp += mouseRightClick;

                    if (isOverlay)
                    {
                        // Overlay labels mark MouseDown as handled so the press does not reach the
                        // chart underneath; their action runs on left button up.
                        txtBlockVariables.MouseDown += (sender, e) => { e.Handled = true; };

                        if (mouseLeftClick != null)
                            txtBlockVariables.MouseLeftButtonUp += mouseLeftClick;
                    }
                    else
                    {
                        //Creates the event to show the indicator in the main page
                        if (indicatorMouseDown != null)
                            txtBlockVariables.MouseLeftButtonDown += indicatorMouseDown;
                    }

                    var cdAux = new ColumnDefinition();
                    cdAux.Name = TOOLBAR_COLUMN_STUDY_MIDDLE + indicator.Name.Replace(" ", "_");
                    cdAux.Width = new GridLength(1, GridUnitType.Auto);

                    //Adds this text block to the Grid of panelStudyCount
                    panelStudyCount.Children.Add(txtBlockVariables);

                    //Adds items to the Grid
                    panelStudyCount.ColumnDefinitions.Add(cdAux);

                    Grid.SetColumn(txtBlockVariables, panelStudyCount.ColumnDefinitions.Count - 1);

                    // While a panel is maximized, only that panel's labels stay visible. Hidden
                    // labels get a zero-width column so they take up no space.
                    if (_panel.Chart.HasMaximizedPanel)
                    {
                        txtBlockVariables.Visibility = _panel.Index == _panel.Chart.MaximizedPanel.Index
                            ? Visibility.Visible : Visibility.Collapsed;
                    }
                    else
                    {
                        txtBlockVariables.Visibility = Visibility.Visible;
                    }

                    if (txtBlockVariables.Visibility == Visibility.Visible)
                    {
                        cdAux.Width = new GridLength(1, GridUnitType.Auto);
                    }
                    else if (txtBlockVariables.Visibility == Visibility.Collapsed)
                    {
                        cdAux.Width = new GridLength(0, GridUnitType.Pixel);
                    }

                    // Adds each indicator name to the caller's list once; the list must not be
                    // null.
                    if (listIndicatorsName_.Contains(indicator.Name) == false)
                    {
                        listIndicatorsName_.Add(indicator.Name);
                    }

                    // This runs after the column width is set, so hiding labels here leaves their
                    // Auto column in place.
                    if (_panel.IsMain && _panel.Chart.HasPanelsAndDrawingsHidden)
                    {
                        txtBlockVariables.Visibility = Visibility.Collapsed;
                    }
                }

                if (_panel.IsMain)
                {
                    // The main symbol label is added only when an AdditionalSymbol is present and
                    // the price style is a line.
                    if (marker && _panel.Chart.SeriesTypeSelected == SeriesTypeEnum.stLineChart)
                    {
                        AddMainSymbol(panelStudyCount);
                    }

                    // Main-panel labels go to the overlay layer rather than the toolbar strip.
                    _panel.OverlayLabels.Children.Add(panelStudyCount);
                    Panel.SetZIndex(_panel.OverlayLabels, ZIndexConstants.OverlayLabels);
                    return;
                }

                //The toolbar of the other panels adds new contents to it
                _panel.Chart.SetStyleToolbarLabels(panelStudyCount);
                _panel.ToolBarLabels.Children.Add(panelStudyCount);

                Grid.SetColumn(panelStudyCount, 0);
                Panel.SetZIndex(_panel.ToolBarLabels, JalvaDor.ZIndexConstants.ToolBarLabels);
                Grid.SetRow(_panel.ToolBarLabels, 0);
            }
        }//SetToolbarIndicators.

        /// <summary>
        /// Adds the first column with the main symbol (PanelsToolBar.MainSymbol.cs).
        /// </summary>
        partial void AddMainSymbol(Grid indicators);
    }
}
