using System.Windows.Forms;

namespace JalvaDor.Base
{
    /// <summary>
    /// What the chart's dialogs do on leaving.
    /// </summary>
    public static class WindowHelper
    {
        /// <summary>
        /// Closes the dialog's window, when still open, and brings the application's main window
        /// back on top.
        /// </summary>
        public static void SetMainWindowOnTop(Form dialogWindow)
        {
            if (dialogWindow != null && !dialogWindow.IsDisposed && dialogWindow.Visible)
            {
                dialogWindow.Close();
            }

            var application = System.Windows.Application.Current;
            if (application != null && application.MainWindow != null)
            {
                application.MainWindow.Activate();
            }
        }
    }
}
