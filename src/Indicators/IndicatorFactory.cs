/*
 * Builds chart band and level tables from price data. Each method reads bars through a
 * MarketDataCursor together with DataSeries or DataTable inputs, gets one or more averages from a
 * new MovingAverageCalculator, derives band values bar by bar and returns them as columns of a
 * DataTable. The class has no fields, so the only state its methods share is the cursor passed in:
 * the two envelope methods step its position while looping, and BuildAdaptiveAverage returns it to
 * the first record. Every column is named through a ResourceStrings lookup, and callers must read
 * results back by those same names. The envelope methods return null when an argument is out of
 * range or the average type has no case.
 */
using DataTables;
using MovingAverages;
using TechnicalAnalysis;

namespace Indicators
{
    /// <summary>
    /// Indicators include Bollinger Bands, Envelope, adaptive moving averages, fractal levels, prime number bands and range-based bands
    /// </summary>
    internal class IndicatorFactory
    {
        /// <summary>
        /// Bollinger Bands
        /// </summary>
        /// <param name="si"></param>
        /// <param name="ch"></param>
        /// <param name="length"></param>
        /// <param name="wide"></param>
        /// <param name="indicator"></param>
        /// <returns></returns>
        public DataTable BuildDeviationEnvelope(MarketDataCursor si, DataSeries ch, int length, int wide, JalvaDor.IndicatorType indicator)
        {
            MovingAverageCalculator averages = new MovingAverageCalculator();
            DataTable result = null;

            // Bars are indexed from 1 to count throughout, which is why every loop runs while bar
            // < count + 1.
            int bar, count = si.RecordCount();

            // A type that passes this range check but has no case in the switch leaves result
            // null, so the method returns null at the check after the switch. A wide of 0 is
            // allowed and puts both bands on the average.
            if ((int)indicator < 0 || (int)indicator > 7) return null;
            else if (length < 1 || length > count) return null;
            else if (wide < 0 || wide > 100) return null;
            else
            {
                DataSeries lowerBand = new DataSeries(count, ResourceStrings.Get(20198));
                DataSeries upperBand = new DataSeries(count, ResourceStrings.Get(20244));

                switch (indicator)
                {
                    case JalvaDor.IndicatorType.SimpleMovingAverage:
                        result = averages.SimpleMovingAverage(si, ch, length, ResourceStrings.Get(20284));
                        break;
                    case JalvaDor.IndicatorType.ExponentialMovingAverage:
                        result = averages.ExponentialMovingAverage(si, ch, length, ResourceStrings.Get(20284));
                        break;
                    case JalvaDor.IndicatorType.TimeSeriesMovingAverage:
                        result = averages.TimeSeriesMovingAverage(si, ch, length, ResourceStrings.Get(20284));
                        break;
                    case JalvaDor.IndicatorType.TriangularMovingAverage:
                        result = averages.TriangularMovingAverage(si, ch, length, ResourceStrings.Get(20284));
                        break;
                    case JalvaDor.IndicatorType.VariableMovingAverage:
                        result = averages.VariableMovingAverage(si, ch, length, ResourceStrings.Get(20284));
                        break;
                    case JalvaDor.IndicatorType.WeightedMovingAverage:
                        result = averages.WeightedMovingAverage(si, ch, length, ResourceStrings.Get(20284));
                        break;
                    case JalvaDor.IndicatorType.VIDYA:
                        result = averages.Vidya(si, ch, length, 0.65, ResourceStrings.Get(20284));
                        break;
                    default:
                        break;
                }

                if (result == null) return null;

                // Starting at length + 1 means the backward walk over length positions (this bar
                // and the length - 1 before it) reaches position 2 at the lowest. Bars before
                // start keep whatever values the new band series were created with.
                int start = length + 1;
                // The loop reads and writes by si.Position, not by bar; bar only counts iterations
                // and stays in step through the MoveNext at the end.
                si.Position = start;
                for (bar = start; bar < count + 1; bar++)
                {
                    double sum = 0;

                    // Every squared difference in the window is measured against this single mean
                    // at the current bar, not against a mean for each bar.
                    double mean = result.ValueEx(ResourceStrings.Get(20284), si.Position);

                    for (int back = 1; back < length + 1; back++)
                    {
                        double difference = ch.Value(si.Position).Value - mean;
                        sum += difference * difference;
                        si.MovePrevious();
                    }
                    // Undoes the length MovePrevious calls so the bands land on the bar the mean
                    // came from. Without it the cursor would drift backwards on each pass instead
                    // of advancing.
                    si.Position = si.Position + length;

                    // Population standard deviation times wide. For length 3, closes 10, 12, 14
                    // and mean 12: sum = 4 + 0 + 4 = 8, sqrt(8 / 3) ≈ 1.633, and with wide 2 the
                    // bands are 12 ± 3.266, giving 8.734 and 15.266.
                    double deviation = wide * System.Math.Sqrt(sum / length);
                    lowerBand.Value(si.Position, result.Value(ResourceStrings.Get(20284), si.Position) - deviation);
                    upperBand.Value(si.Position, result.Value(ResourceStrings.Get(20284), si.Position) + deviation);
                    si.MoveNext();
                }
                // The bands are appended to the average's own table, so the result holds the
                // average column followed by the lower band and then the upper band.
                result.AddColumn(lowerBand);
                result.AddColumn(upperBand);
                return result;
            }
        }

