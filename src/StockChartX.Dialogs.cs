using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using JalvaDor.Controls;

namespace JalvaDor
{
    /// <summary>
    /// The chart's dialogs: WPF controls shown in Windows Forms windows.
    /// </summary>
    public partial class StockChartX
    {
        /// <summary>
        /// A dialog's help button asks the host for the help topic <c>e.Value</c>.
        /// </summary>
        public event EventHandler<EventArgs<string>> HelpRequested;

        public void OpenHelp(string key, int helpId = 0)
        {
            var handler = HelpRequested;
            if (handler != null)
            {
                handler(this, new EventArgs<string>(key));
            }
        }

        /// <summary>
        /// Shows the dialog control in a modal window of its title and size; the control closes the
        /// window through its <see cref="IInteropWindow.MainWindow"/>.
        /// </summary>
        public void ShowInteropDialog(IInteropWindow dialog)
        {
            var control = (FrameworkElement)dialog;
            control.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
            using (var form = new Form())
            {
                form.Text = dialog.Title;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.ShowInTaskbar = false;
                form.ClientSize = new System.Drawing.Size((int)Math.Ceiling(control.DesiredSize.Width), (int)Math.Ceiling(control.DesiredSize.Height));
                form.Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = control });
                dialog.MainWindow = form;
                form.ShowDialog();
            }
        }
    }
}
