using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaDor
{
    /// <summary>
    /// What the measuring tools and the markers read of a series' values.
    /// </summary>
    public partial class Series
    {
        /// <summary>
        /// The values by record index (<see cref="GetTimeStampIndex"/>), gaps as NaN where the
        /// series shows them.
        /// </summary>
        public IList<double> AllValues
        {
            get { return _values.AllValues.Values.Select(p => p.Value).ToList(); }
        }

        public DateTime[] TimeStampsArray
        {
            get { return _values.TimeStampsArray; }
        }
    }
}
