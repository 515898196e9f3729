/*
 * Pairs a timestamp with a numeric value as one point of a series.
 */
using System;

namespace DataPoints
{
    internal class DataPoint
    {
        public DateTime Timestamp;
        public double Value;

        public DataPoint(DateTime x, double y)
	    {
            Timestamp = x;
            Value = y;
	    }
    }
}
