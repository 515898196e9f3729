/*
 * Lets the user clear chart content by checkbox: indicators on the main panel, indicators on all
 * other panels, and every line study. OK runs the checked removals in that order, recomputes the Y
 * scales once, then closes the hosting Windows Forms form held in MainWindow; Cancel and Escape
 * only close that form. The removal methods work on the Chart passed to the second constructor, so
 * OK relies on that constructor having been used.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JalvaDor.Indicators;
using JalvaDor.LineStudies;

namespace JalvaDor.Controls
{
    /// <summary>
    /// Interaction logic for RemoveItemsControl.xaml
    /// </summary>
    public partial class RemoveItemsControl : UserControl, IInteropWindow
    {
        StockChartX Chart { get; set; }

        public System.Windows.Forms.Form MainWindow { get; set; }

        public string Title
        {
            get
            {
                return CultureResource.REMOVE_INDICATOR_CONFIRM_TITLE;
            }
        }

        public RemoveItemsControl()
        {
            this.InitializeComponent();
        }

        public RemoveItemsControl(StockChartX chart)
        {
            this.InitializeComponent();
            this.Chart = chart;
        }

        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape) this.Close();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so an indeterminate box (null) counts as unchecked.
            if (this.chkMainPanel.IsChecked ?? false)
                this.RemoveIndicatorMainPanel();

            if (this.chkPanels.IsChecked ?? false)
                this.RemoveIndicatorPanels();

            if (this.chkLineStudy.IsChecked ?? false)
                this.RemoveLineStudy();

            // Runs once after all removals, and also when nothing was checked.
            this.Chart.UpdateYScales();

            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Close()
        {
            // With no hosting form assigned nothing happens, so the control stays open.
            if (this.MainWindow != null) this.MainWindow.Close();
        }

        private void RemoveIndicatorMainPanel()
        {
            var panel = this.Chart.GetMainPanel();

            // The type test also fails for a null panel, so when there is no main panel nothing is
            // removed.
            if (panel is ChartPanel)
            {
                // Iterates a copy because RemoveIndicator changes the panel's collection during
                // the loop.
                foreach (var ind in new System.Collections.Generic.List<Indicator>(panel.IndicatorsCollection))
                {
                    try 
	                {
                        // Repaints are held per indicator and always let go in finally, even if a
                        // removal throws.
                        this.Chart.Freeze();
                        this.Chart.RemoveIndicator(ind);

                        // Drops the indicator's table column and the column of each linked series,
                        // each keyed by its FullName.
                        this.Chart.RemoveTableValuesColumn(ind.FullName);

                        foreach (var series in ind.LinkedSeries)
                        {
                            this.Chart.RemoveTableValuesColumn(series.FullName);
                        }

                        this.Chart.UpdatePanelLabels(ind.Panel);
                    }
	                finally
	                {
                        this.Chart.Unfreeze();
	                }
                }
            }
        }

        /// <summary>
        /// Picks indicators from the chart-wide collection whose panel is not the main one.
        /// </summary>
        private void RemoveIndicatorPanels()
        {
            // Copies the filtered list first, since RemoveIndicator changes the collection being
            // enumerated.
            foreach (var ind in new System.Collections.Generic.List<Indicator>(this.Chart.IndicatorsCollection.Where(a => !a.Panel.IsMain)))
            {
                try{
                        this.Chart.Freeze();
                        this.Chart.RemoveIndicator(ind);
                }
	            finally
	            {
                    this.Chart.Unfreeze();
	            }
            }
        }

        private void RemoveLineStudy()
        {
            LineStudy lineStudy;

            // Each study removes itself, so the loop walks a copy of the collection.
            foreach (var obj in new System.Collections.Generic.List<LineStudy>(this.Chart.LineStudiesCollection))
            {
                lineStudy = obj;

                lineStudy.RemoveLineStudy();
            }
        }
    }
}
