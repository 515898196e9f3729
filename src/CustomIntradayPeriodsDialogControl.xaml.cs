/*
 * Lets the user pick a custom intraday interval in minutes from a combo box filled with the
 * chart's saved custom intervals, or type a new one. OK parses the combo's text, checks its range,
 * passes the value to the chart and closes the host form. Cancel, or the Escape key, tells the
 * chart to cancel the change and closes the form. MainWindow has to be assigned by the host before
 * either button is used, since both close it.
 */
using JalvaDor.Controls;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace JalvaDor
{
    public partial class CustomIntradayPeriodsDialogControl : UserControl, IInteropWindow
    {
        private StockChartX Chart { get; set; }
        public System.Windows.Forms.Form MainWindow { get; set; }

        public string Title { get { return CultureResource.CUSTOM_INTRADAY_PERIODS_DIALOG_TITLE; } }

        /// <summary>
        /// The order matters here: Chart must be assigned before BindComboTemplates reads it. After
        /// culture text is applied, the first saved interval replaces the empty text that binding
        /// left, so a chart with saved intervals opens with the first one preselected.
        /// </summary>
        public CustomIntradayPeriodsDialogControl(StockChartX chart)
        {
            InitializeComponent();

            this.Chart = chart;

            BindComboTemplates();        

            Utils.SetChildControlsCultureResource(this);

            if (cmbIntervals.Items.Count > 0)
            {
                cmbIntervals.Text = cmbIntervals.Items[0].ToString();
            }
        }

        /// <summary>
        /// Chart stays unset here, so the combo is never filled.
        /// </summary>
        public CustomIntradayPeriodsDialogControl()
        {
            this.InitializeComponent();
        }

        #region Private Methods

        /// <summary>
        /// Replaces the combo's items with the chart's saved intervals, in their stored order, then
        /// clears the text. It returns without any change when there is no chart.
        /// </summary>
        private void BindComboTemplates()
        {
            if (null == this.Chart)
            {
                return;
            }

            var customIntradayIntervals = this.Chart.UserSettings.CustomIntradayIntervals.ToList();

            cmbIntervals.Items.Clear();

            foreach (var customIntradayInterval in customIntradayIntervals)
            {
                cmbIntervals.Items.Add(customIntradayInterval);
            }

            cmbIntervals.Text = string.Empty;
        }

        #endregion

        #region Event Handlers

        private void OnControlLoaded(object sender, RoutedEventArgs e)
        {        
            cmbIntervals.Focus();
        }

        /// <summary>
        /// Reads the combo's text rather than its selected item, so a typed value works too. Text
        /// that int.TryParse rejects, such as empty text, "7.5" or a number too large for int,
        /// makes OK do nothing and leaves the dialog open. For example, "15" reaches the chart as
        /// 15, while "300" parses but shows the invalid-period message.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var intervalText = cmbIntervals.Text;

            int interval;

            if (!int.TryParse(intervalText, out interval))
            {
                return;
            }

            const int MAX_INTERVAL_SIZE = 240;

            // Only 1 to 240 minutes (four hours) gets through; zero and negatives are rejected here.
            if (interval <= 0 || interval > MAX_INTERVAL_SIZE)
            {
                Utils.ShowMessageBox(CultureResource.CUSTOM_INTRADAY_INVALID_PERIOD_DIALOG_MSG,
                CultureResource.CUSTOM_INTRADAY_INVALID_PERIOD_DIALOG_TITLE, MessageBoxButton.OK, MessageBoxImage.None);
                return;
            }

            // The chart applies the interval before the form closes.
            this.Chart.ChangeIntradayInterval(interval);
            MainWindow.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Chart.CancelCustomIntradayIntervalChange();

            this.MainWindow.Close();
        }

        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            const string HELPER_LINK = "1.14c%20Customize%20Intraday%20Period%20Management.html#Intraday";

            this.Chart.OpenHelp(HELPER_LINK, 0);
        }

        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Escape)
            {
                return;
            }

            // Passes null arguments, which the cancel handler never reads.
            this.btnCancel_Click(null, null);
        }

        /// <summary>
        /// Each typed piece of text that fails the Utils.MatchNumberChars pattern is swallowed by
        /// marking the event handled, with a beep as feedback. Matching text passes through
        /// unchanged.
        /// </summary>
        private void txtNewCustomInterval_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (Regex.IsMatch(e.Text, Utils.MatchNumberChars))
            {
                return;
            }

            System.Media.SystemSounds.Beep.Play();

            e.Handled = true;
        }
        
        #endregion
    }
}
