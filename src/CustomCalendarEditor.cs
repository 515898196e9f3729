using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace JalvaDor
{
    /// <summary>
    /// Drop-down date picker for property grids. The optional filters narrow the selectable range
    /// each time an edit starts.
    /// </summary>
    public class CustomCalendarEditor : System.Drawing.Design.UITypeEditor
    {
        public Func<DateTime> MinDateFilter { get; set; }
        public Func<DateTime> MaxDateFilter { get; set; }

        /// <summary>
        /// One calendar is created per editor and reused for every drop-down.
        /// </summary>
        private MonthCalendar monthCalendar;
        private DateTime selectedDate;
        private IWindowsFormsEditorService wfes;
        // Limitations of the underlying MonthCalendar control are documented in
        // http://msdn.microsoft.com/en-us/library/aa446507.aspx
        // Max and min date limitations are documented in the note section of
        // the MinDate propert of the MonthCalendar Class
        // http://msdn.microsoft.com/en-us/library/system.windows.forms.monthcalendar.mindate.aspx
        // Based on the messages returned from the control, we use the following
        // date values
        // MaxDate Sunday, December 31, 9998 CE
        // MinDate Monday, January 01, 1753 CE
        private DateTime maxDate = new DateTime(9998, 12, 31);
        private DateTime minDate = new DateTime(1753, 1, 1);

        public bool ShowToday
        {
            get { return monthCalendar.ShowToday;  }
            set { monthCalendar.ShowToday = value;  }
        }

        public bool ShowTodayCircle
        {
            get { return monthCalendar.ShowTodayCircle; }
            set { monthCalendar.ShowTodayCircle = value; }
        }

        public CustomCalendarEditor()
        {
            monthCalendar = new MonthCalendar();
            monthCalendar.DateSelected += editor_DateSelected;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            try
            {
                //Get service to show calendar UI
                wfes = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

                if (wfes == null)
                    return value;

                // Obtain the max date
                DateTime maxDate = DateTime.MaxValue;
                // Filters are called on every edit, so a time-based bound such as "yesterday" is
                // recomputed when the editor opens.
                if (MaxDateFilter != null)
                {
                    maxDate = MaxDateFilter();
                }

                // Obtain the min date
                DateTime minDate = DateTime.MinValue;
                if (MinDateFilter != null)
                {
                    minDate = MinDateFilter();
                }

                // Make sure the submitted dates do not exceed the control limits
                monthCalendar.MaxDate = maxDate < this.maxDate ? maxDate : this.maxDate;
                monthCalendar.MinDate = minDate > this.minDate ? minDate : this.minDate;

                // The value must be a DateTime. Anything else throws here, the catch logs it, and
                // the original value is returned.
                selectedDate = (DateTime)value;

                // Keep the selection within the allowed range
                if (selectedDate > monthCalendar.MaxDate)
                    selectedDate = monthCalendar.MaxDate;
                if (selectedDate < monthCalendar.MinDate)
                    selectedDate = monthCalendar.MinDate;

                //Show calendar with current selected date on UI inside of drop down
                monthCalendar.SetDate(selectedDate);
                // Reading Handle forces the calendar's window to be created before it is dropped
                // down.
                System.Drawing.Graphics.FromHwnd(monthCalendar.Handle);
                // Blocks until the drop-down closes, either from a date click or from the user
                // dismissing it. If it is dismissed, selectedDate keeps the starting value,
                // clamped to the allowed range.
                wfes.DropDownControl(monthCalendar);

                value = selectedDate;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return value;
        }

        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Records the first day of the clicked range and closes the drop-down, which lets
        /// EditValue resume.
        /// </summary>
        void editor_DateSelected(object sender, DateRangeEventArgs e)
        {
            selectedDate = e.Start;
            if (wfes != null)
                wfes.CloseDropDown();
        }
    }
}
