using System.Collections.Generic;
using System.Linq;

namespace JalvaDor
{
    /// <summary>
    /// Represents the collection of sizes of text.
    /// </summary>
    public class TextSizeCollection : List<int>
    {
        /// <summary>
        /// Fills the list with the even sizes 8, 10, 12, 14, 16, 18 and 20, in ascending order.
        /// </summary>
        public TextSizeCollection()
        {
            foreach (int i in Enumerable.Where<int>(Enumerable.Range(1, 20), n => n % 2 == 0))
            {
                if (i >= 8)
                {
                    Add(i);
                }
            }
        }
    }
}
