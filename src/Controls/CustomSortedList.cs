using System;
using System.Collections.Generic;

namespace JalvaDor.Controls
{
    /// <summary>
    /// List kept in comparer order as long as items are added only through InsertKey.
    /// </summary>
    public class CustomSortedList<DateTime>:System.Collections.Generic.List<DateTime>
    {
        public IComparer<DateTime> comparer;
        public CustomSortedList(IComparer<DateTime> _comparer)
        {
            this.comparer = _comparer;
        }
        int _index = 0;
        /// <summary>
        /// Insert a key in the sorted list 
        /// </summary>
        /// <param name="item">The key to insert</param>
        /// <returns>Return the index where the new key is inserted, or -1 if the key is already present</returns>
        public int InsertKey(DateTime item)
        {
            // Binary search is only valid while the list stays sorted by this comparer.
            _index = IndexOfValue(item);
            if (_index >= 0)
            { return -1; }
            // A miss returns the complement of the insertion point; -3 becomes index 2.
            _index = ~_index;
            base.Insert(_index, item);

            return _index;
        }
        public int IndexOfValue(DateTime value)
        {
            return BinarySearch(value, comparer);
        }
    }
}
