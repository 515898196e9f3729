using System;

namespace JalvaDor
{
    public partial class TabFibonacciChannelAppearance
    {
        /// <summary>
        /// Hidden helper: a new identifier.
        /// </summary>
        public static Guid Ⴍ(int a, int b)
        {
            return Guid.NewGuid();
        }
    }
}
