/*
 * Holds two SeriesRange values, first and second, each read and replaced only through its own
 * getter and setter. The setters store any value without checks, and the getters return whatever
 * was last stored.
 */
namespace Models
{
    using App.Charting.Ranges;
    using System.Runtime.CompilerServices;

    internal class SeriesPair
    {
        private SeriesRange first;
        private SeriesRange second;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public SeriesRange GetFirst() => 
            this.first;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public void SetFirst(SeriesRange value)
        {
            this.first = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public SeriesRange GetSecond() => 
            this.second;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public void SetSecond(SeriesRange value)
        {
            this.second = value;
        }
    }
}
