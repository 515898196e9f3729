namespace JalvaDor.ModelObjects
{
    /// <summary>
    /// Class describes zoomed state of a chart.
    /// </summary>
    public class ZoomStack
    {
        /// <summary>
        /// Holds the actual values; the properties below only forward to it and do no range checks.
        /// </summary>
        private ZoomConfiguration ZoomConfiguration = new ZoomConfiguration();

        /// <summary>
        /// Width of single interval.
        /// </summary>
        public int IntervalWidth
        {
            get
            {
                return ZoomConfiguration.IntervalWidth;
            }
            set
            {
                ZoomConfiguration.IntervalWidth = value;
            }
        }

        /// <summary>
        /// Index of last visible record.
        /// </summary>
        public int LastVisibleRecord
        {
            get
            {
                return ZoomConfiguration.LastVisibleRecord;
            }
            set
            {
                ZoomConfiguration.LastVisibleRecord = value;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="intervalWidth">Width of single interval</param>
        /// <param name="lastVisibleRecord">Index of last visible record</param>
        public ZoomStack(int intervalWidth, int lastVisibleRecord)
        {
            // The width is set first and the last record second; both are stored exactly as given.
            IntervalWidth = intervalWidth;
            LastVisibleRecord = lastVisibleRecord;
        }
    }
}