        /// <summary>
        /// Envelope indicator
        /// </summary>
        /// <param name="si"></param>
        /// <param name="ch"></param>
        /// <param name="MAlength"></param>
        /// <param name="indicator"></param>
        /// <param name="percentage"></param>
        /// <returns></returns>
        public DataTable BuildPercentEnvelope(MarketDataCursor si, DataSeries ch, int MAlength, JalvaDor.IndicatorType indicator, double percentage)
        {
            MovingAverageCalculator averages = new MovingAverageCalculator();
            DataTable result = null;

            int bar, count = si.RecordCount();

            // The validation matches BuildDeviationEnvelope, except that percentage may be
            // fractional; a type with no case below again yields null.
            if ((int)indicator < 0 || (int)indicator > 7) return null;
            else if (MAlength < 1 || MAlength > count) return null;
            else if (percentage < 0 || percentage > 100) return null;

            else
            {
                DataSeries upperBand = new DataSeries(count, ResourceStrings.Get(20330));
                DataSeries lowerBand = new DataSeries(count, ResourceStrings.Get(20358));

                switch (indicator)
                {
                    case JalvaDor.IndicatorType.SimpleMovingAverage:
                        result = averages.SimpleMovingAverage(si, ch, MAlength, ResourceStrings.Get(20392));
                        break;
                    case JalvaDor.IndicatorType.ExponentialMovingAverage:
                        result = averages.ExponentialMovingAverage(si, ch, MAlength, ResourceStrings.Get(20392));
                        break;
                    case JalvaDor.IndicatorType.TimeSeriesMovingAverage:
                        result = averages.TimeSeriesMovingAverage(si, ch, MAlength, ResourceStrings.Get(20392));
                        break;
                    case JalvaDor.IndicatorType.TriangularMovingAverage:
                        result = averages.TriangularMovingAverage(si, ch, MAlength, ResourceStrings.Get(20392));
                        break;
                    case JalvaDor.IndicatorType.VariableMovingAverage:
                        result = averages.VariableMovingAverage(si, ch, MAlength, ResourceStrings.Get(20392));
                        break;
                    case JalvaDor.IndicatorType.WeightedMovingAverage:
                        result = averages.WeightedMovingAverage(si, ch, MAlength, ResourceStrings.Get(20392));
                        break;
                    case JalvaDor.IndicatorType.VIDYA:
                        result = averages.Vidya(si, ch, MAlength, 0.65, ResourceStrings.Get(20392));
                        break;
                    default:
                        break;
                }

                if (result == null) return null;

                double value;

                // Unlike the deviation envelope, this method writes every bar from the first
                // onward, again stepping the cursor together with bar.
                si.MoveFirst();
                // Turns the percent into a fraction, changing only the local parameter. For an
                // average of 50 and a percentage of 2, the fraction is 0.02 and the bands are 51
                // and 49.
                percentage /= 100;

                for (bar = 1; bar < count + 1; bar++)
                {
                    value = result.ValueEx(ResourceStrings.Get(20392), si.Position);
                    upperBand.Value(si.Position, value + value * percentage);
                    value = result.ValueEx(ResourceStrings.Get(20392), si.Position);
                    lowerBand.Value(si.Position, value - value * percentage);
                    si.MoveNext();
                }
                // The upper band is appended before the lower band, the reverse of the column
                // order in BuildDeviationEnvelope.
                result.AddColumn(upperBand);
                result.AddColumn(lowerBand);
                return result;
            }
        }

