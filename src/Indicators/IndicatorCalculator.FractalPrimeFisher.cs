/*
 * Builds indicator columns from bar data. Each public method reads its inputs from a cursor, a
 * table or a series, fills new series indexed from 1 through the record count, and returns a fresh
 * DataTable that holds only its output columns. The methods share no instance state, and every
 * helper series is created inside the call. Several methods take lowest, highest or median series
 * from GeneralIndicators, or an average from MovingAverageCalculator, and then combine those
 * columns bar by bar. Recursive smoothing is carried either in local variables or by reading the
 * previous index of the output series.
 */
using System;
using DataTables;
using TechnicalAnalysis;
using StringLookup = StringResources.StringLookup;
using MovingAverages;

namespace Indicators
{
    internal partial class IndicatorCalculator
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DataTable BuildPatternSignal(MarketDataCursor cursor, DataTable table, int period, string formulaName)
        {
            DataTable dataTable = new DataTable();
            int total = cursor.RecordCount();
            int i;

            DataSeries high = table.GetColumn(StringLookup.P3oGDq1uTd(23920));
            DataSeries low = table.GetColumn(StringLookup.P3oGDq1uTd(23932));

            DataSeries result = new DataSeries(total, StringLookup.P3oGDq1uTd(23942));

            DataSeries high4 = new DataSeries(total, StringLookup.P3oGDq1uTd(23950));
            DataSeries high3 = new DataSeries(total, StringLookup.P3oGDq1uTd(23966));
            DataSeries high2 = new DataSeries(total, StringLookup.P3oGDq1uTd(23982));
            DataSeries high1 = new DataSeries(total, StringLookup.P3oGDq1uTd(23998));

            DataSeries low4 = new DataSeries(total, StringLookup.P3oGDq1uTd(24014));
            DataSeries low3 = new DataSeries(total, StringLookup.P3oGDq1uTd(24028));
            DataSeries low2 = new DataSeries(total, StringLookup.P3oGDq1uTd(24042));
            DataSeries low1 = new DataSeries(total, StringLookup.P3oGDq1uTd(24056));

            // Each pass copies the high and low values from one to four bars back into bar i, so
            // the comparisons below can read them all at the same index. The loop starts at 5 so
            // the deepest read, i - 4, stays at index 1.
            for (i = 5; i < total + 1; i++)
            {
                high4.Value(i, high.Value(i - 4));
                low4.Value(i, low.Value(i - 4));

                high3.Value(i, high.Value(i - 3));
                low3.Value(i, low.Value(i - 3));

                high2.Value(i, high.Value(i - 2));
                low2.Value(i, low.Value(i - 2));

                high1.Value(i, high.Value(i - 1));
                low1.Value(i, low.Value(i - 1));
            }


            // Marks bar i with 1 when the bar two back forms a peak. Its high must be strictly
            // above the highs three and four bars back, and at least equal to the highs one bar
            // back and at the current bar. For example, highs of 10, 11, 14, 14, 12 (oldest first)
            // give 1.
            for (i = 2; i < total + 1; i++)
            {
                if (high2.Value(i) > high4.Value(i))
                {
                    if (high2.Value(i) > high3.Value(i))
                    {
                        if (high2.Value(i) >= high1.Value(i))
                        {
                            if (high2.Value(i) >= high.Value(i))
                            {
                                result.Value(i, 1);
                            }
                        }
                    }
                }

                // This test mirrors the peak test for a trough in the lows. It runs after the peak
                // test, so a bar that meets both ends with -1.
                if (low2.Value(i) < low4.Value(i))
                {
                    if (low2.Value(i) < low3.Value(i))
                    {
                        if (low2.Value(i) <= low1.Value(i))
                        {
                            if (low2.Value(i) <= low.Value(i))
                            {
                                result.Value(i, -1);
                            }
                        }
                    }
                }
            }

            result.Name = formulaName;
            dataTable.AddColumn(result);

            return dataTable;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DataTable PrimeDistanceDefault(MarketDataCursor cursor, DataSeries source)
        {
            return PrimeDistance(cursor, source, StringLookup.P3oGDq1uTd(20116));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DataTable PrimeDistance(MarketDataCursor cursor, DataSeries source, string formulaName)
        {
            DataTable dataTable = new DataTable();
            int total = cursor.RecordCount();
            int i;

            DataSeries evenOdd = new DataSeries(total, formulaName);
            new GeneralIndicators();

            long l1 = 0L, l2 = 0L;

            // For each bar, the value is truncated toward zero to a long, and the result is its
            // signed distance to the nearer of the closest primes at or below it and at or above
            // it.
            for (i = 1; i != total + 1; i++)
            {
                long priceInt = (long)source.Value(i).Value;

                // Values from 1 to 9 are scaled by ten before the search. For example, 7.3 becomes
                // 70, the nearest prime below is 67 and the nearest above is 71, so the stored
                // value is 70 - 71 = -1.
                if (priceInt < 10)
                    priceInt *= 10;

                // Walks down from priceInt itself, so a prime value has a distance of 0. The walk
                // stops above 1.
                long l = priceInt;
                for (; l > 1; l--)
                {
                    if (GeneralIndicators.IsPrime(l))
                    {
                        l2 = l;
                        break;
                    }
                }

                l = priceInt;
                // Walks up but stays below twice the value. For 24 this finds 29, and the downward
                // walk finds 23.
                for (; l < priceInt * 2; l++)
                {
                    if (GeneralIndicators.IsPrime(l))
                    {
                        l1 = l;
                        break;
                    }
                }

                // A tie or a strictly closer lower prime uses l2. For 24, |24-29| = 5 is not less
                // than |24-23| = 1, so the stored value is 1.
                if (Math.Abs((double)(priceInt - l1)) < Math.Abs((double)(priceInt - l2)))
                {
                    evenOdd.Value(i, priceInt - l1);
                }
                else
                {
                    evenOdd.Value(i, priceInt - l2);
                }
            }

            dataTable.AddColumn(evenOdd);
            return dataTable;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DataTable BuildOscillatorLines(MarketDataCursor cursor, DataTable table, int period, JalvaDor.IndicatorType indicatorType, string formulaName)
        {
            DataTable dataTable = new DataTable();

            DataSeries baseSeries = table.GetColumn(StringLookup.P3oGDq1uTd(24170));
            DataSeries high = table.GetColumn(StringLookup.P3oGDq1uTd(23920));
            DataSeries low = table.GetColumn(StringLookup.P3oGDq1uTd(23932));
            int total = baseSeries.RecordCount();

            // A period below 1 falls back to 13 bars.
            if (period < 1)
                period = 13;

            DataSeries line1 = new DataSeries();
            DataSeries line2 = new DataSeries();

            line1.Initialize(total, formulaName + StringLookup.P3oGDq1uTd(25300));
            line2.Initialize(total, formulaName + StringLookup.P3oGDq1uTd(25326));

            MovingAverageCalculator factory = new MovingAverageCalculator();

            string averageKey = StringLookup.P3oGDq1uTd(25352);
            // averageKey both names the average column and retrieves it from the table that the
            // factory returns. indicatorType selects the kind of average.
            DataSeries average = factory.MovingAverage(cursor, baseSeries, period, indicatorType, averageKey).GetColumn(averageKey);

            // line1 is how far the high sits above the average, and line2 is how far the low sits
            // below it. Bars up to the period index keep the series' initial values.
            for (int i = period + 1; i < total + 1; i++)
            {
                line1.Value(i, high.Value(i) - average.Value(i));
                line2.Value(i, average.Value(i) - low.Value(i));
            }

            dataTable.AddColumn(line1);
            dataTable.AddColumn(line2);

            return dataTable;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DataTable FisherTransform(MarketDataCursor cursor, DataTable table, int period, string formulaName)
        {
            DataTable dataTable = new DataTable();

            // A period below 1 falls back to 10 bars.
            if (period < 1)
                period = 10;

            int total = table.GetColumn(StringLookup.P3oGDq1uTd(24170)).RecordCount();

            DataSeries dsFisher = new DataSeries();
            dsFisher.Initialize(total, formulaName);
            DataSeries dsFisherTrigger = new DataSeries();
            dsFisherTrigger.Initialize(total, formulaName + StringLookup.P3oGDq1uTd(25362));

            GeneralIndicators math = new GeneralIndicators();
            string medPriceKey = StringLookup.P3oGDq1uTd(25382);
            string maxKey = StringLookup.P3oGDq1uTd(25396);
            string minKey = StringLookup.P3oGDq1uTd(25408);
            // max and min are the HighestHighValue and LowestLowValue series taken over the
            // median-price series, not over the raw highs and lows.
            DataSeries medPrice = math.MedianPrice(cursor, table, medPriceKey).GetColumn(medPriceKey);
            DataSeries max = math.HighestHighValue(cursor, medPrice, period, maxKey).GetColumn(maxKey);
            DataSeries min = math.LowestLowValue(cursor, medPrice, period, minKey).GetColumn(minKey);

            double nextValue = 0d;
            double previousValue = 0d;

            double result = 0d;
            double aggregatedValue = 0d;

            for (int i = 1; i < total + 1; i++)
            {
                // The median's position within the min-max range is centred on zero, scaled by
                // 0.66 and added to 0.67 times the previous value. For example, with median 20,
                // min 10, max 20 and a previous value of 0, the result is 0.66 * 0.5 = 0.33. A
                // flat range sets the value to 0, which also resets the carried term.
                if (max.ValueEx(i) != min.ValueEx(i))
                {
                    nextValue = 0.66 * ((medPrice.ValueEx(i) - min.ValueEx(i)) / (max.ValueEx(i) - min.ValueEx(i)) - 0.5) + 0.67 * previousValue;
                }
                else
                {
                    nextValue = 0d;
                }

                // Anything beyond ±0.99 is pinned to ±0.999, which keeps the log argument below
                // finite. At exactly 1, the expression (1 - v) would divide by zero.
                if (nextValue > 0.99)
                {
                    nextValue = 0.999;
                }

                if (nextValue < -0.99)
                {
                    nextValue = -0.999;
                }

                // The Fisher value is half the log-odds of the value plus half the previous Fisher
                // value. For v = 0.33 from a zero start, this is 0.5 * ln(1.33 / 0.67) ≈ 0.343.
                aggregatedValue = 0.5 * (Math.Log((1d + nextValue) / (1d - nextValue))) + 0.5 * result;

                dsFisher.Value(i, aggregatedValue);
                // The trigger stores the Fisher value from the bar before, so it lags dsFisher by
                // exactly one bar. The first bar's trigger is 0.
                dsFisherTrigger.Value(i, result);

                previousValue = nextValue;
                result = aggregatedValue;
            }

            dataTable.AddColumn(dsFisher);
            dataTable.AddColumn(dsFisherTrigger);

            return dataTable;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DataTable BuildAdaptiveMomentum(MarketDataCursor cursor, DataSeries source, int period, int period1, int period2, string formulaName)
        {
            DataTable dataTable = new DataTable();

            int total = source.RecordCount();

            double emaAlpha = 0.5;
            string key = StringLookup.P3oGDq1uTd(24644);

            DataSeries stoch1 = new DataSeries();
            stoch1.Initialize(total, key);
            DataSeries stoch2 = new DataSeries();
            stoch2.Initialize(total, key);
            DataSeries smooth1 = new DataSeries();
            smooth1.Initialize(total, key);

            DataSeries index = new DataSeries();
            index.Initialize(total, formulaName);

            GeneralIndicators math = new GeneralIndicators();
            IndicatorCalculator calculator = new IndicatorCalculator();

            // The raw input for both stochastic passes is the ComputeSmoothedDifference output of
            // source, called with 2, period2 and period1 in that order.
            DataSeries data = calculator.ComputeSmoothedDifference(cursor, source, 2, period2, period1, key).GetColumn(key);

            DataSeries min = math.LowestLowValue(cursor, data, period, key).GetColumn(key);
            DataSeries range = math.HighestHighValue(cursor, data, period, key).GetColumn(key);

            // Each bar of range is overwritten in place with highest minus lowest over the period,
            // so from here range holds the width of the window, not the highest value.
            for (int i = 1; i < total + 1; i++)
            {
                range.Value(i, range.Value(i) - min.Value(i));
            }

            for (int i = 2; i < total + 1; i++)
            {
                // The stochastic is the position of data inside its window on a scale of 0 to 100.
                // A zero-width window repeats the previous bar's stochastic instead of dividing by
                // zero.
                if (range.Value(i) > 0d)
                {
                    stoch1.Value(i, ((data.Value(i) - min.Value(i)) / range.Value(i)) * 100);
                }
                else
                {
                    stoch1.Value(i, stoch1.Value(i - 1));
                }

                // Exponential smoothing with alpha 0.5 moves halfway toward the new value. For
                // example, a previous value of 40 and a stochastic of 80 give 60. The loop starts
                // at 2 because it reads i - 1.
                smooth1.Value(i, smooth1.Value(i - 1) + emaAlpha * (stoch1.Value(i) - smooth1.Value(i - 1)));
            }

            // The second pass repeats the window and stochastic steps on smooth1, and its smoothed
            // output becomes the returned index column.
            DataSeries smoothMin = math.LowestLowValue(cursor, smooth1, period, key).GetColumn(key);
            DataSeries smoothRange = math.HighestHighValue(cursor, smooth1, period, key).GetColumn(key);

            for (int i = 1; i < total + 1; i++)
            {
                smoothRange.Value(i, smoothRange.Value(i) - smoothMin.Value(i));
            }

            for (int i = 2; i < total + 1; i++)
            {
                if (smoothRange.Value(i) > 0d)
                {
                    stoch2.Value(i, ((smooth1.Value(i) - smoothMin.Value(i)) / smoothRange.Value(i)) * 100);
                }
                else
                {
                    stoch2.Value(i, stoch2.Value(i - 1));
                }

                index.Value(i, index.Value(i - 1) + emaAlpha * (stoch2.Value(i) - index.Value(i - 1)));
            }

            dataTable.AddColumn(index);

            return dataTable;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DataTable ComputeLinearTrend(DataSeries source, int period, string formulaName)
        {
            DataTable dataTable = new DataTable();

            int total = source.RecordCount();

            DataSeries result = new DataSeries();
            result.Initialize(total, formulaName);

            // Each bar uses period - 1 earlier bars, from i - 1 back to i - period + 1, with
            // weights starting at 2 for the nearest bar. With period 3 and values 10 at bar i-1
            // and 20 at bar i-2, m = 10*2 + 20*3 = 80 and l = 30, so the result is -80/30 ≈
            // -2.667.
            for (int i = period + 1; i < total + 1; i++)
            {
                double m = 0d, l = 0d;
                int x = 1;

                for (int j = i - 1; j > i - period; j--)
                {
                    m += source.ValueEx(j) * (x + 1);
                    l += source.ValueEx(j);
                    x++;
                }

                result.Value(i, -1d * m / l);
            }


            dataTable.AddColumn(result);

            return dataTable;
        }


    }
}
