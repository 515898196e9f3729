/*
 * Computes momentum indicators from a source series over a shared market data cursor: a balance of
 * up and down moves, a ratio of the current value to a past value, and the percent change of a
 * triple-smoothed exponential average with a simple-average signal line. Each public method
 * without a name argument forwards to a companion method and supplies a fixed column name. The
 * worker methods move the cursor by setting Position and stepping with MoveNext and MovePrevious.
 * They write one value per record into a new DataSeries sized to RecordCount and return it as a
 * column of a new DataTable. Each worker ends with the cursor on its first record, so later calls
 * on the same cursor start from a known place.
 */
namespace Indicators
{
    internal partial class IndicatorCalculator
    {
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DataTables.DataTable DirectionalMovement(DataTables.MarketDataCursor cursor, DataTables.DataSeries source, int periods)
        {
            return this.DirectionalMovementNamed(cursor, source, periods, StringResources.StringLookup.P3oGDq1uTd(24796));
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DataTables.DataTable DirectionalMovementNamed(DataTables.MarketDataCursor cursor, DataTables.DataSeries source, int periods, string name)
        {
            DataTables.DataTable result = new DataTables.DataTable();
            int recordCount = cursor.RecordCount();
            DataTables.DataSeries series = new DataTables.DataSeries(recordCount, name);
            cursor.MoveFirst();
            // The first pass uses record periods + 2, and its result lands one position earlier,
            // at periods + 1, so each window has a value before it to compare against.
            for (int record = periods + 2; record < recordCount + 2; record++)
            {
                /// <summary>
                /// Starting periods back lets the inner loop walk forward over exactly periods
                /// consecutive pairs, ending on record.
                /// </summary>
                cursor.Position = record - periods;
                double? upSum = 0;
                double? downSum = 0;
                for (int step = 1; step < periods + 1; step++)
                {
                    // Each step compares a value with the one just before it. If either value is
                    // null, both comparisons are false and that change is skipped, so the sums
                    // never become null.
                    cursor.MovePrevious();
                    double? previous = source.Value(cursor.Position);
                    cursor.MoveNext();
                    double? current = source.Value(cursor.Position);
                    if (current > previous)
                    {
                        upSum = upSum + (current - previous);
                    }
                    else if (current < previous)
                    {
                        downSum = downSum + (previous - current);
                    }
                    cursor.MoveNext();
                }
                /// <summary>
                /// After the last step the cursor sits on record, so stepping back puts the result
                /// on the last value the window read.
                /// </summary>
                cursor.MovePrevious();
                double? total = upSum + downSum;
                double? value;
                if (total != 0)
                {
                    // The result runs from -100 to 100. With periods 3 and changes of +2, -1 and
                    // +3, upSum is 5 and downSum is 1, giving 100 * 4 / 6, about 66.7.
                    value = 100 * (upSum - downSum) / (upSum + downSum);
                }
                else
                {
                    // A window with no rises or falls has no direction, so it gets null rather
                    // than a division by zero.
                    value = null;
                }
                series.Value(cursor.Position, value);
                cursor.MoveNext();
            }
            cursor.MoveFirst();
            result.AddColumn(series);
            return result;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DataTables.DataTable RateOfChange(DataTables.MarketDataCursor cursor, DataTables.DataSeries source, int periods)
        {
            return this.RateOfChangeNamed(cursor, source, periods, StringResources.StringLookup.P3oGDq1uTd(24816));
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DataTables.DataTable RateOfChangeNamed(DataTables.MarketDataCursor cursor, DataTables.DataSeries source, int periods, string name)
        {
            DataTables.DataTable result = new DataTables.DataTable();
            int recordCount = cursor.RecordCount();
            DataTables.DataSeries series = new DataTables.DataSeries(recordCount, name);
            // The first output compares record periods + 2 with the value periods records earlier,
            // at position 2.
            int start = periods + 2;
            cursor.Position = start;
            for (int record = start; record < recordCount + 1; record++)
            {
                /// <summary>
                /// The cursor goes back to read the past value, then returns, so the result is
                /// stored on the current record.
                /// </summary>
                cursor.Position = cursor.Position - periods;
                double? past = source.Value(cursor.Position);
                cursor.Position = cursor.Position + periods;
                /// <summary>
                /// This equals current / past * 100, where 100 means no change. A past value of 50
                /// and a current value of 55 give 100 + 10 = 110.
                /// </summary>
                double? value = 100 + (source.Value(cursor.Position) - past) / past * 100;
                series.Value(cursor.Position, value);
                cursor.MoveNext();
            }
            cursor.MoveFirst();
            result.AddColumn(series);
            return result;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DataTables.DataTable SmoothedMomentum(DataTables.MarketDataCursor cursor, DataTables.DataSeries source, int periods, int signalPeriods)
        {
            return this.SmoothedMomentumNamed(cursor, source, periods, signalPeriods, StringResources.StringLookup.P3oGDq1uTd(20462));
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DataTables.DataTable SmoothedMomentumNamed(DataTables.MarketDataCursor cursor, DataTables.DataSeries source, int periods, int signalPeriods, string name)
        {
            // Each pass feeds the previous pass's output into ExponentialMovingAverage with the same period
            // count, so the series is smoothed three times before momentum is taken.
            MovingAverages.MovingAverageCalculator factory = new MovingAverages.MovingAverageCalculator();
            DataTables.DataTable result = new DataTables.DataTable();
            // Each pass is fetched from its table by the same name it was given, and that name is
            // then dropped from the table.
            DataTables.DataTable firstPass = factory.ExponentialMovingAverage(cursor, source, periods, StringResources.StringLookup.P3oGDq1uTd(24836));
            DataTables.DataSeries smoothed = firstPass.GetColumn(StringResources.StringLookup.P3oGDq1uTd(24836));
            firstPass.RemoveColumn(StringResources.StringLookup.P3oGDq1uTd(24836));
            DataTables.DataTable secondPass = factory.ExponentialMovingAverage(cursor, smoothed, periods, StringResources.StringLookup.P3oGDq1uTd(24848));
            smoothed = secondPass.GetColumn(StringResources.StringLookup.P3oGDq1uTd(24848));
            secondPass.RemoveColumn(StringResources.StringLookup.P3oGDq1uTd(24848));
            DataTables.DataTable thirdPass = factory.ExponentialMovingAverage(cursor, smoothed, periods, StringResources.StringLookup.P3oGDq1uTd(24860));
            smoothed = thirdPass.GetColumn(StringResources.StringLookup.P3oGDq1uTd(24860));
            thirdPass.RemoveColumn(StringResources.StringLookup.P3oGDq1uTd(24860));
            int recordCount = cursor.RecordCount();
            DataTables.DataSeries series = new DataTables.DataSeries(recordCount, name);
            // Output starts at position 2 because every value needs the one before it.
            cursor.Position = 2;
            for (int record = 2; record < recordCount + 1; record++)
            {
                cursor.MovePrevious();
                double? previous = smoothed.Value(cursor.Position);
                cursor.MoveNext();
                /// <summary>
                /// When the previous smoothed value is zero, nothing is written for that record. A
                /// null previous value passes this test, and the result is then null.
                /// </summary>
                if (previous != 0)
                {
                    // This is the one-step percent change. Smoothed values of 200 and then 202
                    // give 1.
                    double? value = (smoothed.Value(cursor.Position) - previous) / previous * 100;
                    series.Value(cursor.Position, value);
                }
                cursor.MoveNext();
            }
            MovingAverages.MovingAverageCalculator signalFactory = new MovingAverages.MovingAverageCalculator();
            // The signal line is a simple average of the momentum series over signalPeriods. It is
            // returned beside it as a second column.
            DataTables.DataSeries signal = signalFactory.SimpleMovingAverage(cursor, series, signalPeriods, StringResources.StringLookup.P3oGDq1uTd(24872)).GetColumn(StringResources.StringLookup.P3oGDq1uTd(24872));
            cursor.MoveFirst();
            result.AddColumn(series);
            result.AddColumn(signal);
            return result;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DataTables.DataTable DerivedSeries(DataTables.MarketDataCursor cursor, DataTables.DataTable source, int firstPeriods, int secondPeriods, int thirdPeriods)
        {
            // The source here is a whole table, not one series. The three period counts are passed
            // on unchanged, along with a fixed result name.
            return this.BuildCompositeIndicator(cursor, source, firstPeriods, secondPeriods, thirdPeriods, StringResources.StringLookup.P3oGDq1uTd(20498));
        }
    }
}
