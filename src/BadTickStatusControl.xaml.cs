/*
 * Shows a success or error message for a bad-tick message status inside a WPF control that is
 * hosted by a Windows Forms form. The constructor stores the status and fills the text once, the
 * OK button closes the host form, and Title returns a fixed localized string.
 */
using System.Windows;
using System.Windows.Controls;
using JalvaDor.Controls;

namespace JalvaDor
{
    /// <summary>
    /// Interaction logic for BadTickStatusControl.xaml
    /// </summary>
    public partial class BadTickStatusControl : UserControl, IInteropWindow
    {
        private BadTickMessageStatus _msgStatus;

        public BadTickStatusControl(BadTickMessageStatus msgStatus)
        {
            InitializeComponent();
            this.MsgStatus = msgStatus;
            // The text is set only here, so later changes to MsgStatus do not refresh what is
            // shown.
            this.SetTextStatus();
        }

        BadTickMessageStatus MsgStatus
        {
            get { return _msgStatus; }
            set { _msgStatus = value; }
        }

        private void SetTextStatus()
        {
            switch (this.MsgStatus)
            {
                case BadTickMessageStatus.Success:
                    txtMsgStatus.Text = CultureResource.BADTICK_STATUS_SUCCESS;
                    break;
                // Any status other than Success, including an undefined enum value, shows the
                // error message.
                default:
                    txtMsgStatus.Text = CultureResource.BADTICK_STATUS_ERROR;
                    break;
            }
        }


        private void btnOkClick(object sender, RoutedEventArgs e)
        {
            // MainWindow has to be assigned by the hosting code before the button is clicked;
            // until then it holds null.
            MainWindow.Close();
        }

        private System.Windows.Forms.Form _form;

        public System.Windows.Forms.Form MainWindow
        {
            get { return _form; }
            set { _form = value; }
        }

        public string Title
        {
            get { return CultureResource.BADTICK_WINDOW_TITLE; }
        }
    }
}
