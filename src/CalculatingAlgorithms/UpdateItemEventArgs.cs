using System;

namespace JalvaDor.CalculatingAlgorithms
{
    /// <summary>
    /// Event data passed by value for one changed point of a series. PreviousValue defaults to NaN
    /// when the caller has no earlier value to report.
    /// </summary>
    public struct UpdateItemEventArgs
    {
        public int Index;

        public double NewValue;

        public double PreviousValue;

        public ChangeType ChangeType;

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateItemEventArgs"/> class.
        /// </summary>
        /// <param name="changeType">Type of the change.</param>
        /// <param name="index">The index.</param>
        /// <param name="newValue">The new value.</param>
        /// <param name="previousValue">The previous value.</param>
        public UpdateItemEventArgs(ChangeType changeType, int index, double newValue, double previousValue = Double.NaN)
        {
            Index = index;
            NewValue = newValue;
            PreviousValue = previousValue;
            ChangeType = changeType;
        }
    }
}
