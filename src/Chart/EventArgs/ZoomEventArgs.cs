/*
 * Event data for a zoom request, carrying an integer step and a horizontal alignment, plus a
 * writable IsCanceled flag a receiver can set.
 */
namespace JalvaDor.Chart.EventArgs
{
    using System;
using System.Windows;

    public class ZoomEventArgs : System.EventArgs
    {
        #region Fields
        private int _step;

        public int Step
        {
            get { return _step; }
            set { _step = value; }
        }

        public HorizontalAlignment Alignment;

        private bool _isCanceled;
        #endregion

        #region Properties

        /// <summary>
        /// Starts false; neither constructor sets it.
        /// </summary>
        public bool IsCanceled
        {
            get { return _isCanceled; }
            set { _isCanceled = value; }
        }
        #endregion

        public ZoomEventArgs()
        {

        }

        public ZoomEventArgs(int step, HorizontalAlignment alignment)
        {
            this.Step = step;
            this.Alignment = alignment;
        }
    }
}
