namespace JalvaDor.Framework.Extensions
{
    using System.Collections.Generic;

    public static class DictionaryExtensions
    {
        public static void AddOrUpdate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            dictionary[key] = value;
        }

        /// <summary>
        /// The end of the range that holds both values: the higher one.
        /// </summary>
        public static double EndPrecisionModifier(double value, double reference)
        {
            return System.Math.Max(value, reference);
        }
    }
}
