using System.Linq;

namespace JalvaDor.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Tells whether the value equals one of the given values.
        /// </summary>
        public static bool In<T>(this T value, params T[] values)
        {
            return values.Contains(value);
        }

        /// <summary>
        /// The value's text; empty for null.
        /// </summary>
        public static string DefaultIfNull(this object value)
        {
            return value == null ? string.Empty : value.ToString();
        }
    }
}
