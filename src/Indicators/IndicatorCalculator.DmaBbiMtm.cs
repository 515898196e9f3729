/*
 * Builds indicator tables from the source column stored under one looked-up name, mostly by
 * combining that series with simple moving averages from MovingAverageCalculator. Each method
 * creates a fresh DataTable and fills a result series record by record up to the input's record
 * count. It then adds that series, and sometimes a smoothing average or the input, as columns
 * after the placeholder that the first AddColumn inserts. A missing operand gives null for that
 * record, and records before a method's start index stay unset. The cursor is only passed on to
 * the moving-average calls.
 */
namespace Indicators
{
    using DataTables;
    using System.Runtime.CompilerServices;
    using MovingAverages;
    using StringLookup = StringResources.StringLookup;

    internal partial class IndicatorCalculator
    {
        /// <summary>
        /// Gives, per record, how far the input lies from its simple moving average, as a
        /// percentage of that average; input 110 with average 100 gives (110 − 100) / 100 × 100 =
        /// 10.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable ComputeDeviationPercent(MarketDataCursor cursor, DataTable source, int period)
        {
            DataTable data = new DataTable();

            DataSeries input = source.GetColumn(StringLookup.P3oGDq1uTd(0x5E6A));
            int count = input.RecordCount();
            DataSeries result = new DataSeries(count, StringLookup.P3oGDq1uTd(0x4694));
            MovingAverageCalculator factory = new MovingAverageCalculator();
            // The moving average comes back as a table, so its series is pulled out by the same
            // name it was given.
            DataSeries reference = factory.SimpleMovingAverage(cursor, input, period, StringLookup.P3oGDq1uTd(0x6044)).GetColumn(StringLookup.P3oGDq1uTd(0x6044));

            for (int record = 1; record < count + 1; record++)
            {
                double? value = input.Value(record);
                double? referenceValue = reference.Value(record);
                double? difference = value.HasValue & referenceValue.HasValue ? value.GetValueOrDefault() - referenceValue.GetValueOrDefault() : null;
                double? divisor = reference.Value(record);
                /// <summary>
                /// A zero average is divided in floating point, giving infinity or NaN rather than
                /// an exception; a null on either side yields null.
                /// </summary>
                double? ratio = difference.HasValue & divisor.HasValue ? difference.GetValueOrDefault() / divisor.GetValueOrDefault() : null;
                double? factor = 100;
                double? percent = !ratio.HasValue ? ((double?)null) : ((double?)(ratio.GetValueOrDefault() * factor));
                double? output = percent;
                result.Value(record, output);
            }

            data.AddColumn(result);
            return data;
        }

        /// <summary>
        /// For each record, steps back over period pairs of neighbouring values. A step where the
        /// value rose adds that step's weight to upSum; every other step, whether flat, falling or
        /// with missing data, adds to downSum. The output is upSum / downSum × 100. With period 2
        /// at record 4, a rise from record 3 to 4 weighted 50 and a fall from record 2 to 3
        /// weighted 25 give 50 / 25 × 100 = 200.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable ComputeRelativeStrength(MarketDataCursor cursor, DataTable source, int period)
        {
            DataTable data = new DataTable();

            DataSeries input = source.GetColumn(StringLookup.P3oGDq1uTd(0x5E6A));
            // Weights come from a second source column, read at the same record as the current
            // value of each step.
            DataSeries weights = source.GetColumn(StringLookup.P3oGDq1uTd(0x5F82));
            int count = input.RecordCount();
            DataSeries result = new DataSeries(count, StringLookup.P3oGDq1uTd(0x46E2));


            // Starts at period + 2, so the earliest row read is record - 1 - (period - 1) = 2 and
            // row 1 is never used as the current value; earlier rows stay unset.
            for (int record = period + 2; record < count + 1; record++)
            {
                double? upSum = 0;
                double? downSum = 0;

                for (int offset = 0; offset < period; offset++)
                {
                    double? current = input.Value(record - offset);
                    double? previous = input.Value(record - 1 - offset);

                    // If either value is missing, the HasValue test fails, so the step falls to
                    // the down branch whatever the defaults compare to.
                    if (current.GetValueOrDefault() > previous.GetValueOrDefault() & (current.HasValue & previous.HasValue))
                    {
                        double? upWeight = weights.Value(record - offset);
                        // Once a weight is null, the running sum stays null for the rest of this
                        // record, so this record's output becomes null.
                        double? upTotal = upSum.HasValue & upWeight.HasValue ? upSum.GetValueOrDefault() + upWeight.GetValueOrDefault() : null;
                        upSum = upTotal;
                    }
                    else
                    {
                        double? downWeight = weights.Value(record - offset);
                        double? downTotal = downSum.HasValue & downWeight.HasValue ? downSum.GetValueOrDefault() + downWeight.GetValueOrDefault() : null;
                        downSum = downTotal;
                    }
                }

                double? numerator = upSum;
                double? denominator = downSum;
                /// <summary>
                /// With no down weight, the denominator is 0 and the result is infinity or NaN.
                /// </summary>
                double? ratio = numerator.HasValue & denominator.HasValue ? numerator.GetValueOrDefault() / denominator.GetValueOrDefault() * 100 : null;
                result.Value(record, ratio);
            }

            data.AddColumn(result);

            return data;
        }

