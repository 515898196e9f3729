using System;

namespace JalvaDor.Markers
{
    public partial class MarkerBase
    {
        /// <summary>
        /// Hidden helper: the date part of <paramref name="value"/> (begin date of the formula symbol's daily request).
        /// </summary>
        public static DateTime Ⴅ(ref DateTime value, int a, int b)
        {
            return value.Date;
        }
    }
}
