/*
 * Describes how to move through records, either stepping by a record offset or, in JumpTo mode,
 * moving to a date range.
 */
using System;
namespace JalvaDor
{
    public struct NavigationOptions
    {
        private int offset;
        private DateTime? beginDate;
        private DateTime? endDate;

        private NavigationMode mode;

        public int OffSetRecords
        {
            get { return offset; }
            set { offset = value; }
        }

        public NavigationMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        public DateTime? BeginDate
        {
            get { return beginDate; }
            set { beginDate = value; }
        }

        public DateTime? EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }

        public bool IsJumpTo
        {
            get
            {
                if (Mode != NavigationMode.JumpTo)
                    return false;

                // JumpTo with no BeginDate is not treated as a jump. EndDate is not checked here.
                return BeginDate != null;
            }
        }

        /// <summary>
        /// Lets an int stand in for options. For example, 5 gives Step mode with an offset of 5 and
        /// both dates null.
        /// </summary>
        public static implicit operator NavigationOptions(int records)
        {
            var options = new NavigationOptions();
            options.Mode = NavigationMode.Step;
            options.OffSetRecords = records;
            return options;
        }
    }
}