        /// <summary>
        /// MAVAA (Multi-Purpose Adaptive Moving Average) indicator
        /// </summary>
        /// <param name="contracts"></param>
        /// <param name="ch"></param>
        /// <param name="newHigh"></param>
        /// <param name="newLow"></param>
        /// <param name="miN"></param>
        /// <returns></returns>
        public DataTable BuildAdaptiveAverage(MarketDataCursor contracts, DataSeries ch, DataSeries newHigh, DataSeries newLow, int miN)
        {
            MovingAverageCalculator averages = new MovingAverageCalculator();
            DataTable result = new DataTable();

            // The lower bound of 6 keeps the halved length for the low average at 3 or more.
            if (miN < 6 || miN > contracts.RecordCount())
                return null;

            // All three averages use Vidya with a factor of 0.8, where the envelopes use 0.65.
            DataTable closeAverage = averages.Vidya(contracts, ch, miN, 0.8, ResourceStrings.Get(20404));
            // Integer division halves the length for lows only: a miN of 13 averages closes and
            // highs over 13 bars and lows over 6.
            DataTable lowAverage = averages.Vidya(contracts, newLow, miN / 2, 0.8, ResourceStrings.Get(20444));
            DataTable highAverage = averages.Vidya(contracts, newHigh, miN, 0.8, ResourceStrings.Get(20490));

            // Each column is fetched and added to result before it is removed from its source
            // table, so the lookup by name still finds it.
            result.AddColumn(closeAverage.GetColumn(ResourceStrings.Get(20404)));
            result.AddColumn(lowAverage.GetColumn(ResourceStrings.Get(20444)));
            result.AddColumn(highAverage.GetColumn(ResourceStrings.Get(20490)));

            closeAverage.RemoveColumn(ResourceStrings.Get(20404));
            lowAverage.RemoveColumn(ResourceStrings.Get(20444));
            highAverage.RemoveColumn(ResourceStrings.Get(20490));

            // Leaves the cursor on the first record for the caller after the Vidya calls.
            contracts.MoveFirst();
            return result;
        }

