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
        public IndicatorSeries BuildDeviationEnvelope(BarCursor si, TimeSeries ch, int length, int wide, JalvaDor.IndicatorType indicator)
        {
            // Builds the chosen moving average, then adds lower and upper bands set a multiple of
            // the root-mean-square distance of the last length prices from the current average.
            // Returns null for an unsupported average type or when length or wide is out of range.
            MovingAverageCalculator averages = new MovingAverageCalculator();
            IndicatorSeries result = null;

            int bar, count = si.RecordCount();

            // Only enum values 0 to 7 pass; a value in range that has no case below leaves result
            // null and the method returns null.
            if ((int)indicator < 0 || (int)indicator > 7) return null;
            else if (length < 1 || length > count) return null;
            else if (wide < 0 || wide > 100) return null;
            else
            {
                TimeSeries lowerBand = new TimeSeries(count, ResourceStrings.Get(20198));
                TimeSeries upperBand = new TimeSeries(count, ResourceStrings.Get(20244));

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
                        result = averages.VIDYA(si, ch, length, 0.65, ResourceStrings.Get(20284));
                        break;
                    default:
                        break;
                }

                if (result == null) return null;

                // The first banded bar is length + 1, so each inner loop steps back over length
                // bars and never reaches before bar 1.
                int start = length + 1;
                si.Position = start;
                for (bar = start; bar < count + 1; bar++)
                {
                    double sum = 0;

                    // The average is read once at the current bar and every price in the window is
                    // measured against that same value.
                    double mean = result.ValueEx(ResourceStrings.Get(20284), si.Position);

                    // Walks the cursor back one bar per term; the step after the loop moves it
                    // forward by the same length to return to the bar being banded.
                    for (int back = 1; back < length + 1; back++)
                    {
                        double difference = ch.Value(si.Position).Value - mean;
                        sum += difference * difference;
                        si.MovePrevious();
                    }
                    si.Position = si.Position + length;

                    // The root of the mean squared difference is scaled by wide. With length 20
                    // and a sum of 80 the root is 2, so wide 2 puts the bands 4 away from the
                    // average.
                    double deviation = wide * System.Math.Sqrt(sum / length);
                    lowerBand.Value(si.Position, result.Value(ResourceStrings.Get(20284), si.Position) - deviation);
                    upperBand.Value(si.Position, result.Value(ResourceStrings.Get(20284), si.Position) + deviation);
                    si.MoveNext();
                }
                result.AddSeries(lowerBand);
                result.AddSeries(upperBand);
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
        public IndicatorSeries BuildPercentEnvelope(BarCursor si, TimeSeries ch, int MAlength, JalvaDor.IndicatorType indicator, double percentage)
        {
            // Builds the chosen moving average and adds bands a fixed percentage above and below
            // it. Returns null on an unsupported type, a length outside 1 to count, or a
            // percentage outside 0 to 100.
            MovingAverageCalculator averages = new MovingAverageCalculator();
            IndicatorSeries result = null;

            int bar, count = si.RecordCount();

            if ((int)indicator < 0 || (int)indicator > 7) return null;
            else if (MAlength < 1 || MAlength > count) return null;
            else if (percentage < 0 || percentage > 100) return null;

            else
            {
                TimeSeries upperBand = new TimeSeries(count, ResourceStrings.Get(20330));
                TimeSeries lowerBand = new TimeSeries(count, ResourceStrings.Get(20358));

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
                        result = averages.VIDYA(si, ch, MAlength, 0.65, ResourceStrings.Get(20392));
                        break;
                    default:
                        break;
                }

                if (result == null) return null;

                double value;

                si.MoveFirst();
                // Turns the percentage into a fraction; 2.5 becomes 0.025, so an average of 200
                // gives bands at 205 and 195.
                percentage /= 100;

                // Unlike the deviation bands, every bar from the first is written, including bars
                // before the average has a full window.
                for (bar = 1; bar < count + 1; bar++)
                {
                    value = result.ValueEx(ResourceStrings.Get(20392), si.Position);
                    upperBand.Value(si.Position, value + value * percentage);
                    value = result.ValueEx(ResourceStrings.Get(20392), si.Position);
                    lowerBand.Value(si.Position, value - value * percentage);
                    si.MoveNext();
                }
                result.AddSeries(upperBand);
                result.AddSeries(lowerBand);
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
        public IndicatorSeries BuildAdaptiveAverage(BarCursor contracts, TimeSeries ch, TimeSeries newHigh, TimeSeries newLow, int miN)
        {
            // Runs VIDYA with 0.8 over closes, highs and lows; the lows use half the period. A
            // period below 6 or above the bar count returns null.
            MovingAverageCalculator averages = new MovingAverageCalculator();
            IndicatorSeries result = new IndicatorSeries();

            if (miN < 6 || miN > contracts.RecordCount())
                return null;

            IndicatorSeries closeAverage = averages.VIDYA(contracts, ch, miN, 0.8, ResourceStrings.Get(20404));
            // Integer division: a period of 7 gives the low average a period of 3.
            IndicatorSeries lowAverage = averages.VIDYA(contracts, newLow, miN / 2, 0.8, ResourceStrings.Get(20444));
            IndicatorSeries highAverage = averages.VIDYA(contracts, newHigh, miN, 0.8, ResourceStrings.Get(20490));

            // Each series is added to the result, then removed from its source container so that
            // it belongs to the result alone.
            result.AddSeries(closeAverage.GetSeries(ResourceStrings.Get(20404)));
            result.AddSeries(lowAverage.GetSeries(ResourceStrings.Get(20444)));
            result.AddSeries(highAverage.GetSeries(ResourceStrings.Get(20490)));

            closeAverage.RemoveSeries(ResourceStrings.Get(20404));
            lowAverage.RemoveSeries(ResourceStrings.Get(20444));
            highAverage.RemoveSeries(ResourceStrings.Get(20490));

            // VIDYA moves the shared cursor, so it is put back on the first bar before returning.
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
        public IndicatorSeries BuildTrendSignals(BarCursor contracts, IndicatorSeries mavaArray, int length)
        {
            MovingAverageCalculator averages = new MovingAverageCalculator();
            IndicatorSeries result = new IndicatorSeries();

            int count = contracts.RecordCount();
            // A length below 1 falls back to 100.
            if (length < 1) length = 100;

            int bar;

            TimeSeries upper = new TimeSeries(count, ResourceStrings.Get(20536));
            TimeSeries lower = new TimeSeries(count, ResourceStrings.Get(20564));
            TimeSeries highs = mavaArray.GetSeries(ResourceStrings.Get(20584));
            TimeSeries lows = mavaArray.GetSeries(ResourceStrings.Get(20596));
            TimeSeries signal = new TimeSeries(count, ResourceStrings.Get(20606));
            TimeSeries high4 = new TimeSeries(count, ResourceStrings.Get(20614));
            TimeSeries high3 = new TimeSeries(count, ResourceStrings.Get(20630));
            TimeSeries high2 = new TimeSeries(count, ResourceStrings.Get(20646));
            TimeSeries high1 = new TimeSeries(count, ResourceStrings.Get(20662));
            TimeSeries low4 = new TimeSeries(count, ResourceStrings.Get(20678));
            TimeSeries low3 = new TimeSeries(count, ResourceStrings.Get(20692));
            TimeSeries low2 = new TimeSeries(count, ResourceStrings.Get(20706));
            TimeSeries low1 = new TimeSeries(count, ResourceStrings.Get(20720));

            // Copies of the highs and lows shifted back by one to four bars; the loop starts at 5
            // so bar - 4 is never below 1.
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

            // The sum of high and low is divided by 3 here, not 2; the result is then averaged
            // over length bars.
            for (bar = 1; bar < count + 1; bar++)
                upper.Value(bar, (highs.ValueEx(bar) + lows.ValueEx(bar)) / 3);

            IndicatorSeries average = averages.SimpleMovingAverage(contracts, upper, length, ResourceStrings.Get(20536));
            upper = average.GetSeries(ResourceStrings.Get(20536));
            average.RemoveSeries(ResourceStrings.Get(20536));
            average = averages.SimpleMovingAverage(contracts, lower, length, ResourceStrings.Get(20734));
            lower = average.GetSeries(ResourceStrings.Get(20734));
            average.RemoveSeries(ResourceStrings.Get(20734));

            for (bar = 1; bar < count + 1; bar++)
            {
                // Each band is set to the high or low two bars back, offset by its averaged value.
                upper.Value(bar, high2.ValueEx(bar) + upper.ValueEx(bar));
                lower.Value(bar, low2.ValueEx(bar) - lower.ValueEx(bar));
            }
            for (bar = 2; bar < count + 1; bar++)
            {
                // A swing high is when the bar two back is above the two bars before it and not
                // below the two bars after it.
                if (high2.Value(bar) > high4.Value(bar) && high2.Value(bar) > high3.Value(bar) && high2.Value(bar) >= high1.Value(bar) && high2.Value(bar) >= highs.Value(bar))
                    signal.Value(bar, upper.Value(bar).Value);
                else
                    signal.Value(bar, 0);

                // The low test runs only when no high was found, so one bar never carries both
                // kinds of swing.
                if (signal.Value(bar) == 0)
                {
                    if (low2.Value(bar) < low4.Value(bar) && low2.Value(bar) < low3.Value(bar) && low2.Value(bar) <= low1.Value(bar) && low2.Value(bar) <= lows.Value(bar))
                        signal.Value(bar, lower.Value(bar));
                    else
                        signal.Value(bar, 0);
                }

                // A band takes the swing value on a signal bar; otherwise it carries the previous
                // bar's level forward, which is why the loop starts at bar 2.
                if (upper.Value(bar) == signal.Value(bar))
                    upper.Value(bar, high2.Value(bar));
                else
                    upper.Value(bar, upper.Value(bar - 1));
                if (lower.Value(bar) == signal.Value(bar))
                    lower.Value(bar, low2.Value(bar));
                else
                    lower.Value(bar, lower.Value(bar - 1));

            }

            // Zero levels are cleared to null so they are not drawn.
            for (bar = 2; bar < count + 1; bar++)
            {
                if (lower.Value(bar) == 0)
                    lower.Value(bar, null);
                if (upper.Value(bar) == 0)
                    upper.Value(bar, null);
            }

            result.AddSeries(upper);
            result.AddSeries(lower);

            return result;
        }

        /// <summary>
        /// Prime number bands
        /// </summary>
        /// <param name="si"></param>
        /// <param name="upperSource"></param>
        /// <param name="lowerSource"></param>
        /// <returns></returns>
        public IndicatorSeries BuildPrimeBoundaries(BarCursor si, TimeSeries upperSource, TimeSeries lowerSource)
        {
            // For each bar, finds the nearest prime at or below the low source and the first prime
            // at or above the high source.
            IndicatorSeries result = new IndicatorSeries();
            int count = si.RecordCount();
            TimeSeries upperPrimes = new TimeSeries(count, ResourceStrings.Get(20760));
            TimeSeries lowerPrimes = new TimeSeries(count, ResourceStrings.Get(20794));
            int bar;
            PrimeNumberHelper primes = new PrimeNumberHelper();

            long upperPrime = 0;
            long lowerPrime = 0;

            for (bar = 1; !(bar == count + 1); bar++)
            {
                long start = (long)lowerSource.Value(bar).Value;
                // Values below 10 are multiplied by 10 before the search, so 7 searches from 70.
                if (start < 10) start *= 10;
                long candidate = start;
                // When no prime is found, the value from the previous bar is kept; it starts at 0.
                for (; candidate > 1; candidate--)
                {
                    if (PrimeNumberHelper.IsPrime(candidate))
                    {
                        lowerPrime = candidate;
                        break;
                    }
                }
                lowerPrimes.Value(bar, lowerPrime);
                start = (long)upperSource.Value(bar).Value;
                if (start < 10) start *= 10;
                candidate = start;
                // The upward search stops before twice the start, so a start of 14 checks 14
                // through 27.
                for (; candidate < start * 2; candidate++)
                {
                    if (PrimeNumberHelper.IsPrime(candidate))
                    {
                        upperPrime = candidate;
                        break;
                    }
                }
                upperPrimes.Value(bar, upperPrime);
            }

            result.AddSeries(upperPrimes);
            result.AddSeries(lowerPrimes);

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
        public IndicatorSeries BuildVolatilityBands(BarCursor contracts, IndicatorSeries bars, int length, double mult, JalvaDor.IndicatorType indic, string str)
        {
            // The centre is a moving average of the named bar series, and the bands sit mult times
            // the averaged true range from it. A centre of 100 with an average range of 2 and mult
            // 1.5 gives 103 and 97.
            IndicatorSeries result = new IndicatorSeries();
            // The bar count comes from the named series in bars, not from the cursor.
            int count = bars.GetSeries(ResourceStrings.Get(20834)).RecordCount(), bar;
            TimeSeries upperBand = new TimeSeries();
            upperBand.Initialize(count, str + ResourceStrings.Get(20848));
            TimeSeries lowerBand = new TimeSeries();
            lowerBand.Initialize(count, str + ResourceStrings.Get(20860));
            ChannelBuilder channels = new ChannelBuilder();
            TimeSeries range = channels.TrueRange(contracts, bars, ResourceStrings.Get(20878)).GetSeries(ResourceStrings.Get(20878));
            MovingAverageCalculator averages = new MovingAverageCalculator();
            TimeSeries averageRange = averages.SimpleMovingAverage(contracts, range, length, ResourceStrings.Get(20878)).GetSeries(ResourceStrings.Get(20878));
            TimeSeries center = averages.MovingAverage(contracts, bars.GetSeries(ResourceStrings.Get(20834)), length, indic, str + ResourceStrings.Get(20888)).GetSeries(str + ResourceStrings.Get(20888));

            for (bar = 1; bar < count + 1; bar++)
            {
                double offset = mult * averageRange.ValueEx(bar);
                upperBand.SetValue(bar, center.Value(bar) + offset);
                lowerBand.SetValue(bar, center.Value(bar) - offset);
            }

            // Series are added in upper, centre, lower order.
            result.AddSeries(upperBand);
            result.AddSeries(center);
            result.AddSeries(lowerBand);

            return result;
        }
    }
}
