/*
 * Static helpers for lists and sequences: index searches, bulk removal, extreme-value scans and a
 * least-squares line fit over a series of numbers. Each helper checks its own arguments and walks
 * its input once. The comparer-taking method is the real implementation, and the shorter overloads
 * of IndexOf, Maximum and Minimum pass a default comparer or an adapted delegate into it.
 * RemoveAll changes the collection in place and returns what it took out.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CollectionUtilities
{
    internal static class ListExtensions
    {
        public static int IndexOf<T>(IList<T> list, T item)
        {
            // Compares with the type's default equality, so for reference types without an Equals
            // override this finds the first item that is the same instance.
            return ListExtensions.IndexOfUsing<T>(list, item, EqualityComparer<T>.Default);
        }

        public static int FindIndex<T>(IEnumerable<T> values, Func<T, bool> predicate)
        {
            if (values == null)
            {
                throw new ArgumentNullException("values");
            }
            if (predicate == null)
            {
                throw new ArgumentNullException("predicate");
            }
            // Positions are counted in enumeration order, so for an unordered source the index
            // reflects whatever order the enumerator yields.
            int index = 0;
            foreach (T current in values)
            {
                if (predicate(current))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        public static int IndexOfUsing<T>(IList<T> list, T item, IEqualityComparer<T> comparer)
        {
            if (list == null)
            {
                throw new ArgumentNullException("values");
            }
            if (comparer == null)
            {
                throw new ArgumentNullException("comparer");
            }
            int index = 0;
            foreach (T current in list)
            {
                if (comparer.Equals(current, item))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        public static ICollection<T> RemoveAll<T>(ICollection<T> collection, Predicate<T> match)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }
            if (match == null)
            {
                throw new ArgumentNullException("match");
            }
            // An array is wrapped before the read-only check; a bare array typed as ICollection<T>
            // would report read-only and be rejected.
            if (collection is T[])
            {
                collection = new CollectionWrappers.ArrayWrapper<T>(collection as T[]);
            }
            if (collection.IsReadOnly)
            {
                throw new ArgumentException("Collection is read-only.", "collection");
            }
            IList<T> list = collection as IList<T>;
            ICollection<T> result;
            if (list != null)
            {
                // Two-pointer compaction: i scans every slot and keep marks the last surviving
                // slot, so survivors shift forward in their original order. For [1,2,3,4] with "is
                // even", 1 stays at 0, 3 moves to slot 1, keep ends at 2 and slots 2 and 3 are
                // then trimmed.
                int keep = -1;
                int i = 0;
                int count = list.Count;
                ICollection<T> removed = new List<T>();
                while (i < count)
                {
                    T item = list[i];
                    if (match(item))
                    {
                        removed.Add(item);
                    }
                    else
                    {
                        keep++;
                        // Skips the write while nothing has been removed yet, since the item is
                        // already in place.
                        if (keep != i)
                        {
                            list[keep] = item;
                        }
                    }
                    i++;
                }
                keep++;
                if (keep < count)
                {
                    // A fixed-size list cannot shrink, so the trailing slots are blanked with
                    // default(T) and the length stays the same.
                    if (list is IList && (list as IList).IsFixedSize)
                    {
                        while (keep < count)
                        {
                            list[keep++] = default(T);
                        }
                    }
                    else
                    {
                        while (keep < count)
                        {
                            // Removes from the end so no remaining element has to shift on each
                            // removal.
                            list.RemoveAt(count - 1);
                            count--;
                        }
                    }
                }
                result = removed;
            }
            else
            {
                // Matches are collected first and removed afterwards, so the collection is not
                // changed while it is being enumerated.
                ICollection<T> removed = new List<T>();
                foreach (T current in collection)
                {
                    if (match(current))
                    {
                        removed.Add(current);
                    }
                }
                foreach (T item in removed)
                {
                    collection.Remove(item);
                }
                result = removed;
            }
            return result;
        }

        public static T Maximum<T>(IEnumerable<T> collection) where T : IComparable<T>
        {
            return ListExtensions.Maximum<T>(collection, Comparer<T>.Default);
        }

        public static T Maximum<T>(IEnumerable<T> collection, IComparer<T> comparer)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }
            if (comparer == null)
            {
                throw new ArgumentNullException("comparer");
            }
            T t = default(T);
            bool flag = false;
            foreach (T current in collection)
            {
                // The first element seeds the result. After that only a strictly greater element
                // replaces it, so among equal maxima the earliest one wins.
                if (!flag || comparer.Compare(t, current) < 0)
                {
                    t = current;
                }
                flag = true;
            }
            // An empty sequence has no maximum and throws rather than returning default(T).
            if (!flag)
            {
                throw new InvalidOperationException("Enumeration is empty");
            }
            return t;
        }

        public static T Maximum<T>(IEnumerable<T> collection, Comparison<T> comparison)
        {
            // Adapts the delegate through ComparisonAdapter.Create and hands the result to the
            // comparer overload, so all checks and tie rules are the same.
            return ListExtensions.Maximum<T>(collection, FunctionAdapters.ComparisonAdapter.Create<T>(comparison));
        }

        public static T Minimum<T>(IEnumerable<T> collection) where T : IComparable<T>
        {
            return ListExtensions.Minimum<T>(collection, Comparer<T>.Default);
        }

        public static T Minimum<T>(IEnumerable<T> collection, IComparer<T> comparer)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }
            if (comparer == null)
            {
                throw new ArgumentNullException("comparer");
            }
            T t = default(T);
            bool flag = false;
            foreach (T current in collection)
            {
                // Mirror of Maximum: only a strictly smaller element replaces the current one, so
                // the earliest of equal minima is kept and an empty input throws.
                if (!flag || comparer.Compare(t, current) > 0)
                {
                    t = current;
                }
                flag = true;
            }
            if (!flag)
            {
                throw new InvalidOperationException("Enumeration is empty");
            }
            return t;
        }

        public static T Minimum<T>(IEnumerable<T> collection, Comparison<T> comparison)
        {
            return ListExtensions.Minimum<T>(collection, FunctionAdapters.ComparisonAdapter.Create<T>(comparison));
        }

        /// <summary>
        /// Fits y = slope * x + intercept by least squares, with x as the element index 0..n-1 and
        /// y as the value. For [1,3,5], meanX is 1 and meanY is 3, covariance is 4 and variance is
        /// 2, so slope is 2 and intercept is 1.
        /// </summary>
        public static void LinearRegression(double[] values, out double slope, out double intercept)
        {
            double meanX = 0.0;
            double meanY = 0.0;
            int count = values.Length;
            for (int i = 0; i < count; i++)
            {
                meanX += (double)i;
                meanY += values[i];
            }
            // Zero-length input gives zero means, and the later guard then gives zero slope and
            // zero intercept.
            meanX = (count == 0) ? 0.0 : (meanX / (double)count);
            meanY = (count == 0) ? 0.0 : (meanY / (double)count);
            double covariance = 0.0;
            double variance = 0.0;
            for (int j = 0; j < count; j++)
            {
                covariance += ((double)j - meanX) * (values[j] - meanY);
                variance += Math.Pow((double)j - meanX, 2.0);
            }
            // Variance is zero for a single value, which gives slope 0 and an intercept equal to
            // that value.
            slope = ((variance == 0.0) ? 0.0 : (covariance / variance));
            intercept = meanY - slope * meanX;
        }
    }
}