        /// <summary>
        /// Fractal high and low levels
        /// </summary>
        /// <param name="contracts"></param>
        /// <param name="mavaArray"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public DataTable BuildTrendSignals(MarketDataCursor contracts, DataTable mavaArray, int length)
        {
            MovingAverageCalculator averages = new MovingAverageCalculator();
            DataTable result = new DataTable();

            int count = contracts.RecordCount();
            // A length below 1 falls back to 100 bars for the smoothing averages, instead of
            // returning null as the other methods do.
            if (length < 1) length = 100;

            int bar;

            DataSeries upper = new DataSeries(count, ResourceStrings.Get(20536));
            DataSeries lower = new DataSeries(count, ResourceStrings.Get(20564));
            // mavaArray must already hold columns under these two names; they serve as the high
            // and low inputs below.
            DataSeries highs = mavaArray.GetColumn(ResourceStrings.Get(20584));
            DataSeries lows = mavaArray.GetColumn(ResourceStrings.Get(20596));
            DataSeries signal = new DataSeries(count, ResourceStrings.Get(20606));
            DataSeries high4 = new DataSeries(count, ResourceStrings.Get(20614));
            DataSeries high3 = new DataSeries(count, ResourceStrings.Get(20630));
            DataSeries high2 = new DataSeries(count, ResourceStrings.Get(20646));
            DataSeries high1 = new DataSeries(count, ResourceStrings.Get(20662));
            DataSeries low4 = new DataSeries(count, ResourceStrings.Get(20678));
            DataSeries low3 = new DataSeries(count, ResourceStrings.Get(20692));
            DataSeries low2 = new DataSeries(count, ResourceStrings.Get(20706));
            DataSeries low1 = new DataSeries(count, ResourceStrings.Get(20720));

            // Builds copies of highs and lows lagged by one to four bars, so that highN at a bar
            // holds the value N bars earlier. Bars 1 to 4 are skipped because bar - 4 would fall
            // below the first bar.
            for (bar = 5; bar < count + 1; bar++)
            {
                high4.Value(bar, highs.ValueEx(bar - 4));
                low4.Value(bar, lows.ValueEx(bar - 4));
                high3.Value(bar, highs.ValueEx(bar - 3));
                low3.Value(bar, lows.ValueEx(bar - 3));
                high2.Value(bar, highs.ValueEx(bar - 2));
                low2.Value(bar, lows.ValueEx(bar - 2));
                high1.Value(bar, highs.ValueEx(bar - 1));
                low1.Value(bar, lows.ValueEx(bar - 1));
            }

            // Seeds upper with (high + low) / 3 for every bar before it is smoothed over length.
            for (bar = 1; bar < count + 1; bar++)
                upper.Value(bar, (highs.ValueEx(bar) + lows.ValueEx(bar)) / 3);

            // The smoothed column replaces upper and is then removed from the temporary table;
            // lower goes through the same steps under its own column name.
            DataTable average = averages.SimpleMovingAverage(contracts, upper, length, ResourceStrings.Get(20536));
            upper = average.GetColumn(ResourceStrings.Get(20536));
            average.RemoveColumn(ResourceStrings.Get(20536));
            average = averages.SimpleMovingAverage(contracts, lower, length, ResourceStrings.Get(20734));
            lower = average.GetColumn(ResourceStrings.Get(20734));
            average.RemoveColumn(ResourceStrings.Get(20734));

            // Offsets the smoothed values from the high and low two bars back, so a level that is
            // chosen below already includes this offset.
            for (bar = 1; bar < count + 1; bar++)
            {
                upper.Value(bar, high2.ValueEx(bar) + upper.ValueEx(bar));
                lower.Value(bar, low2.ValueEx(bar) - lower.ValueEx(bar));
            }
            for (bar = 2; bar < count + 1; bar++)
            {
                // Detects a fractal high two bars back: it must be strictly above the two earlier
                // bars and no lower than the bar after it and the current bar. For highs 10, 11,
                // 15, 14, 13 ending at the current bar, high2 is 15 and the test passes.
                if (high2.Value(bar) > high4.Value(bar) && high2.Value(bar) > high3.Value(bar) && high2.Value(bar) >= high1.Value(bar) && high2.Value(bar) >= highs.Value(bar))
                    signal.Value(bar, upper.Value(bar).Value);
                else
                    signal.Value(bar, 0);

                // The low test runs only when no high fractal was found, so a bar never signals
                // both.
                if (signal.Value(bar) == 0)
                {
                    // This mirrors the high test: low2 must be strictly below the two earlier lows
                    // and no higher than the next low and the current low.
                    if (low2.Value(bar) < low4.Value(bar) && low2.Value(bar) < low3.Value(bar) && low2.Value(bar) <= low1.Value(bar) && low2.Value(bar) <= lows.Value(bar))
                        signal.Value(bar, lower.Value(bar));
                    else
                        signal.Value(bar, 0);
                }

                // Where the signal came from upper, the level becomes the fractal high itself;
                // otherwise the previous bar's level carries forward. The result is a step line
                // that holds the last fractal value. Lower follows the same rule.
                if (upper.Value(bar) == signal.Value(bar))
                    upper.Value(bar, high2.Value(bar));
                else
                    upper.Value(bar, upper.Value(bar - 1));
                if (lower.Value(bar) == signal.Value(bar))
                    lower.Value(bar, low2.Value(bar));
                else
                    lower.Value(bar, lower.Value(bar - 1));

            }

            // Turns zero levels from bar 2 onward into null, so bars without a fractal level carry
            // no value. Bar 1 is left as it is.
            for (bar = 2; bar < count + 1; bar++)
            {
                if (lower.Value(bar) == 0)
                    lower.Value(bar, null);
                if (upper.Value(bar) == 0)
                    upper.Value(bar, null);
            }

            // Only the two level series are returned; signal and the lagged copies exist only
            // during the calculation.
            result.AddColumn(upper);
            result.AddColumn(lower);

            return result;
        }

