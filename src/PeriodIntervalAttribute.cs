/*
 * Attribute that carries a single interval number for an indicator parameter.
 */
using System;
using System.Xml.Serialization;

namespace JalvaDor
{
    /// <summary>
    /// Helper class for a indicator parameter
    /// </summary>
    public class PeriodIntervalAttribute : Attribute
    {
        private int interval;

        [XmlIgnore]
        public int Interval {
            get { return interval; }
            private set { interval = value; }
        }

        public PeriodIntervalAttribute ()
	    {
            // -1 is the value when no interval is passed.
            Interval = -1;
	    }

        public PeriodIntervalAttribute(int interval)
	    {
            Interval = interval;
	    }
    }
}
