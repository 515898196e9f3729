/*
 * Pairs a timestamp with a double reading; the constructor fills both public fields.
 */
using System;
using System.Windows.Media.Animation;
using System.Runtime.CompilerServices;

namespace DataPoints
{
    class TimedValue
    {
        public DateTime Timestamp;
        public double Value;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimedValue(DateTime dt, double val)
        {

            Timestamp = dt;
            Value = val;
        }
    }
}
