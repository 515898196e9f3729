using System.Collections.Generic;

namespace JalvaDor
{
    public partial class ChartPanel
    {
        /// <summary>
        /// The panel's series and studies.
        /// </summary>
        public IEnumerable<Series> AllSeriesCollection
        {
            get { return AllSeries; }
        }
    }
}
