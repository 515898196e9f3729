using System.Globalization;
using System.Resources;

namespace JalvaDor.PriceStyles
{
    internal sealed partial class Histogram
    {
        /// <summary>
        /// Resource lookup wrapper: the text stored under <paramref name="key"/> for <paramref name="culture"/>.
        /// </summary>
        public static string Ⴍ<TManager, TKey, TCulture>(TManager manager, TKey key, TCulture culture, int a, char b)
        {
            return ((ResourceManager)(object)manager).GetString((string)(object)key, (CultureInfo)(object)culture);
        }

        public static string GetResource<TManager, TKey, TCulture>(TManager manager, TKey key, TCulture culture, int a, char b)
        {
            return Ⴍ(manager, key, culture, a, b);
        }
    }
}
