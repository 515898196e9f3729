namespace JalvaDor
{
    using System.Collections.Generic;
    using JalvaDor.Framework.Extensions;

    /// <summary>
    /// Small value and list helpers used by the calculating algorithms and the indicators.
    /// </summary>
    public static class Ex
    {
        public static void Update<T>(this IList<T> list, int index, T item)
        {
            list.InsertOrUpdate(index, item);
        }

        /// <summary>
        /// A negative odd value gives a remainder of -1, so IsEven(-3) is still false.
        /// </summary>
        public static bool IsEven(int value)
        {
            return value % 2 == 0;
        }

        public static bool IsNumber(this double value)
        {
            return !double.IsNaN(value) && !double.IsInfinity(value);
        }

        /// <summary>
        /// The cast truncates toward zero, so 2.7 gives 2 and -2.7 gives -2.
        /// </summary>
        public static int ToInt32(this double value)
        {
            return (int)value;
        }

        public static IEnumerator<T> GetContinuousEnumerator<T>(IList<T> list)
        {
            return new ContinuousEnumerator<T>(list);
        }
    }
}
