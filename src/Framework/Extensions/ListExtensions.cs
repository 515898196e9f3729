/*
 * Joins a sequence's values into one separator-delimited string, and writes an item at a list
 * index or appends it when the index is past the end.
 */
namespace JalvaDor.Framework.Extensions
{
    using System.Collections.Generic;
    using System.Linq;
    using System;
    using System.Text;

    public static class ListExtensions
    {
        public static string ToValueSeparatedString<TValue>(this IEnumerable<TValue> list,
          char sepatator = ',', Func<string, string> customizeString = null)
        {
            object stringBuilder = null;
            // Materialised once so the length is known before joining.
            var values = list.ToArray();
            customizeString = customizeString ?? (value => value);
            if (values.Length > 0)
            {
                stringBuilder = new StringBuilder();
                for (var itemIndex = 0; itemIndex < values.Length; itemIndex++)
                {
                    (stringBuilder as StringBuilder).Append(customizeString(values[itemIndex].ToString()));
                    // The separator and a space go after every item but the last, so [1, 2, 3]
                    // becomes "1, 2, 3".
                    if (itemIndex < values.Length - 1)
                    {
                        (stringBuilder as StringBuilder).Append(sepatator);
                        (stringBuilder as StringBuilder).Append(' ');
                    }
                }
            }

            // Empty input yields string.Empty, because the builder exists only when there are
            // values.
            return values.Length > 0 ? stringBuilder.ToString() : string.Empty;
        }

        public static int InsertOrUpdate<TValue>(this IList<TValue> list, int index, TValue item)
        {
            // Any index at or past Count appends instead, so index 5 on a two-item list adds the
            // item and returns 2.
            if (index >= list.Count)
            {
                list.Add(item);
                return list.Count - 1;
            }

            var _ = list[index];

            list[index] = item;
            return index;
        }
    }
}
