/*
 * Computes moving-average series over the 1-based rows of a source series, returning each result
 * as a column of a new or reused DataTable. Several methods walk a shared MarketDataCursor in the
 * same way: they set Position, step back with MovePrevious to gather a window, add the window
 * length back, store the value and advance with MoveNext. Every method that moves the cursor
 * except Vidya resets it with MoveFirst when done. The three-argument overloads only supply a
 * default column name, and MovingAverage picks an overload from an IndicatorType. The time-series
 * and variable averages first build a helper table with other calculators and then read one of its
 * columns row by row.
 */
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using DataTables;
using JalvaDor;

namespace MovingAverages
{
    class MovingAverageCalculator
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable SimpleMovingAverage(MarketDataCursor series, DataSeries source, int periods)
        {
            return SimpleMovingAverage(series, source, periods, "SMA");
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable SimpleMovingAverage(MarketDataCursor series, DataSeries source, int periods, string name)
        {
            DataTable table;

            // Rows run from 1 to Length, so the loops below end at Length + 1.
            int Length = series.RecordCount();
            DataSeries table1 = new DataSeries(Length , name);

            // Rows 1 to periods are never written, so the first average lands on row periods + 1.
            // With periods = 3, the first pass sums rows 4, 3 and 2, divides by 3 and stores the
            // result at row 4.
            series.Position = periods + 1;
            for (int i = periods + 1; i < Length + 1; i++)
            {
                double sum = 0;
                for (int j = 1; j < periods + 1; j++)
                {
                    // The inner loop calls MovePrevious once for each value it sums.
                    sum += source.ValueEx(series.Position);
                    series.MovePrevious();
                }
                // This adds periods back to Position after the inner loop has called MovePrevious
                // periods times.
                series.Position += periods;
                sum /= periods;
                table1.Value(series.Position, sum);
                series.MoveNext();
            }
            // Resetting leaves the cursor at its first row for whatever code uses it next.
            series.MoveFirst();

            table = new DataTable();
            table.AddColumn(table1);
            return table;
        }




        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable ExponentialMovingAverage(MarketDataCursor series, DataSeries source, int periods)
        {
            return ExponentialMovingAverage(series, source, periods, "EMA");
        }




        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable ExponentialMovingAverage(MarketDataCursor series, DataSeries source, int periods, string name)
        {
            double sum = 0;
            DataTable table;

            int Length = series.RecordCount();
            DataSeries table1 = new DataSeries(Length, name);

            // The smoothing factor shrinks as periods grows: periods = 9 gives k = 0.2.
            double k = 2.0 / (periods + 1);
            int i;
            // After this loop i equals periods + 1, so the next line reads the row just past the
            // averaged window.
            for (i = 1; i < periods + 1; i++) sum += source.ValueEx(i);

            sum /= periods;
            double value = source.ValueEx(i) * (1 - k) + sum * k;
            table1.Value(periods, value);
            // Row 1 copies the raw source value so that the recursion below has a starting point.
            table1.Value(1, source.Value(1));
            // The loop writes every row from 2 onward, row periods included.
            for (i = 2; i < Length + 1; i++)
            {
                // Each row blends the previous output with the current source. With k = 0.2, a
                // previous value of 10 and a source of 15 give 10 * 0.8 + 15 * 0.2 = 11.
                value = table1.ValueEx(i - 1) * (1 - k) + source.ValueEx(i) * k;
                table1.Value(i, value);
            }

            table = new DataTable();
            table.AddColumn(table1);
            return table;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable TimeSeriesMovingAverage(MarketDataCursor series, DataSeries source, int periods)
        {
            return TimeSeriesMovingAverage(series, source, periods, "TSM");
        }




        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable TimeSeriesMovingAverage(MarketDataCursor series, DataSeries source, int periods, string name)
        {
            LinearRegression.TableFactory t = new LinearRegression.TableFactory();


            int Length = series.RecordCount();
            DataSeries table1 = new DataSeries(Length, name);

            // The forecast table supplies a column named TSM. The result copies that column under
            // the caller's name and is appended to the same table, so the returned table holds
            // both columns.
            DataTable table = t.TimeSeriesForecast(series, source, periods);

            series.MoveFirst();

            // The loop starts wherever Position is after MoveFirst, and Position is advanced by
            // MoveNext on each pass.
            for (int i = series.Position; i < Length + 1; i++)
            {
                double value = table.ValueEx("TSM", series.Position);
                table1.Value(series.Position, value);
                series.MoveNext();
            }


            series.MoveFirst();

            table.AddColumn(table1);
            return table;
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable VariableMovingAverage(MarketDataCursor series, DataSeries source, int periods)
        {
            return VariableMovingAverage(series, source, periods, "VMA");
        }




        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable VariableMovingAverage(MarketDataCursor series, DataSeries source, int periods, string name)
        {
            Indicators.IndicatorCalculator t = new Indicators.IndicatorCalculator();

            int Length = series.RecordCount();
            DataSeries table1 = new DataSeries(Length, name);

            // Builds a table with a column named VIDYA FCMO using a fixed length of 9. Its values
            // are read as percentages below.
            DataTable table = t.DirectionalMovementNamed(series, source, 9, "VIDYA FCMO");

            series.Position = 2;
            for (int i = 2; i < Length + 1; i++)
            {
                // Stepping back one row reads the previous output. Row 1 is never written, so row
                // 2 blends against whatever the new series holds at row 1.
                series.MovePrevious();
                double prevVMA = table1.ValueEx(series.Position);
                series.MoveNext();


                double total = table.ValueEx("VIDYA FCMO", series.Position) / 100;
                double b = source.ValueEx(series.Position);
                // Only the size of the momentum reading matters. A reading of -40 becomes a factor
                // of 0.4, and with a source of 50 and a previous value of 45 the result is 0.4 *
                // 50 + 0.6 * 45 = 47.
                if (total < 0) total *= -1;

                double value = (total) * b + (1 - total) * prevVMA;

                table1.Value(series.Position, value);
                series.MoveNext();
            }


            series.MoveFirst();

            table.AddColumn(table1);
            return table;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable TriangularMovingAverage(MarketDataCursor series, DataSeries source, int periods)
        {
            return TriangularMovingAverage(series, source, periods, "TMA");
        }




        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable TriangularMovingAverage(MarketDataCursor series, DataSeries source, int periods, string name)
        {
            double lookbackTotal;
            double lookbackTotal2;
            double sum;

            DataTable table = new DataTable();

            int Length = series.RecordCount();
            DataSeries table0 = new DataSeries(Length, "TRIMA");
            DataSeries table1 = new DataSeries(Length, name);

            // Splits periods into two window lengths whose sum is periods + 1: periods = 5 gives 3
            // and 3, and periods = 6 gives 3 and 4.
            if (periods % 2 > 0)
            {
                lookbackTotal = (int)(periods / 2.0) + 1;
                lookbackTotal2 = lookbackTotal;
            }
            else
            {
                lookbackTotal = (int)(periods / 2.0);
                lookbackTotal2 = lookbackTotal + 1;
            }

            // The first pass puts a simple average over lookbackTotal rows into the intermediate
            // series table0, starting at the first row with a full window.
            series.Position = (int)lookbackTotal;
            for (int i = (int)lookbackTotal; i < Length + 1; i++)
            {
                sum = 0;
                for (int j = 1; j < lookbackTotal + 1; j++)
                {
                    sum += source.ValueEx(series.Position);
                    series.MovePrevious();
                }
                series.Position += (int)lookbackTotal;
                sum /= lookbackTotal;
                table0.Value(series.Position, sum);
                series.MoveNext();
            }
            // Position is reset so the second pass starts at the first row after periods.
            series.Position = periods + 1;
            for (int i = periods + 1; i < Length + 1; i++)
            {
                sum = 0;
                // The second pass averages table0 over lookbackTotal2 rows. table0 itself is not
                // added to the returned table.
                for (int j = 1; j < lookbackTotal2 + 1; j++)
                {
                    sum += table0.ValueEx(series.Position);
                    series.MovePrevious();
                }
                series.Position += (int)lookbackTotal2;
                sum /= lookbackTotal2;
                table1.Value(series.Position, sum);
                series.MoveNext();
            }


            series.MoveFirst();

            table.AddColumn(table1);
            return table;
        }




        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable WeightedMovingAverage(MarketDataCursor series, DataSeries source, int periods)
        {
            return WeightedMovingAverage(series, source, periods, "WMA");
        }




        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable WeightedMovingAverage(MarketDataCursor series, DataSeries source, int periods, string name)
        {
            double PeriodTotal = 0;

            DataTable table = new DataTable();
            int Length = series.RecordCount();
            DataSeries table1 = new DataSeries(Length, name);
            // PeriodTotal is 1 + 2 + ... + periods, the sum of the weights, so periods = 3 gives
            // 6.
            for (int i = 1; i < periods + 1; i++)
            {
                PeriodTotal += i;
            }


            series.Position = periods + 1;
            for (int i = periods + 1; i < Length + 1; i++)
            {
                double sum = 0;
                // The newest row gets weight periods and each older row one less. At row 4 with
                // periods = 3, the result is (3 * source at row 4 + 2 * source at row 3 + 1 *
                // source at row 2) / 6.
                for (int j = periods; j > 0; j--)
                {
                    sum += j * source.ValueEx(series.Position);
                    series.MovePrevious();
                }
                series.Position += periods;

                sum /= PeriodTotal;
                table1.Value(series.Position, sum);
                series.MoveNext();
            }
            series.MoveFirst();

            table.AddColumn(table1);
            return table;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable Vidya(MarketDataCursor series, DataSeries source, int periods, double total)
        {
            return Vidya(series, source, periods, total, "VIDYA");
        }




        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable Vidya(MarketDataCursor series, DataSeries source, int periods, double total, string name)
        {
            LinearRegression.TableFactory t = new LinearRegression.TableFactory();

            int Length = series.RecordCount();
            DataSeries table1 = new DataSeries(Length, name);

            // The TSM column of this forecast, scaled by total, serves as the smoothing factor for
            // each row.
            DataTable table = t.TimeSeriesForecast(series, source, periods);

            series.Position = 2;
            for (int i = 2; i < Length + 1; i++)
            {
                series.MovePrevious();
                // The previous value comes from the earlier results in table1, so each row's
                // output feeds into the next.
                double prevVIDYA = table1.ValueEx(series.Position);
                series.MoveNext();

                // With total = 0.65 and a TSM reading of 0.5, the factor is 0.325, so the row
                // becomes 0.325 * source + 0.675 * the previous output.
                double sum = table.ValueEx("TSM", series.Position) * total;

                double? value = (sum) * source.Value(series.Position) + (1 - sum) * prevVIDYA;

                table1.Value(series.Position, value);
                series.MoveNext();
            }

            // This method does not call MoveFirst, so the cursor is left where the loop ended.
            table.AddColumn(table1);
            return table;
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable WellesWilderSmoothing(DataSeries source, int periods)
        {
            return WellesWilderSmoothing(source, periods, "WSM");
        }




        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable WellesWilderSmoothing(DataSeries source, int periods, string name)
        {
            DataTable table;

            int Length = source.RecordCount();
            DataSeries table1 = new DataSeries(Length, name);

            // Needs no cursor. Row 1 of table1 is never written, so row 2 starts from whatever the
            // new series holds there.
            for (int i = 2; i < Length + 1; i++)
            {
                // Moves the previous output by 1/periods of its gap to the source: periods = 14, a
                // previous value of 20 and a source of 34 give 20 + 14 / 14 = 21.
                double value = table1.ValueEx(i - 1) + (1.0 / periods) * (source.ValueEx(i) - table1.ValueEx(i - 1));
                table1.Value(i, value);
            }

            table = new DataTable();
            table.AddColumn(table1);
            return table;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable MovingAverage(MarketDataCursor series, DataSeries source, int periods, IndicatorType type, string name)
        {
            // An IndicatorType with no case below leaves table null, so null is returned.
            DataTable table = null;
            switch (type)
            {
                case IndicatorType.SimpleMovingAverage:
                    table = SimpleMovingAverage(series, source, periods, name);
                    break;
                case IndicatorType.ExponentialMovingAverage:
                    table = ExponentialMovingAverage(series, source, periods, name);
                    break;
                case IndicatorType.TimeSeriesMovingAverage:
                    table = TimeSeriesMovingAverage(series, source, periods, name);
                    break;
                case IndicatorType.TriangularMovingAverage:
                    table = TriangularMovingAverage(series, source, periods, name);
                    break;
                case IndicatorType.VariableMovingAverage:
                    table = VariableMovingAverage(series, source, periods, name);
                    break;
                case IndicatorType.WeightedMovingAverage:
                    table = WeightedMovingAverage(series, source, periods, name);
                    break;
                case IndicatorType.VIDYA:
                    // VIDYA is called with a fixed factor of 0.65.
                    table = Vidya(series, source, periods, 0.65, name);
                    break;
                case IndicatorType.WellesWilderSmoothing:
                    table = WellesWilderSmoothing(source, periods, name);
                    break;
            }
            return table;
        }


    }
}
