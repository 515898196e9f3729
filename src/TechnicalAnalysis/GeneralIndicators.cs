using System;
using DataTables;
using JalvaDor;
using MovingAverages;

namespace TechnicalAnalysis
{
    /// <summary>
    /// The price series and window extremes that the indicators build on. Each returns a new
    /// DataTable holding one DataSeries under the given name. Bars are 1-based.
    /// </summary>
    internal class GeneralIndicators
    {
        /// <summary>
        /// Uses trial division up to the square root. Numbers below 2 are not prime. For 49,
        /// divisors 2 to 6 pass and 7 rejects it.
        /// </summary>
        public static bool IsPrime(long number)
        {
            if (number < 2)
                return false;
            for (long divisor = 2; divisor * divisor <= number; divisor++)
            {
                if (number % divisor == 0)
                    return false;
            }
            return true;
        }

        public DataTable HighestHighValue(MarketDataCursor cursor, DataSeries source, int periods, string name)
        {
            return Extreme(cursor, source, periods, name, 1);
        }

        public DataTable LowestLowValue(MarketDataCursor cursor, DataSeries source, int periods, string name)
        {
            return Extreme(cursor, source, periods, name, -1);
        }

        public DataTable HighMinusLow(MarketDataCursor cursor, DataTable table, string name)
        {
            return FromPrices(cursor, table, name, (high, low, close) => high - low);
        }

        public DataTable MedianPrice(MarketDataCursor cursor, DataTable table, string name)
        {
            return FromPrices(cursor, table, name, (high, low, close) => (high + low) / 2);
        }

        public DataTable TypicalPrice(MarketDataCursor cursor, DataTable table, string name)
        {
            return FromPrices(cursor, table, name, (high, low, close) => (high + low + close) / 3);
        }

        /// <summary>
        /// standardDeviations times the root-mean-square distance of the last periods values from
        /// the moving average on the current bar, as the deviation bands of IndicatorFactory measure it.
        /// </summary>
        public DataTable StandardDeviation(MarketDataCursor cursor, DataSeries source, int periods, int standardDeviations, IndicatorType type, string name)
        {
            var result = new DataTable();
            int recordCount = cursor.RecordCount();
            var field = new DataSeries(recordCount, name);
            var average = new MovingAverageCalculator().MovingAverage(cursor, source, periods, type, name).GetColumn(name);
            // The first value is written at bar periods + 1, and earlier bars stay unset. Every
            // difference is taken from the average at the current bar. For example, values 2 and 4
            // around an average of 3 give sqrt(2 / 2) = 1 per deviation.
            for (int bar = periods + 1; bar < recordCount + 1; bar++)
            {
                double sum = 0;
                for (int back = bar - periods + 1; back < bar + 1; back++)
                {
                    double difference = source.ValueEx(back) - average.ValueEx(bar);
                    sum += difference * difference;
                }
                field.Value(bar, standardDeviations * Math.Sqrt(sum / periods));
            }
            result.AddColumn(field);
            return result;
        }

        private DataTable Extreme(MarketDataCursor cursor, DataSeries source, int periods, string name, int sign)
        {
            var result = new DataTable();
            int recordCount = cursor.RecordCount();
            var field = new DataSeries(recordCount, name);
            // Bars before periods stay unset, and a window with no values gives null.
            for (int bar = periods; bar < recordCount + 1; bar++)
            {
                double? extreme = null;
                for (int back = bar - periods + 1; back < bar + 1; back++)
                {
                    double? value = source.Value(back);
                    // While extreme is still null, the lifted comparison is false, so the first
                    // value is taken. After that, a value replaces it only when strictly beyond
                    // it, so ties keep the earlier bar. A sign of -1 turns this into a minimum.
                    if (value.HasValue && !(sign * extreme >= sign * value))
                        extreme = value;
                }
                field.Value(bar, extreme);
            }
            result.AddColumn(field);
            return result;
        }

        private DataTable FromPrices(MarketDataCursor cursor, DataTable table, string name, Func<double?, double?, double?, double?> price)
        {
            var result = new DataTable();
            int recordCount = cursor.RecordCount();
            var field = new DataSeries(recordCount, name);
            for (int bar = 1; bar < recordCount + 1; bar++)
            {
                // The three columns are passed as high, low and close, in that order. A null in
                // any of them gives a null result through lifted arithmetic.
                field.Value(bar, price(table.Value(StringLookup.ResourceLookup.GetString(23920), bar),
                    table.Value(StringLookup.ResourceLookup.GetString(23932), bar), table.Value(StringLookup.ResourceLookup.GetString(24170), bar)));
            }
            result.AddColumn(field);
            return result;
        }
    }
}
