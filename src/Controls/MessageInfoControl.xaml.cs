/*
 * Shows a WPF message panel inside a Windows Forms form held in MainWindow, and its OK, Cancel,
 * Escape and unload paths all close that form. IsOk is set only by the OK button, and the unload
 * handler closes the form again unless OK was pressed. MainWindow has to be assigned before any of
 * these paths run, since each one calls MainWindow.Close.
 */
#region Using Directives

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Forms = System.Windows.Forms;

#endregion

namespace JalvaDor.Controls
{
    /// <summary> Interaction logic for MessageInfoControl.xaml </summary>
    public partial class MessageInfoControl : UserControl, IInteropWindow
    {
        private string title;
        private bool isOk;
        private bool hideMessage;
        private Forms.Form mainWindow;
        private string message;
        private Action openHelpExecutor;

        #region Constructor (s)

        public MessageInfoControl(string title, string message) : this()
        {
            Title = title;
            Message = message;
        }

        public MessageInfoControl()
        {
            this.InitializeComponent();
            // Setting the control as its own DataContext lets the markup bind directly to Title,
            // Message and HasHelp.
            DataContext = this;
        }

        #endregion

        #region Public Properties/Indexers/Events
        public bool HideMessage
        {
            get { return hideMessage; }
            set { hideMessage = value; }
        }

        public Forms.Form MainWindow
        {
            get { return mainWindow; }
            set { mainWindow = value; }
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        #endregion

        #region Protected Methods

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            // Because the key must also be N, only the modifier check can make this true, and it
            // needs Alt alone; Ctrl+Alt+N fails the equality and does nothing.
            var altPressed = e.Key == Key.LeftAlt || e.Key == Key.RightAlt || Keyboard.Modifiers == ModifierKeys.Alt;
            if (altPressed && e.Key == Key.N)
                chkShowInfo.IsChecked = !chkShowInfo.IsChecked;
        }
        #endregion
        #region Public Properties/Indexers
        public bool IsOk
        {
            get { return isOk; }
            private set { isOk = value; }
        }

        private void btnOkClick(object sender, RoutedEventArgs e)
        {
            // IsOk is set before closing so that Grid_Unloaded, which checks it, skips its own
            // Close call.
            IsOk = true;
            this.MainWindow.Close();
        }
        #endregion
        public Action OpenHelpExecutor
        {
            get { return openHelpExecutor; }
            set { openHelpExecutor = value; }
        }

        private void btnHelpClick(object sender, RoutedEventArgs e)
        {
            // The help button does nothing when no action is assigned, which matches HasHelp being
            // false.
            if (OpenHelpExecutor != null)
                this.OpenHelpExecutor();
        }
        private void btnCancelClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
        private void Close()
        {
            this.MainWindow.Close();
        }
        public bool HasHelp
        {
            get { return this.OpenHelpExecutor != null; }
        }

        /// <summary>
        /// Leaving without OK, whether by Cancel, Escape or the host closing, ends here with
        /// another close of the host form.
        /// </summary>
        private void Grid_Unloaded(object sender, RoutedEventArgs e)
        {
            if (!this.IsOk)
                Close();
        }

        private void Grid_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape closes the form without setting IsOk, so it counts the same as Cancel.
            if (e.Key == Key.Escape)
                this.Close();
        }
    }
}
