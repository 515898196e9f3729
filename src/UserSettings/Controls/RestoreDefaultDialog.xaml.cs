using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JalvaDor.Controls;
using JalvaDor.UserSettings.Defaults;

namespace JalvaDor.UserSettings.Controls
{
    /// <summary>
    /// Interaction logic for RestoreDefaultDialog.xaml
    /// </summary>
    public partial class RestoreDefaultDialog : UserControl, IInteropWindow
    {
        private System.Windows.Forms.Form _mainWindow;

        /// <summary>
        /// Stock Chart
        /// </summary>
        private StockChartX Chart { get; set; }
        /// <summary>
        /// Gets or sets a <see cref="System.Boolean"/> value indicating if the Button Ok was Clicked
        /// </summary>
        /// <value>
        /// <c>true</c> if is button Ok Clicked; otherwise, <c>false</c>.
        /// </value>
        private bool IsButtonOkClicked { get; set; }

        /// <summary>
        /// Main Window of the Dialog
        /// </summary>
        public System.Windows.Forms.Form MainWindow
        {
            get
            {
                return _mainWindow;
            }
            set
            {
                _mainWindow = value;
                if (_mainWindow != null)
                {
                    // Each non-null assignment adds one more handler; FormClosing removes one when
                    // the form closes.
                    _mainWindow.FormClosing += FormClosing;
                }
            }
        }
        /// <summary>
        /// Obtains the Dialog Title
        /// </summary>
        public string Title
        {
            get
            {
                return CultureResource.RESTORE_DEFAULT_WINDOW_TITLE;
            }
        }
        
        /// <summary>
        /// Default Mode Selected.
        /// Note: User Selection, Reset Default or both.
        /// </summary>
        public DefaultMode DefaultMode { get; set; }

        /// <summary>
        /// Text to display on Dialog
        /// </summary>
        public String TargetText { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RestoreDefaultDialog"/> class.
        /// </summary>
        /// <param name="chart">The Chart.</param>
        /// <param name="targetType">Type of the Object target.</param>
        public RestoreDefaultDialog(StockChartX chart,TargetType targetType)
        {
            InitializeComponent();
            // User is the starting choice; only a cancel path changes it, to None.
            this.DefaultMode = JalvaDor.UserSettings.Defaults.DefaultMode.User;
            this.TargetText = targetType.ToStringCulture();
            this.Chart = chart;
            IsButtonOkClicked = false;
            // The XAML binds TargetText against this instance, so the context must be the control
            // itself.
            this.DataContext = this;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.FrameworkElement.Initialized"/> event. This method is invoked whenever <see cref="P:System.Windows.FrameworkElement.IsInitialized"/> is set to true internally.
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> that contains the event data.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Focus lands on OK so that Enter confirms by default.
            btnOk.Focus();
        }
        /// <summary>
        /// Report a key up.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            // Escape is handled like the Close button and leaves DefaultMode as None.
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Runs on every close of the hosting form, whichever button or key started it.
        /// </summary>
        private void FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Any close that did not come through OK, including the window's own close box, counts
            // as a cancel, so callers see None and apply nothing.
            if (!IsButtonOkClicked)
            {
                this.DefaultMode = JalvaDor.UserSettings.Defaults.DefaultMode.None;
            }
            // Detach so that this dialog stops handling closes of a form that may outlive it.
            this.MainWindow.FormClosing -= FormClosing;
        }

        private void btnOkClick(object sender, RoutedEventArgs e)
        {
            // Set before closing so that FormClosing keeps the current DefaultMode instead of
            // resetting it to None.
            IsButtonOkClicked = true;
            MainWindow.NormalPosition();
        }

        private void btnCloseClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        private void Close()
        {
            // Set before closing the host so that the value is already None when FormClosing runs.
            this.DefaultMode = JalvaDor.UserSettings.Defaults.DefaultMode.None;
            MainWindow.NormalPosition();
        }

        private void btnHelpClick(object sender, RoutedEventArgs e)
        {
            this.Chart.OpenHelp(KeyHelp.USER_SETTINGS_RESTORE_DEFAULT);
        }
    }
}
