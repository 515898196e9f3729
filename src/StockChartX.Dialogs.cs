using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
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
        /// The custom intraday period's dialog was left: the chart keeps its period, which the host's
        /// period picker shows again (<see cref="PropertyChanged"/>).
        /// </summary>
        public void CancelCustomIntradayIntervalChange()
        {
            OnPropertyChanged(nameof(PeriodType));
        }

        /// <summary>
        /// The user's custom intraday intervals (that the custom period's dialog offers) begin with
        /// the latest.
        /// </summary>
        private void RememberCustomIntradayInterval(int interval)
        {
            var intervals = UserSettings.CustomIntradayIntervals;
            intervals.Remove(interval);
            intervals.Insert(0, interval);
            SaveUserSettings();
        }

        /// <summary>
        /// The value as the main panel shows its prices.
        /// </summary>
        public string GetFormattedValue(double value)
        {
            return GetMainPanel().GetFormattedValue(value);
        }

        /// <summary>
        /// Opens a calendar at the pointer; the day picked brings its first record into view.
        /// </summary>
        public void OpenJumpToDateControl()
        {
            var calendar = new Calendar
            {
                DisplayDateStart = FirstTimeStamp.Date,
                DisplayDateEnd = LastTimeStamp.Date,
                DisplayDate = LastTimeStamp.Date
            };
            var popup = new Popup { Child = calendar, StaysOpen = false, Placement = PlacementMode.MousePoint, PlacementTarget = this };
            calendar.SelectedDatesChanged += (sender, e) =>
            {
                popup.IsOpen = false;
                var timeStamps = TimeStamps;
                var index = 0;
                while (index < timeStamps.Count - 1 && timeStamps[index] < calendar.SelectedDate.Value)
                {
                    index++;
                }

                ScrollTo(index + VisibleRecordCount);
            };
            popup.IsOpen = true;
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
