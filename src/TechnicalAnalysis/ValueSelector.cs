using System;

namespace TechnicalAnalysis
{
    internal class ValueSelector
    {
        /// <summary>
        /// values needs at least one element, since an empty array throws IndexOutOfRangeException.
        /// Ties keep the first.
        /// </summary>
        public T Max<T>(params T[] values) where T : IComparable<T>
        {
            T max = values[0];
            foreach (T value in values)
            {
                if (value.CompareTo(max) > 0)
                    max = value;
            }
            return max;
        }
    }
}
