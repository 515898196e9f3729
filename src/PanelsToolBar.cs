namespace JalvaDor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Media;
    using System.Windows.Documents;
    using System.Windows.Controls;
    using System.Windows;
    using JalvaDor.Framework.Converter;
    using JalvaDor.Commands;
    using JalvaDor.Indicators;
    using JalvaDor.Indicators.Parameters;
    using System.Windows.Markup;
    using System.Globalization;
    using JalvaDor.PriceStyles;
    using System.Windows.Input;
    using JalvaDor.Markers;
    using System.Text.RegularExpressions;


    /// <summary>
    /// Class PanelsToolBar.
    /// </summary>
    public partial class PanelsToolBar : IDisposable
    {
        #region CONSTS

        /// <summary>
        /// Name of the toolbar column left associated with the column toolbar index
        /// </summary>
        private const string TOOLBAR_COLUMN_LEFT = "columnToolbarLeft";

        /// <summary>
        /// Name of the toolbar column middle associated with the column toolbar index
        /// </summary>
        private const string TOOLBAR_COLUMN_MIDDLE = "columnToolbarMiddle";

        /// <summary>
        /// Name of the toolbar column right associated with the column toolbar index
        /// </summary>
        private const string TOOLBAR_COLUMN_RIGHT = "columnToolbarRight";

        /// <summary>
        /// Indicates the column used to place the counter study text block
        /// </summary>
        private const string TOOLBAR_COLUMN_STUDY_MIDDLE = "columnMiddleCountStudy";

        /// <summary>
        /// Indicates the tag used to identify the counter study text block
        /// </summary>
        private const string TOOLBAR_TAG_STUDY_MIDDLE = "tagColumnMiddleCountStudy";

        /// <summary>
        /// Indicates the tag used to identify the middle toolbar text block of the main window
        /// </summary>
        private const string TOOLBAR_TAG_MAIN_CENTER = "tagcolumnMainCenter";

        /// <summary> Used when the symbol has no quotes </summary>
        private const string TOOLBAR_TAG_NOMINAL_VALUE = " [VNom]";

        /// <summary>Word demo used with the symbol description when the chart runs in demo mode.</summary>
        private const string TOOLBAR_DEMO_DESCRIPTION = "Petrobras";

        /// <summary>
        /// Maximum number of columns in the main toolbar
        /// </summary>
        private const int MAX_COLUMNS = 3;

        /// <summary>
        /// Characters removed from the main symbol code when it is used to build element names
        /// </summary>
        private const string ALFANUMERIC_CHARACTERS = "[^a-zA-Z0-9_.]+";

        #endregion

        #region PRIVATE VARIABLES

        /// <summary>
        /// Private pointer to the panel
        /// </summary>
        private ChartPanel _panel = null;
        /// <summary>
        /// Indicates if the instance of this class has already disposed
        /// </summary>
        private Boolean isDisposed = false;

        private string _colorSchemeChartID = string.Empty;

        /// <summary>
        /// Describes the index assoicated with the column allocated in the panel. 
        /// The column assoicated with a valid IndexColumn has priority to show incoming info.
        /// </summary>
        private enum IndexColumn
        {
            ColumnToolbarLeft,
            ColumnToolbarMiddle,
            ColumnToolbarRight
        }

        /// <summary>
        /// Checkbox used to enable or disable the formula processing,
        /// </summary>
        private CheckBox checkBoxFormula = new CheckBox();

        private string _descriptionEx = string.Empty;

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Background color of the toolbar, taken from the chart color scheme.
        /// </summary>
        private Brush BackGroundColor
        {
            get
            {
                return ResourceColorScheme.Get(ResourceColorScheme.ColorKey.BackGroundToolbarLabelsHeader, ColorSchemeChartID);
            }
        }

        /// <summary>
        /// Color scheme identifier of the chart associated with this toolbar.
        /// </summary>
        private string ColorSchemeChartID
        {
            get
            {
                return _colorSchemeChartID;
            }
            set
            {
                _colorSchemeChartID = value;
            }
        }

        /// <summary>
        /// Extra text appended to the symbol description.
        /// </summary>
        public string DescriptionEx
        {
            get
            {
                return _descriptionEx;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                    _descriptionEx = value;
            }
        }

        #endregion

        /// <summary>
        /// Constructor for an instance of thid class.
        /// </summary>
        /// <param name="panel">Panel associated with this toolbar.</param>
        /// <param name="descriptionEx"></param>
        public PanelsToolBar(ChartPanel panel,string descriptionEx)
        {
            _panel = panel;

            DescriptionEx = descriptionEx;

            InitializeToolBar();
        }

        #region Functions

        /// <summary>
        /// Set toolbar labels info
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="description"></param>
        /// <param name="descriptionEx"></param>
        /// <param name="mouseLeftClick"></param>
        /// <param name="mouseRightClick"></param>
        /// <param name="hasFormula"></param>
        public void SetToolbarSymbolDescription(ChartPanel panel, string description, string descriptionEx, MouseButtonEventHandler mouseLeftClick
            , MouseButtonEventHandler mouseRightClick, bool hasFormula)
        {
            if (panel == null)
                return;

            // Non-main panels show the symbol description only while maximized; every other state
            // leaves their strip untouched.
            if (panel.IsMain == false && panel.State != ChartPanel.StateType.Maximized)
                return;

            // Removes any strip text equal to the description this call is about to build, so
            // calling it again with the same inputs replaces the label rather than stacking a
            // duplicate. The lookup runs before DescriptionEx is reassigned, so it matches text
            // built with the previous suffix.
            RemoveToolbarSymbolDescription(panel, GetToobarSymbolDescription(panel.Chart, description), true);

            DescriptionEx = descriptionEx;

            Brush color = Brushes.White;

            //TextBlocks to add on the toolbar
            TextBlock tn = new TextBlock();

            #region Style TextBlock

            tn.Name = TOOLBAR_TAG_MAIN_CENTER;

            tn.IsHitTestVisible = true;

            tn.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            tn.Margin = new Thickness(0);

            tn.TextTrimming = TextTrimming.CharacterEllipsis;

            tn.FontSize = panel.Chart.TitleFontSize;
            tn.FontFamily = new FontFamily(panel.Chart.TitleFont);

            if (mouseRightClick != null)
            {
                tn.MouseDown += mouseRightClick;
                tn.MouseRightButtonUp += mouseRightClick;
            }
            #endregion Style TextBlock

            if (mouseLeftClick != null)
            {
                tn.PreviewMouseLeftButtonDown += mouseLeftClick;
                tn.MouseDown += mouseLeftClick;
            }

            if (panel.Chart != null)
            {
                //Writes the symbol in the toolbar
                description = GetToobarSymbolDescription(panel.Chart, description);

                color = panel.Chart.TextColorToolBarHeader;
            }

            // GetToobarSymbolDescription passes a null description straight through, so it is
            // mapped to an empty string before it reaches the text block.
            if (description == null)
                description = string.Empty;

            tn.Text = description;
            tn.Foreground = color;

            SetMouseEvents(tn);

            // With an empty strip, a horizontal stack panel holding a 10-pixel spacer is placed
            // first, so it becomes child 0 in the left column. AddToolbarEventMarker and
            // AddToolbarDelayMarker later look for their stack panel at that index.
            if (panel.ToolBarLabels.Children.Count == 0)
            {
                TextBlock spacer = new TextBlock();
                spacer.Width = 10;

                StackPanel stackPanel = new StackPanel();
                stackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
                stackPanel.Children.Add(spacer);

                panel.ToolBarLabels.Children.Add(stackPanel);
                Grid.SetColumn(stackPanel, (int)IndexColumn.ColumnToolbarLeft);

                panel.ToolBarLabels.ColumnDefinitions[(int)IndexColumn.ColumnToolbarLeft].Width = GridLength.Auto;
            }

            //Text block with symbol description added to the this toolbar
            panel.ToolBarLabels.Children.Add(tn);
            Grid.SetColumn(tn, (int)IndexColumn.ColumnToolbarMiddle);
            // Spanning MAX_COLUMNS starting at the middle column runs past the last column on a
            // three-column grid; WPF clamps the span, so the text covers the middle and right
            // columns.
            Grid.SetColumnSpan(tn, MAX_COLUMNS);

            // In a maximized panel the middle column takes all leftover width, so the centred
            // description stays centred between the left icons and the right edge.
            if (panel.State == ChartPanel.StateType.Maximized)
            {
                panel.ToolBarLabels.ColumnDefinitions[(int)IndexColumn.ColumnToolbarLeft].Width = GridLength.Auto;
                panel.ToolBarLabels.ColumnDefinitions[(int)IndexColumn.ColumnToolbarMiddle].Width =
                    new GridLength(1, GridUnitType.Star);
            }
        }//SetToolbarSymbolDescription.

        /// <summary>
        /// Gets toolbar symbol description
        /// </summary>
        /// <param name="chart"></param>
        /// <param name="description"></param>
        /// <returns></returns>
        public string GetToobarSymbolDescription(StockChartX chart, string description)
        {
            // A null chart or a null description returns the input unchanged. DescriptionEx, the
            // nominal tag and the period text are appended only when both are present.
            if (chart == null) return description;

            if (description == null)
                return description;

            if (chart.DemoMode)
            {
                description = TOOLBAR_DEMO_DESCRIPTION;
            }

            // For example, "PETR4" with DescriptionEx " BOV" and nominal values shown becomes
            // "PETR4 BOV [VNom]". In demo mode the base is the demo word and the real code is
            // dropped.
            description = description + DescriptionEx + (chart.ShowNominalValues ? TOOLBAR_TAG_NOMINAL_VALUE : string.Empty);

            if (chart.IsContinuousSymbol)
            {
                // For a continuous symbol the main symbol code is swapped for the current object
                // symbol. This happens after the suffix is appended, so a code that also appears
                // inside the suffix is replaced there too.
                description = description.Replace(chart.MainSymbol.Code, chart.CurrentObjectSymbol);
            }

            description = AppendPeriodShortDescription(description);

            return description;
        }

        /// <summary>
        /// Removes the symbol description from the toolbar
        /// </summary>
        /// <param name="indicatorPanel"></param>
        /// <param name="symbolDescription">Symbol description</param>
        /// <param name="removeFromMain">Indicates if the main symbol must be removed</param>
        public void RemoveToolbarSymbolDescription(ChartPanel indicatorPanel, string symbolDescription, Boolean removeFromMain = false)
        {
            // The main panel's description is removed only when the caller asks explicitly; other
            // panels are always cleaned.
            if (indicatorPanel.IsMain && !removeFromMain)
                return;

            List<int> items = new List<int>();
            TextBlock tnAux = null;
            int beginPosition = 0;

            while (beginPosition < indicatorPanel.ToolBarLabels.Children.Count)
            {
                //Getting the UIElement from the toolbar 
                tnAux = indicatorPanel.ToolBarLabels.Children[beginPosition] as TextBlock;

                if (tnAux != null && tnAux.Text == symbolDescription)
                {
                    items.Add(beginPosition);
                }

                beginPosition += 1;
            }

            // Indices are collected first and removed from highest to lowest, so removing one
            // child does not shift the positions of those still waiting to be removed.
            items.Reverse();

            foreach (var item in items)
            {
                indicatorPanel.ToolBarLabels.Children.RemoveAt(item);
            }
        }//RemoveToolbarSymbolDescription.

        /// <summary>
        /// Labels within this panel.
        /// </summary>
        /// <param name="formula"></param>
        /// <param name="description"></param>
        /// <param name="mouseLeftClick"></param>
        /// <param name="mouseRightClick"></param>
        /// <param name="indicatorPanel"></param>
        public void SetToolbarFormulaDescription(string formula, string description, MouseButtonEventHandler mouseLeftClick,
            MouseButtonEventHandler mouseRightClick, ChartPanel indicatorPanel)
        {
            if (_panel == null)
                return;

            if (_panel.Chart == null)
                return;

            ChartPanel targetPanel;

            // The main panel always writes to its own strip. Other panels write to the panel
            // passed in and do nothing when it is null.
            if (_panel.IsMain)
            {
                targetPanel = _panel;
            }
            else
            {
                if (indicatorPanel == null)
                    return;

                targetPanel = indicatorPanel;
            }

            Brush color = targetPanel.Chart.TextColorToolBarHeader;

            // Style TextBlock

            TextBlock textBlockFormula = new TextBlock();

            textBlockFormula.Name = TOOLBAR_COLUMN_STUDY_MIDDLE;

            textBlockFormula.IsHitTestVisible = true;

            // Put color
            textBlockFormula.Foreground = color;

            textBlockFormula.Text = description;

            textBlockFormula.TextTrimming = TextTrimming.CharacterEllipsis;

            textBlockFormula.ToolTip = formula;

            textBlockFormula.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;

            textBlockFormula.FontSize = _panel.Chart.TitleFontSize;

            textBlockFormula.FontFamily = new FontFamily(_panel.Chart.TitleFont);

            // This 18-pixel left padding also enters the right-padding sums below, so the
            // neighbouring text is pushed clear of the formula text.
            int left = 18;

            textBlockFormula.Padding = new Thickness()
            {
                Left = left,
                Right = 0
            };

            if (mouseRightClick != null)
            {
                textBlockFormula.MouseDown += mouseRightClick;
                textBlockFormula.MouseRightButtonUp += mouseRightClick;
            }

            if (mouseLeftClick != null)
            {
                textBlockFormula.PreviewMouseLeftButtonDown += mouseLeftClick;
                textBlockFormula.MouseDown += mouseLeftClick;
            }

            SetMouseEvents(textBlockFormula);

            if (_panel.IsMain == false)
            {
                // On non-main panels an older text block with the same description is removed
                // first, so repeated calls do not stack copies.
                RemoveToolbarSymbolDescription(targetPanel, description, false);
            }

            targetPanel.ToolBarLabels.Children.Add(textBlockFormula);

            // On the main panel this adds the formula checkbox and attaches its Checked and
            // Unchecked handlers, moving the checkbox out of any earlier parent first.
            SetToolbarCheckBoxFormula();
            // Column 2 is the right column.
            int col = 2;

            Grid.SetColumn(textBlockFormula, col);

            if (indicatorPanel != null)
            {
                // Child 2 of the strip gets right padding equal to the measured formula width plus
                // the left padding plus 1. For example, with text 100 pixels wide it becomes 18 +
                // 100 + 1 = 119, so its text does not run under the formula.
                targetPanel.ToolBarLabels.ColumnDefinitions[col].Width = new GridLength(1, GridUnitType.Star);

                if (targetPanel.ToolBarLabels.Children.Count <= col)
                    return;

                var txtChanged = targetPanel.ToolBarLabels.Children[col] as TextBlock;

                var formattedText = new FormattedText(
                        textBlockFormula.Text + " ",
                        CultureInfo.CurrentUICulture,
                        FlowDirection.LeftToRight,
                        new Typeface(
                        textBlockFormula.FontFamily,
                        textBlockFormula.FontStyle,
                        textBlockFormula.FontWeight,
                        textBlockFormula.FontStretch
                        ),
                        textBlockFormula.FontSize,
                        Brushes.Black
                );

                if (txtChanged == null || string.IsNullOrEmpty(txtChanged.Text))
                    return;

                txtChanged.Padding = new Thickness()
                {
                    Right = left + formattedText.Width + 1
                };
            }
            else
            {
                // Without an indicator panel, child 1 is padded by the width of the description
                // instead, measured without the extra trailing space.
                if (targetPanel.ToolBarLabels.Children.Count <= 1)
                    return;

                var txtContent = targetPanel.ToolBarLabels.Children[1] as TextBlock;

                if (txtContent == null)
                    return;

                var formattedTextPrevious = new FormattedText(
                      description,
                      CultureInfo.CurrentUICulture,
                      FlowDirection.LeftToRight,
                      new Typeface(
                        textBlockFormula.FontFamily,
                        textBlockFormula.FontStyle,
                        textBlockFormula.FontWeight,
                        textBlockFormula.FontStretch
                        ),
                      textBlockFormula.FontSize,
                      Brushes.Black
                    );

                txtContent.Padding = new Thickness()
                {
                    Right = formattedTextPrevious.Width + left + 1
                };
            }
        }


        /// <summary>
        /// CheckBox formula added to the toolbar.
        /// </summary>
        public void SetToolbarCheckBoxFormula()
        {
            if (_panel == null)
                return;

            StackPanel stackPanel = null;

            if (_panel.IsMain)
            {
                // The checkbox's stack panel is expected at child index 2, the right column's
                // index. When the strip has fewer children a new one is appended, and it may land
                // at a lower index.
                if (_panel.ToolBarLabels.Children.Count > (int)IndexColumn.ColumnToolbarRight)
                {
                    stackPanel = _panel.ToolBarLabels.Children[(int)IndexColumn.ColumnToolbarRight] as StackPanel;
                }

                if (stackPanel == null)
                {
                    //If does not exist any StackPanel then the StackPanel is created, to place the other controls on it
                    stackPanel = new StackPanel();

                    stackPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;

                    _panel.ToolBarLabels.Children.Add(stackPanel);
                    Grid.SetColumn(stackPanel, (int)IndexColumn.ColumnToolbarRight);

                    _panel.ToolBarLabels.ColumnDefinitions[(int)IndexColumn.ColumnToolbarRight].Width = GridLength.Auto;
                }

                checkBoxFormula.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                checkBoxFormula.Checked -= new RoutedEventHandler(cbFormula_CheckedChanged);
                checkBoxFormula.Checked += new RoutedEventHandler(cbFormula_CheckedChanged);
                checkBoxFormula.Unchecked -= new RoutedEventHandler(cbFormula_CheckedChanged);
                checkBoxFormula.Unchecked += new RoutedEventHandler(cbFormula_CheckedChanged);

                checkBoxFormula.IsChecked = _panel.Chart.FormulaConfig.ApplyFormula;
                checkBoxFormula.Tag = _panel.Chart;

                var oldParent = checkBoxFormula.Parent as Panel;
                if (oldParent != null)
                    oldParent.Children.Remove(checkBoxFormula);

                stackPanel.Children.Add(checkBoxFormula);

                //Style Text Check box
                SetCheckBoxToolTip();
            }
        }//SetToolbarCheckBoxFormula.

        /// <summary>
        /// Shows in the toolbar the meter title of the first indicator of this panel that has one.
        /// </summary>
        public void SetToobarEventsStudy()
        {
            if (_panel == null)
                return;

            if (_panel.IsMain)
                return;

            Brush color = null;
            string title = string.Empty;

            if (_panel.IndicatorsCollection != null)
            {
                var indicator = _panel.IndicatorsCollection.FirstOrDefault(i => !string.IsNullOrEmpty(i.MeterTitleArea));

                if (indicator != null)
                {
                    title = indicator.MeterTitleArea;
                    // A meter title without its own foreground falls back to the indicator's
                    // stroke colour, then to the chart header colour, then to white.
                    color = indicator.MeterTitleForeground ?? indicator.StrokeColor;
                }
            }

            if (color == null && _panel.Chart != null)
            {
                color = _panel.Chart.TextColorToolBarHeader;
            }

            var txtMeterTitle = new TextBlock();
            txtMeterTitle.Name = TOOLBAR_TAG_STUDY_MIDDLE;
            txtMeterTitle.Foreground = color ?? Brushes.White;
            txtMeterTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            txtMeterTitle.Text = title;

            _panel.ToolBarLabels.Children.Add(txtMeterTitle);
            Grid.SetColumn(txtMeterTitle, (int)IndexColumn.ColumnToolbarMiddle);

            Panel.SetZIndex(txtMeterTitle, ZIndexConstants.ToolBarMeterTitleArea);
        }//SetToobarEventsStudy.

        /// <summary>
        /// Applies the background and the style of the toolbar labels.
        /// </summary>
        public void DrawToolbarLabels()
        {
            if (_panel == null)
                return;

            _panel.ToolBar.Background = BackGroundColor;
            _panel.Chart.SetStyleToolbarLabels(_panel.ToolBarLabels);

            _panel.ApplyToolbarLabelsConfig();
        }//DrawToolbarLabels.

        #endregion

        #region PRIVATE FUNCTIONS

        /// <summary>
        /// Appends to toolbar an text with with period short description.
        /// </summary>
        /// <param name="description">Text label of toolbar</param>
        /// <returns>Text label with title</returns>
        private string AppendPeriodShortDescription(string description)
        {
            // A null or empty description is returned without the period text.
            if (string.IsNullOrEmpty(description))
                return description;

            //Shows period short description on toolbar only if the toolbar labels cannot be kept visible
            if (_panel.Chart.CanKeepToolbarVisible)
                return description;

            string shortDescription = _panel.Chart.PeriodInfo.GetShortDescription();

            if (!string.IsNullOrEmpty(shortDescription))
            {
                // For example, "PETR4" with the short description "5m" becomes "PETR4 (5m)".
                description = string.Format("{0} ({1})", description, shortDescription);
            }

            return description;
        }

        /// <summary>
        /// Sets the tooltip text
        /// </summary>
        private void SetCheckBoxToolTip()
        {
            if (checkBoxFormula.IsChecked.GetValueOrDefault())
            {
                ToolTipService.SetToolTip(checkBoxFormula, CultureResource.CHECKBOX_FORMULA_DISABLE_TOOLTIP);
            }
            else
            {
                checkBoxFormula.ToolTip = CultureResource.CHECKBOX_FORMULA_ENABLE_TOOLTIP;
            }
        }

        /// <summary>
        /// Event called when the user checks the checkbox formula, in the toolbar.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbFormula_CheckedChanged(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;

            // Reads cb.Tag before the null check on cb, so a sender that is not a CheckBox throws
            // NullReferenceException here.
            var chart = cb.Tag as StockChartX;

            if (cb != null)
            {
                if (cb.IsChecked.HasValue)
                {
                    if (chart is StockChartX)
                    {
                        chart.ApplyFormula(cb.IsChecked.GetValueOrDefault());
                    }
                }
            }
        }

        /// <summary>
        /// Event to show cursor hand when mouse over the plot series name changes the cursor to hand
        /// </summary>
        /// <param name="sender"> Api always by default send me this parameter and have to be present</param>
        /// <param name="e"> Api always by default send me this parameter and have to be present</param>
        private void txt_MouseEnter(object sender, MouseEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Hand;
        }

        /// <summary>
        /// Returns the cursor to its normal style when mouse leaves the text block title plot.
        /// </summary>
        /// <param name="sender">Api always by default send me this parameter and have to be present</param>
        /// <param name="e">Api always by default send me this parameter and have to be present</param>
        private void txt_MouseLeave(object sender, MouseEventArgs e)
        {
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Sets the text block mouse Enter and Leave events, change cursor to hand style cursor
        /// </summary>
        /// <param name="element">Text block</param>
        private void SetMouseEvents(UIElement element)
        {
            if (element == null)
                return;

            // Each handler is removed before it is added, so calling this again on the same
            // element never attaches it twice.
            element.MouseLeave -= new MouseEventHandler(txt_MouseLeave);
            element.MouseLeave += new MouseEventHandler(txt_MouseLeave);
            element.MouseEnter -= new MouseEventHandler(txt_MouseEnter);
            element.MouseEnter += new MouseEventHandler(txt_MouseEnter);
        }

        private void SetTemplate()
        {
            if (_panel == null)
                return;

            ColumnDefinition cd;

            //First column first toolbar
            cd = new ColumnDefinition();
            cd.Name = TOOLBAR_COLUMN_LEFT;

            _panel.ToolBarLabels.ColumnDefinitions.Add(cd);

            // On the main panel the middle and right columns start at star width. On other panels
            // they are fixed at 150 pixels and 1 pixel.
            if (_panel.IsMain)
            {
                cd = new ColumnDefinition();
                cd.Name = TOOLBAR_COLUMN_MIDDLE;
                _panel.ToolBarLabels.ColumnDefinitions.Add(cd);

                cd = new ColumnDefinition();
                cd.Name = TOOLBAR_COLUMN_RIGHT;
                _panel.ToolBarLabels.ColumnDefinitions.Add(cd);
            }
            else
            {
                cd = new ColumnDefinition();
                cd.Name = TOOLBAR_COLUMN_MIDDLE;
                cd.Width = new GridLength(150, GridUnitType.Pixel);
                _panel.ToolBarLabels.ColumnDefinitions.Add(cd);

                cd = new ColumnDefinition();
                cd.Name = TOOLBAR_COLUMN_RIGHT;
                cd.Width = new GridLength(1, GridUnitType.Pixel);
                _panel.ToolBarLabels.ColumnDefinitions.Add(cd);
            }

            _panel.Chart.SetMainContextMenu(_panel.ToolBarLabels);
            _panel.Chart.SetMainContextMenu(_panel.ToolBar);
        }

        /// <summary>
        /// Initialize the toolbar 
        /// </summary>
        private void InitializeToolBar()
        {

            if (_panel == null)
                return;

            // ToolBarLabels is created by the panel's template, so the template is applied first
            // when the strip does not exist yet.
            if (_panel.ToolBarLabels == null)
                _panel.ApplyTemplate();

            //Clears the previous content of the toolbar labels
            _panel.ToolBarLabels.Children.Clear();
            // Clearing both children and columns lets SetTemplate rebuild the column layout from
            // scratch; clearing only one would leave stale columns or labels.
            _panel.ToolBarLabels.ColumnDefinitions.Clear();
            _panel.OverlayLabels.Children.Clear();

            ColorSchemeChartID = _panel.Chart == null ? null : _panel.Chart.ColorSchemeChartID;

            SetTemplate();
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Realease the instance of this class.
        /// </summary>
        public void Dispose()
        {
            if (isDisposed == true)
                return;

            // After disposal _panel is null, so the public methods that check it return without
            // doing anything. Handlers already attached to elements stay attached.
            _panel = null;

            checkBoxFormula.Tag = null;

            isDisposed = true;
        }

        #endregion
    }
}
