/*
 * Holds two values of independent types as a mutable pair, which stays readable and replaceable
 * through First and Second after construction.
 */
namespace JalvaDor
{
    public class Tuple<T1, T2>
    {
        private T1 _item1;
        private T2 _item2;

        /// <summary>
        /// Assigns through the property setters rather than the fields directly.
        /// </summary>
        public Tuple(T1 first, T2 second)
        {
            First = first;
            Second = second;
        }

        public T1 First
        {
            get { return _item1; }
            set { _item1 = value; }
        }

        public T2 Second
        {
            get { return _item2; }
            set { _item2 = value; }
        }
    }
}
