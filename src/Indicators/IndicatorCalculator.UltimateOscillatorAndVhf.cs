/*
 * Computes per-row indicator series from market data by sliding fixed-length windows over a shared
 * MarketDataCursor and writing each window's result into a new single-column DataTable. One method
 * blends buying pressure against true range over three periods with 4:2:1 weights. Another divides
 * the high-low span of a series by its summed absolute bar-to-bar changes. Two wrappers forward to
 * named calculations with a fixed series name. Each calculation moves the cursor directly and
 * calls MoveFirst before returning, so callers find it at the first record afterwards.
 */
using DataTables;

namespace Indicators
{
    internal partial class IndicatorCalculator
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DataTable BuildCompositeIndicator(MarketDataCursor cursor, DataTable source, int shortPeriod, int mediumPeriod, int longPeriod, string name)
        {
            DataTable result = new DataTable();
            int count = cursor.RecordCount();
            DataSeries series = new DataSeries(count, name);
            // Takes the largest of the three periods, because the first output row must leave room
            // for the longest window plus the previous close it reads.
            int longest = shortPeriod;
            if (mediumPeriod > longest)
            {
                longest = mediumPeriod;
            }
            if (longPeriod > longest)
            {
                longest = longPeriod;
            }
            // Example: periods 7, 14 and 28 give start 30. The first pass sums rows 23–29, 16–29
            // and 2–29, each also reading the close of the row before, and stores its result at
            // row 29.
            int start = longest + 2;
            cursor.Position = start;
            for (int index = start; index < count + 2; index++)
            {
                double? shortBuying = 0;
                double? mediumBuying = 0;
                double? longBuying = 0;
                double? shortRange = 0;
                double? mediumRange = 0;
                double? longRange = 0;

                // All three windows end at row index-1. Each loop leaves the cursor at index, and
                // the next loop steps back its own period from there, so the order of the loops
                // matters.
                cursor.Position = index - shortPeriod;
                for (int step = 1; step < shortPeriod + 1; step++)
                {
                    double? high = source.GetColumn("High").Value(cursor.Position);
                    double? low = source.GetColumn("Low").Value(cursor.Position);
                    double? close = source.GetColumn("Close").Value(cursor.Position);
                    double? previousClose = source.GetColumn("Close").Value(cursor.Position - 1);

                    // Buying pressure is the close minus the lower of the low and the prior close.
                    // With lifted nullable comparison, a null low makes the test false, so the
                    // previous close is picked.
                    double? trueLow = low < previousClose ? low : previousClose;
                    double? buying = close - trueLow;
                    // True range is the largest of high minus low, high minus previous close, and
                    // previous close minus low.
                    double? range = high - low;
                    if (range < high - previousClose)
                    {
                        range = high - previousClose;
                    }
                    if (range < previousClose - low)
                    {
                        range = previousClose - low;
                    }
                    // Nullable addition means one null value in the window turns this sum, and so
                    // this row's output, null.
                    shortBuying = shortBuying + buying;
                    shortRange = shortRange + range;
                    cursor.MoveNext();
                }

                cursor.Position = cursor.Position - mediumPeriod;
                for (int step = 1; step < mediumPeriod + 1; step++)
                {
                    double? high = source.GetColumn("High").Value(cursor.Position);
                    double? low = source.GetColumn("Low").Value(cursor.Position);
                    double? close = source.GetColumn("Close").Value(cursor.Position);
                    double? previousClose = source.GetColumn("Close").Value(cursor.Position - 1);

                    double? trueLow = low < previousClose ? low : previousClose;
                    double? buying = close - trueLow;
                    double? range = high - low;
                    if (range < high - previousClose)
                    {
                        range = high - previousClose;
                    }
                    if (range < previousClose - low)
                    {
                        range = previousClose - low;
                    }
                    mediumBuying = mediumBuying + buying;
                    mediumRange = mediumRange + range;
                    cursor.MoveNext();
                }

                cursor.Position = cursor.Position - longPeriod;
                for (int step = 1; step < longPeriod + 1; step++)
                {
                    double? high = source.GetColumn("High").Value(cursor.Position);
                    double? low = source.GetColumn("Low").Value(cursor.Position);
                    double? close = source.GetColumn("Close").Value(cursor.Position);
                    double? previousClose = source.GetColumn("Close").Value(cursor.Position - 1);

                    double? trueLow = low < previousClose ? low : previousClose;
                    double? buying = close - trueLow;
                    double? range = high - low;
                    if (range < high - previousClose)
                    {
                        range = high - previousClose;
                    }
                    if (range < previousClose - low)
                    {
                        range = previousClose - low;
                    }
                    longBuying = longBuying + buying;
                    longRange = longRange + range;
                    cursor.MoveNext();
                }

                // Steps back to index-1, the last row of all three windows, and stores the value
                // there before advancing again.
                cursor.MovePrevious();
                // The weights 4, 2 and 1 sum to 7, so dividing by 7 gives a weighted mean of the
                // three ratios. If every ratio is 0.5, the weighted sum is 2+1+0.5=3.5, which
                // divided by 7 is 0.5, or 50 after scaling by 100. A zero range sum makes the
                // double division produce infinity or NaN instead of throwing.
                double? weighted = 4 * (shortBuying / shortRange) + 2 * (mediumBuying / mediumRange) + longBuying / longRange;
                double? oscillator = weighted / 7 * 100;
                series.Value(cursor.Position, oscillator);
                cursor.MoveNext();
            }
            // Resets the cursor so the next caller does not inherit the position left by this
            // loop.
            cursor.MoveFirst();
            result.AddColumn(series);
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DataTable CalculateWithDefaultName(MarketDataCursor cursor, DataSeries source, int period)
        {
            // Forwards with the fixed series name given here.
            return CalculateNamed(cursor, source, period, "ATR");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DataTable CalculateNamed(MarketDataCursor cursor, DataSeries source, int period, string name)
        {
            DataTable result = new DataTable();
            int count = cursor.RecordCount();
            DataSeries series = new DataSeries(count, name);
            // The window covers rows index-period to index-1, and its path loop also reads one row
            // earlier, hence the offset of 2.
            int start = period + 2;
            cursor.Position = start;
            for (int index = start; index < count + 2; index++)
            {
                double? highest = 0;
                cursor.Position = index - period;
                // The lowest value is seeded from the first row of the window, and the highest is
                // seeded with 0. Both are then compared against each row of the window.
                double? lowest = source.Value(cursor.Position);
                for (int step = 1; step < period + 1; step++)
                {
                    // Because of the else, a row that sets a new lowest is not checked against
                    // highest in the same step.
                    if (source.Value(cursor.Position) < lowest)
                    {
                        lowest = source.Value(cursor.Position);
                    }
                    else if (source.Value(cursor.Position) > highest)
                    {
                        highest = source.Value(cursor.Position);
                    }
                    cursor.MoveNext();
                }

                // Path length sums the absolute change of each row from the row before it. Example
                // with period 3 and rows 0–3 holding 10, 12, 11, 13: lowest is 11, highest is 13,
                // path is 2+1+2=5, and the ratio (13-11)/5=0.4 is stored at row 3.
                double? pathLength = 0;
                // Rewinds to the window start, since the extremes loop left the cursor at index.
                cursor.Position = index - period;
                for (int step = 1; step < period + 1; step++)
                {
                    double? change = source.Value(cursor.Position) - source.Value(cursor.Position - 1);
                    if (change < 0)
                    {
                        change = -1 * change;
                    }
                    pathLength = pathLength + change;
                    cursor.MoveNext();
                }

                cursor.MovePrevious();
                double? ratio = (highest - lowest) / pathLength;
                // Taking the absolute value keeps the output nonnegative. A zero path length
                // yields infinity or NaN from the double division.
                if (ratio < 0)
                {
                    ratio = -1 * ratio;
                }
                series.Value(cursor.Position, ratio);
                cursor.MoveNext();
            }
            cursor.MoveFirst();
            result.AddColumn(series);
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DataTable CalculateFromSeries(MarketDataCursor cursor, DataTable source, int period)
        {
            // Forwards to CalculateWilliamsPercentR with the same fixed series name literal as the
            // other wrapper.
            return CalculateWilliamsPercentR(cursor, source, period, "ATR");
        }
    }
}
