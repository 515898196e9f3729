/*
 * Base for ranges that pair a start and an end record index with the series they cover; all three
 * values are fixed at construction.
 */
using System;

namespace App.Charting.Ranges
{
    abstract class SeriesRange
    {
        
        protected SeriesRange(Int32 startIndex, Int32 endIndex, JalvaDor.Series[] series)
        {
            StartIndex = startIndex;
            EndIndex = endIndex;
            Series = series;
        }

        
        public Int32 StartIndex { get; private set; }

        public Int32 EndIndex { get; private set; }

        
        public JalvaDor.Series[] Series { get; private set; }
    }
}
