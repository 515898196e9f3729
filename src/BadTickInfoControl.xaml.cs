/*
 * Shows the bad-tick instruction panel for a chart and turns the user's choice into the chart's
 * bad-tick mode. OK starts tick collection and sets _unloading, so the Unloaded event that follows
 * leaves the mode on. Cancel, Escape, or an unload without OK run Close, which turns the mode off
 * and hides the inspector panel. Every exit brings MainWindow to the front.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JalvaDor.Controls;
using static JalvaDor.Base.WindowHelper;
using JalvaDor.Resources;

namespace JalvaDor
{
    public partial class BadTickInfoControl : UserControl, IInteropWindow
    {
        /// <summary>
        /// Set by an Alt key-up or while Alt is held, and read by the N check below, so Alt and N
        /// can arrive as separate key-up events and still toggle the checkbox.
        /// </summary>
        private bool _modifierAltPressed = false;


        private StockChartX Chart { get; set; }

        public BadTickInfoControl(StockChartX chart)
        {
            InitializeComponent();
            this.Chart = chart;
            this.KeyUp += new KeyEventHandler(BadTickInfoControl_KeyUp);
            // Markup bindings resolve against this control's own properties.
            this.DataContext = this;
        }

        private void BadTickInfoControl_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftAlt || e.Key == Key.RightAlt || Keyboard.Modifiers == ModifierKeys.Alt)
                _modifierAltPressed = true;

            if (e.Key == Key.N)
                if (_modifierAltPressed)
                    this.chkShowInfo.IsChecked = !this.chkShowInfo.IsChecked;
    
        }

        /// <summary>
        /// Inverted view of the shared BadTick setting: setting this to true stores ShowInstruction
        /// = false.
        /// </summary>
        public bool DontShowInstruction 
        {            
            get { return !this.Chart.BadTick.ShowInstruction; }
            set { this.Chart.BadTick.ShowInstruction = !value; }
        }

        private void btnOkClick(object sender, RoutedEventArgs e)
        {
            // Set before collection starts, so the later Grid_Unloaded skips Close, which would
            // otherwise turn off the mode just started.
            _unloading = true;
            this.Chart.BadTick.StartCollect();
            SetMainWindowOnTop(MainWindow);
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

            if (this.Chart.InspectorActive)
                this.Chart.ShowInspectorPanel(false);

            SetMainWindowOnTop(MainWindow);
        }

        private bool _unloading;

        private void Grid_Unloaded(object sender, RoutedEventArgs e)
        {
            if (!_unloading)
            {
                Close();
            }
        }

        private void Grid_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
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

        
    }
}
