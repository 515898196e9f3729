using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace JalvaDor
{
    /// <summary>
    /// Provides additional non dependency properties and methods for inquiring the state of a chart panel's info panel.  
    /// Used internally.
    /// </summary>
    public class InfoPanelAble : InfoPanelAbleBase
    {
        internal ChartPanel ChartPanel { get; set; }
        /// <summary>
        /// Series whose full name is in this list are paired with the base series in the info
        /// panel; all other series get no base.
        /// </summary>
        static String[] standardInfoKeys = new String[] { ModulusStrings.High, ModulusStrings.vconstants_String, ModulusStrings.Low, ModulusStrings.Date };

        /// <summary>
        /// Returns an IEnumerable of all non-superposition series on the ChartPanel being rendered.
        /// </summary>
        public IEnumerable<InfoPanelItem> InfoPanelItems
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Deferred iterator: the collection is read at each enumeration, so later changes
                // to the panel's series show up on the next pass.
                foreach (var s in ChartPanel.AllSeriesCollection)
                {
                    if (s.IsSuperposition)
                        continue;

                    if (standardInfoKeys.Contains(s.FullName))
                    {
                        // The lookup runs again for every matching series; if no series has the
                        // base name, baseSeries is null and the item is built the same as a
                        // non-standard one.
                        Series baseSeries = ChartPanel.AllSeriesCollection.FirstOrDefault(x => x.FullName == ModulusStrings.vconstants_String);
                        yield return new SeriesInfoPanelItem(baseSeries, s);
                    }
                    else if (s is Indicators.Indicator)
                    {
                        yield return new IndicatorInfoPanelItem((Indicators.Indicator)s);
                    }
                    else
                    {
                        yield return new SeriesInfoPanelItem(null, s);
                    }
                }
            }

        }
    }
}
