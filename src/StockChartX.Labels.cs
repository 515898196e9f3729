using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;

namespace JalvaDor
{
    /// <summary>
    /// The panels' labels, which a <see cref="PanelsToolBar"/> builds in each panel's toolbar row:
    /// the symbol, the formula with the box that applies it, the studies' readings.
    /// </summary>
    public partial class StockChartX
    {
        /// <summary>
        /// The colour scheme (<see cref="ResourceColorScheme"/>) the chart's colours come from.
        /// </summary>
        public string ColorSchemeChartID { get; set; }

        public Brush TextColorToolBarHeader
        {
            get { return ResourceColorScheme.Get(ResourceColorScheme.ColorKey.TextColorToolBarHeader, this); }
        }

        /// <summary>
        /// The labels show a sample name in place of the symbol.
        /// </summary>
        public bool DemoMode { get; set; }

        /// <summary>
        /// The main symbol stands for a run of contracts, of which the labels show the current one,
        /// <see cref="CurrentObjectSymbol"/>.
        /// </summary>
        public bool IsContinuousSymbol { get; set; }

        public string CurrentObjectSymbol { get; set; }

        /// <summary>
        /// The host keeps its toolbar, which shows the period, in view; otherwise the labels show the
        /// period after the symbol.
        /// </summary>
        public bool CanKeepToolbarVisible { get; set; } = true;

        /// <summary>
        /// Builds the labels of <paramref name="panel"/> anew: the symbol on the main panel (and on a
        /// maximized one), with the formula and its check box while a formula is enabled; the
        /// studies' readings on the others.
        /// </summary>
        public void UpdatePanelLabels(ChartPanel panel)
        {
            if (panel.PanelsToolBar != null)
            {
                panel.PanelsToolBar.Dispose();
            }

            var toolBar = new PanelsToolBar(panel, string.Empty);
            panel.PanelsToolBar = toolBar;
            toolBar.DrawToolbarLabels();
            toolBar.SetToolbarSymbolDescription(panel, SymbolDescription, string.Empty, null, null, FormulaConfig.Enabled);
            AddToolbarMarkers(toolBar);
            if (FormulaConfig.Enabled)
            {
                toolBar.SetToolbarFormulaDescription(FormulaConfig.ToString(), FormulaConfig.GetDisplayText(), null, null, null);
            }

            toolBar.SetToolbarIndicators(IndicatorLabelRightClick, null, null, new List<string>());
            toolBar.SetToobarEventsStudy();
        }

        /// <summary>
        /// Text in <paramref name="labels"/> without a font or colour of its own takes the chart's
        /// title font and the toolbar's text colour.
        /// </summary>
        public void SetStyleToolbarLabels(Panel labels)
        {
            TextElement.SetFontFamily(labels, new FontFamily(TitleFont));
            TextElement.SetFontSize(labels, TitleFontSize);
            TextElement.SetForeground(labels, TextColorToolBarHeader);
        }

        /// <summary>
        /// Right-clicked, <paramref name="element"/> opens the chart's context menu.
        /// </summary>
        public void SetMainContextMenu(FrameworkElement element)
        {
            element.SetBinding(ContextMenuProperty, new Binding(nameof(ContextMenu)) { Source = this });
        }
    }
}
