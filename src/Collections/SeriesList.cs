/*
 * Plain list of SeriesItem entries; it adds nothing beyond what List provides.
 */
namespace Collections
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using t02PhLqsYE2SwQt4OhN;

    internal class SeriesList : List<SeriesItem>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SeriesList()
        {
        }
    }
}
