/*
 * Lets the user choose the chart's colour scheme from a combo box, showing each choice on the
 * chart as it is picked, then keeping or undoing it. The static ColorScheme helpers fill the combo
 * with a default entry followed by the chart's sorted scheme names, apply selection changes, store
 * the chosen name on OK, and reapply the starting name on Cancel. The control captures that
 * starting name before filling the combo, routes its buttons, selection event and Escape/Enter
 * keys to these helpers, and closes its host form afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using JalvaDor.Controls;
using JalvaDor.Commands;
using System.Windows.Input;
using System.Linq;

namespace JalvaDor
{
    public partial class ColorScheme
    {
        public static void PopulateCombo(StockChartX chart, ComboBox cmb)
        {
            if (chart == null)
                return;

            if (cmb == null)
                return;

            cmb.Items.Clear();
            cmb.SelectedIndex = 0;

            // Each key is the full scheme name used by the chart, and each value is the text
            // shown, with AltColorSchPath removed. Dictionary.Add throws if a name repeats or
            // equals the default entry's text.
            object objColorSchemeList = null;
            objColorSchemeList = new Dictionary<string, string>();

            // Add the default colour scheme
            (objColorSchemeList as Dictionary<string, string>).Add(
                    CultureResource.ALTER_COLOR_SCHEME_CONTROL_DEFAULT_VALUE, CultureResource.ALTER_COLOR_SCHEME_CONTROL_DEFAULT_VALUE);

            object colorSchemeNameList = chart.RequestSchemesList();

            if ((colorSchemeNameList as List<string>).Count > 0)
            {
                // The names are sorted, so chart names "b" and "a" give the items default, "a",
                // "b".
                foreach (var s in (from string a in (colorSchemeNameList as List<string>) orderby a select a))
                {
                    (objColorSchemeList as Dictionary<string, string>).Add(s, s.Replace(AltColorSchPath, string.Empty));
                }                
            }

            // i follows each item's position so the entry whose key matches the chart's current
            // scheme gets selected. In the example above, a current scheme of "b" selects index 2,
            // while an unmatched name leaves index 0, the default.
            int i = 0;


            foreach (KeyValuePair<string, string> item in (Dictionary<string, string>)objColorSchemeList)
            {
                cmb.Items.Add(item);

                if (item.Key == chart.ColorSchemeName)
                    cmb.SelectedIndex = i;

                i++;
            }
        }

        public static void SetColorScheme(StockChartX chart, ComboBox cmb, bool isFirstSelection)
        {
            // Index 0 is the default entry. It clears the scheme only on a later change, so
            // selecting it while the combo is first filled leaves the chart unchanged.
            if (!isFirstSelection && cmb.SelectedIndex == 0)
            {
                chart.SetColorSchemeInChart(string.Empty);
                return; // default colours
            }

            if (cmb.SelectedIndex > 0)
            {
                // The scheme is reapplied only when the selection differs from the chart's current
                // scheme name.
                if (!object.Equals(cmb.SelectedValue, chart.ColorSchemeName))
                    chart.SetColorSchemeInChart(cmb.SelectedValue.ToString());
            }
        }

        public static void Save(StockChartX chart, System.Windows.Controls.ComboBox cmb)
        {
            // The default entry is stored as an empty string, the same value SetColorScheme
            // applies for it.
            chart.ColorSchemeName = (cmb.SelectedIndex > 0 ? cmb.SelectedValue.ToString() : string.Empty);
        }

        public static void Cancel(StockChartX chart, string initialColorSchemeName)
        {
            // Reapplying the name captured when the control was built undoes any schemes previewed
            // in the meantime.
            chart.SetColorSchemeInChart(initialColorSchemeName);
        }
    }

    /// <summary>
    /// Interaction logic for AlterColorSchemeControl.xaml
    /// </summary>
    public partial class AlterColorSchemeControl : UserControl, IInteropWindow
    {
        private StockChartX Chart { get; set; }
        private string InitialColorSchemeName { get; set; }
        
        public System.Windows.Forms.Form MainWindow { get; set; }
        public string Title { get { return CultureResource.ALTER_COLOR_SCHEME_CONTROL_TITLE; } }

        public AlterColorSchemeControl()
        {
            InitializeComponent();
        }

        public AlterColorSchemeControl(StockChartX chart)
        {
            this.InitializeComponent();
            this.Chart = chart;
            // This is read before PopulateCombo runs, so its selection changes cannot affect the
            // name that Cancel restores.
            this.InitialColorSchemeName = chart.ColorSchemeName; 

            ColorScheme.PopulateCombo(this.Chart, this.cmbColorSchemes);
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            ColorScheme.Save(this.Chart, this.cmbColorSchemes);
            MainWindow.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            ColorScheme.Cancel(this.Chart, InitialColorSchemeName);
            MainWindow.Close();
        }

        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            this.Chart.OpenHelp(CultureResource.HELP_KEY_ALTER_COLOR_SCHEME_CONTROL, 0);
        }

        private void cmbColorSchemes_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // No removed items means nothing was selected before, which marks the initial
            // selection made while the combo is filled.
            ColorScheme.SetColorScheme(this.Chart, this.cmbColorSchemes, e.RemovedItems.Count == 0);
        }

        private void UserControl_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Passing null is enough here because both button handlers ignore their arguments.
                this.btnCancel_Click(null, null);
            }
            else
            {
                if (e.Key == Key.Enter)
                    this.btnOk_Click(null, null);
            }
        }
    }
}