        /// <summary>
        /// Prime number bands
        /// </summary>
        /// <param name="si"></param>
        /// <param name="upperSource"></param>
        /// <param name="lowerSource"></param>
        /// <returns></returns>
        public DataTable BuildPrimeBoundaries(MarketDataCursor si, DataSeries upperSource, DataSeries lowerSource)
        {
            DataTable result = new DataTable();
            int count = si.RecordCount();
            DataSeries upperPrimes = new DataSeries(count, ResourceStrings.Get(20760));
            DataSeries lowerPrimes = new DataSeries(count, ResourceStrings.Get(20794));
            int bar;
            GeneralIndicators primes = new GeneralIndicators();

            long upperPrime = 0;
            long lowerPrime = 0;

            // The loop stops after bar count, the same as bar <= count.
            for (bar = 1; !(bar == count + 1); bar++)
            {
                long start = (long)lowerSource.Value(bar).Value;
                // Values from 1 to 9 are scaled by 10 before the search. A lower source of 8.5
                // truncates to 8, becomes 80, and the downward search finds 79.
                if (start < 10) start *= 10;
                long candidate = start;
                // The search counts down from start, including start itself, and stops above 1. If
                // no prime is found, lowerPrime keeps the previous bar's value, which starts at 0.
                for (; candidate > 1; candidate--)
                {
                    if (GeneralIndicators.IsPrime(candidate))
                    {
                        lowerPrime = candidate;
                        break;
                    }
                }
                // The value written is whichever lowerPrime is current, either found for this bar
                // or carried over from an earlier bar.
                lowerPrimes.Value(bar, lowerPrime);
                start = (long)upperSource.Value(bar).Value;
                if (start < 10) start *= 10;
                candidate = start;
                // The search counts up from start, including start itself, to just below twice
                // start. An upper source of 24.2 truncates to 24 and yields 29. When start is 0 or
                // negative the loop never runs, and upperPrime carries over.
                for (; candidate < start * 2; candidate++)
                {
                    if (GeneralIndicators.IsPrime(candidate))
                    {
                        upperPrime = candidate;
                        break;
                    }
                }
                upperPrimes.Value(bar, upperPrime);
            }

            result.AddColumn(upperPrimes);
            result.AddColumn(lowerPrimes);

            return result;
        }

        /// <summary>
        /// Bands around a moving average, offset by a multiple of an averaged range
        /// </summary>
        /// <param name="contracts"></param>
        /// <param name="bars"></param>
        /// <param name="length"></param>
        /// <param name="mult"></param>
        /// <param name="indic"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        public DataTable BuildVolatilityBands(MarketDataCursor contracts, DataTable bars, int length, double mult, JalvaDor.IndicatorType indic, string str)
        {
            DataTable result = new DataTable();
            // Count comes from the length of the price column in bars, not from the cursor's
            // record count.
            int count = bars.GetColumn(ResourceStrings.Get(20834)).RecordCount(), bar;
            DataSeries upperBand = new DataSeries();
            // Band names take str as a prefix, so several band sets can be told apart in one
            // chart.
            upperBand.Initialize(count, str + ResourceStrings.Get(20848));
            DataSeries lowerBand = new DataSeries();
            lowerBand.Initialize(count, str + ResourceStrings.Get(20860));
            IndicatorCalculator channels = new IndicatorCalculator();
            // Range is taken from the column that the directional-movement calculation returns
            // under this name.
            DataSeries range = channels.CalculateDirectionalMovement(contracts, bars, ResourceStrings.Get(20878)).GetColumn(ResourceStrings.Get(20878));
            MovingAverageCalculator averages = new MovingAverageCalculator();
            // Range is smoothed with a simple average over length, reusing the same column name
            // for the output.
            DataSeries averageRange = averages.SimpleMovingAverage(contracts, range, length, ResourceStrings.Get(20878)).GetColumn(ResourceStrings.Get(20878));
            // The center line uses the average type indic over the same price column and length,
            // and is returned as a column of the result.
            DataSeries center = averages.MovingAverage(contracts, bars.GetColumn(ResourceStrings.Get(20834)), length, indic, str + ResourceStrings.Get(20888)).GetColumn(str + ResourceStrings.Get(20888));

            for (bar = 1; bar < count + 1; bar++)
            {
                // For a center of 100, an averaged range of 2 and a mult of 1.5, the offset is 3,
                // giving bands of 103 and 97.
                double offset = mult * averageRange.ValueEx(bar);
                upperBand.Value(bar, center.Value(bar) + offset);
                lowerBand.Value(bar, center.Value(bar) - offset);
            }

            // Columns are returned in the order upper, center, lower.
            result.AddColumn(upperBand);
            result.AddColumn(center);
            result.AddColumn(lowerBand);

            return result;
        }
    }
}