        /// <summary>
        /// Subtracts the moving average taken lag records earlier from the current input, then adds
        /// a smoothing average of those differences as a second output column; lag 3 at record 10
        /// gives input[10] − average[7].
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable ComputeLaggedDifference(MarketDataCursor cursor, DataTable source, int period, int lag, int smoothing)
        {
            DataTable data = new DataTable();
            DataSeries input = source.GetColumn(StringLookup.P3oGDq1uTd(0x5E6A));
            int count = input.RecordCount();
            DataSeries result = new DataSeries(count, StringLookup.P3oGDq1uTd(0x46AC));
            MovingAverageCalculator factory = new MovingAverageCalculator();
            DataSeries reference = factory.SimpleMovingAverage(cursor, input, period, StringLookup.P3oGDq1uTd(0x6380)).GetColumn(StringLookup.P3oGDq1uTd(0x6380));

            // Starting at lag + 1 keeps record - lag at 1 or above; rows below that stay unset.
            for (int record = lag + 1; record < count + 1; record++)
            {
                double? value = input.Value(record);
                double? laggedValue = reference.Value(record - lag);
                double? difference = value.HasValue & laggedValue.HasValue ? value.GetValueOrDefault() - laggedValue.GetValueOrDefault() : null;
                result.Value(record, difference);
            }

            // Smoothing runs only after the loop, so every difference is written before it is
            // averaged.
            DataSeries smoothed = factory.SimpleMovingAverage(cursor, result, smoothing, StringLookup.P3oGDq1uTd(0x6388)).GetColumn(StringLookup.P3oGDq1uTd(0x6388));
            data.AddColumn(result);
            data.AddColumn(smoothed);

            return data;
        }

        /// <summary>
        /// Subtracts the secondPeriod moving average from the firstPeriod one per record, then adds
        /// a smoothing average of that difference; averages 12 and 10 give 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable ComputeOscillator(MarketDataCursor cursor, DataTable source, int firstPeriod, int secondPeriod, int smoothing)
        {
            DataTable data = new DataTable();
            DataSeries input = source.GetColumn(StringLookup.P3oGDq1uTd(0x5E6A));
            int count = input.RecordCount();
            DataSeries result = new DataSeries(count, StringLookup.P3oGDq1uTd(0x6396));
            DataSeries smoothed = null;
            MovingAverageCalculator factory = new MovingAverageCalculator();
            DataSeries first = factory.SimpleMovingAverage(cursor, input, firstPeriod, StringLookup.P3oGDq1uTd(0x6380)).GetColumn(StringLookup.P3oGDq1uTd(0x6380));
            DataSeries second = factory.SimpleMovingAverage(cursor, input, secondPeriod, StringLookup.P3oGDq1uTd(0x6380)).GetColumn(StringLookup.P3oGDq1uTd(0x6380));

            for (int record = 1; record < count + 1; record++)
            {
                double? firstValue = first.Value(record);
                double? secondValue = second.Value(record);
                double? difference = firstValue.HasValue & secondValue.HasValue ? firstValue.GetValueOrDefault() - secondValue.GetValueOrDefault() : null;
                result.Value(record, difference);
            }
            // Assigned only here, after all differences are written.
            smoothed = factory.SimpleMovingAverage(cursor, result, smoothing, StringLookup.P3oGDq1uTd(0x63A0)).GetColumn(StringLookup.P3oGDq1uTd(0x63A0));

            data.AddColumn(result);
            data.AddColumn(smoothed);
            return data;
        }

