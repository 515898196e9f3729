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
    }
}
