/*
 * Collects the user's bad-tick report on the chart's shared BadTick and sends it through the
 * chart. Send disables its button and passes two callbacks to ReportBadTick. On success the status
 * is shown, bad-tick mode ends and MainWindow comes to the front; on error the error status is
 * shown and Send is enabled again so the user can retry. Cancel, Escape and any unload run Close,
 * which ends the mode and raises MainWindow without showing a status.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JalvaDor.Controls;
using static JalvaDor.Base.WindowHelper;
using JalvaDor.Resources;

namespace JalvaDor
{
    public partial class BadTickNotifyControl : UserControl, IInteropWindow
    {
        private StockChartX Chart
        {
            get { return m_Chart; }
            set { m_Chart = value; }
        }

        StockChartX m_Chart;
        
        public BadTick BadTick { get; set; }
    
        public BadTickNotifyControl(StockChartX chart)
        {
            InitializeComponent();
            // BadTick raises no change, so it is set before the context that makes the
            // BadTick.Name, Phone, Email and Comments bindings resolve against the chart's shared
            // BadTick.
            this.Chart = chart;
            this.BadTick = chart.BadTick;
            this.DataContext = this;
        }


        /// <summary>
        /// Success callback for ReportBadTick; it ends the mode itself instead of calling Close,
        /// and adds the status dialog.
        /// </summary>
        public void CallBackSuccess()
        {
            this.Chart.BadTick.ShowDialogStatus(BadTickMessageStatus.Success);
            this.Chart.EnabledBadTick = false;
            SetMainWindowOnTop(MainWindow);
        }

        public void CallBackError()
        {
            this.Chart.BadTick.ShowDialogStatus(BadTickMessageStatus.Error);
            this.btnSend.IsEnabled = true;
        }

        private void btnSendClick(object sender, RoutedEventArgs e)
        {
            // The button stays disabled until a callback runs, which blocks a second report while
            // one is pending; only CallBackError enables it again.
            this.btnSend.IsEnabled = false;
            this.Chart.ReportBadTick(this.Chart.BadTick, CallBackSuccess, CallBackError);
        }

        private void btnHelpClick(object sender, RoutedEventArgs e)
        {
            this.Chart.OpenHelp(BadTickResource.BADTICK_URL_HELP, 0);
        }

        private void btnCancelClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Close()
        {
            this.Chart.EnabledBadTick = false;
            SetMainWindowOnTop(MainWindow);
        }

        /// <summary>
        /// Unlike the instruction panel, there is no unloading flag here, so every unload, even one
        /// after a successful send, sets EnabledBadTick to false again.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            Close();
        }

        System.Windows.Forms.Form _mainWindow;
        public System.Windows.Forms.Form MainWindow
        {
            get { return _mainWindow; }
            set { _mainWindow = value; }
        }

        public string Title
        {
            get { return CultureResource.BADTICK_WINDOW_TITLE; }
        }

        private void UserControl_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                Close();
        }
    }
}