        /// <summary>
        /// Averages four simple moving averages of different periods per record; 10, 12, 14 and 16
        /// give 52 / 4 = 13. Any missing average makes that record null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable ComputeSmoothedAverage(MarketDataCursor cursor, DataTable source, int firstPeriod, int secondPeriod, int thirdPeriod, int fourthPeriod)
        {
            DataTable data = new DataTable();
            DataSeries input = source.GetColumn(StringLookup.P3oGDq1uTd(0x5E6A));
            int count = input.RecordCount();
            DataSeries result = new DataSeries(count, StringLookup.P3oGDq1uTd(0x46C0));
            MovingAverageCalculator factory = new MovingAverageCalculator();
            DataSeries first = factory.SimpleMovingAverage(cursor, input, firstPeriod, StringLookup.P3oGDq1uTd(0x6380)).GetColumn(StringLookup.P3oGDq1uTd(0x6380));
            DataSeries second = factory.SimpleMovingAverage(cursor, input, secondPeriod, StringLookup.P3oGDq1uTd(0x6380)).GetColumn(StringLookup.P3oGDq1uTd(0x6380));
            DataSeries third = factory.SimpleMovingAverage(cursor, input, thirdPeriod, StringLookup.P3oGDq1uTd(0x6380)).GetColumn(StringLookup.P3oGDq1uTd(0x6380));
            DataSeries fourth = factory.SimpleMovingAverage(cursor, input, fourthPeriod, StringLookup.P3oGDq1uTd(0x6380)).GetColumn(StringLookup.P3oGDq1uTd(0x6380));

            for (int index = 1; index < count + 1; index++)
            {
                double? firstValue = first.Value(index);
                double? secondValue = second.Value(index);
                double? firstSum = firstValue.HasValue & secondValue.HasValue ? firstValue.GetValueOrDefault() + secondValue.GetValueOrDefault() : null;
                double? partialSum = firstSum;
                double? thirdValue = third.Value(index);
                double? secondSum = partialSum.HasValue & thirdValue.HasValue ? partialSum.GetValueOrDefault() + thirdValue.GetValueOrDefault() : null;
                double? threeSum = secondSum;
                double? fourthValue = fourth.Value(index);
                double? average = threeSum.HasValue & fourthValue.HasValue ? (threeSum.GetValueOrDefault() + fourthValue.GetValueOrDefault()) / 4 : null;
                result.Value(index, average);
            }

            data.AddColumn(result);
            // The input series goes in as a second column; when the column exists, GetColumn
            // returned the source table's own object, so both tables now hold the same series.
            data.AddColumn(input);
            return data;
        }

        /// <summary>
        /// Takes the change of the input over period records, then adds a smoothing average of
        /// those changes; period 10 at record 15 gives input[15] − input[5].
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable ComputeMomentumAverage(MarketDataCursor cursor, DataTable source, int period, int smoothing)
        {
            DataTable data = new DataTable();
            DataSeries input = source.GetColumn(StringLookup.P3oGDq1uTd(0x5E6A));
            int count = input.RecordCount();
            DataSeries result = new DataSeries(count, StringLookup.P3oGDq1uTd(0x468A));

            // Starting at period + 1 keeps record − period at 1 or above; earlier rows stay unset.
            for (int record = period + 1; record < count + 1; record++)
            {
                double? current = input.Value(record);
                double? earlier = input.Value(record - period);
                double? difference = current.HasValue & earlier.HasValue ? current.GetValueOrDefault() - earlier.GetValueOrDefault() : null;
                result.Value(record, difference);
            }

            MovingAverageCalculator factory = new MovingAverageCalculator();
            DataSeries smoothed = factory.SimpleMovingAverage(cursor, result, smoothing, StringLookup.P3oGDq1uTd(0x63AA)).GetColumn(StringLookup.P3oGDq1uTd(0x63AA));
            data.AddColumn(result);
            data.AddColumn(smoothed);

            return data;
        }
    }
}
