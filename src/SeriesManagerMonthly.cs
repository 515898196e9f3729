/*
 * Inherits weekly bar building; the chart's period type selects monthly buckets.
 */
namespace JalvaDor {

    public class SeriesManagerMonthly : SeriesManagerWeekly {

        public SeriesManagerMonthly(ISymbolInfo symbol) : base(symbol) {
        }
    }

}
