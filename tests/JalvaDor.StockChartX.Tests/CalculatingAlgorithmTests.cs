using System;
using System.Collections.Generic;
using System.Linq;
using JalvaDor.CalculatingAlgorithms;
using JalvaDor.CalculatingAlgorithms.Indicators;
using JalvaDor.CalculatingAlgorithms.MovingAverages;
using Xunit;

namespace JalvaDor.Tests
{
    public class CalculatingAlgorithmTests
    {
        /// <summary>
        /// A bare ISeriesDataAccess for the algorithms that take one. Only the indexer, RecordCount
        /// and Values carry data. The other members return null, default or NaN, and HasValue is
        /// always false.
        /// </summary>
        private sealed class Bars : ISeriesDataAccess
        {
            /// <summary>
            /// Public so that a test can append or change bars after Calculate and then call
            /// Update.
            /// </summary>
            public readonly List<double> V;
            public Bars(params double[] values) { V = values.ToList(); }
            public double this[int recordIndex] { get { return V[recordIndex]; } }
            public int RecordCount { get { return V.Count; } }
            public IList<double> Values { get { return V; } }
            public IList<DateTime> TimeStamps { get { return null; } }
            public DateTime LastValidTimeStamp { get { return default(DateTime); } }
            public DateTime GetTimeStamp(int recordIndex) { return default(DateTime); }
            public string GetPeriodID(DateTime date) { return null; }
            public IList<double> GetValuesBeforeIndex(int beforeIndex, int count, bool allowNullValue = false) { return null; }
            public bool HasValue(DateTime timeSpan) { return false; }
            public bool HasValue(int recordIndex) { return false; }
            public ChartDataPoint GetDataPoint(DateTime date) { return null; }
            public double GetValue(DateTime date) { return double.NaN; }
        }

        private static void Equal(IEnumerable<double> expected, IEnumerable<double> actual)
        {
            // a.Equals(b) makes NaN match NaN, which == does not, and the HiLoActivator
            // expectations need that. Other values match within 1e-9.
            Assert.Equal(expected.ToArray(), actual.ToArray(), (a, b) => a.Equals(b) || Math.Abs(a - b) < 1e-9);
        }

        // Source 2, 4, 6, 10 is calculated, then 2 is appended and updated.
        // Simple 3: 12/3, 20/3, 18/3. Weighted 4: (2+8+18+40)/10, (4+12+30+8)/10.
        // Exponential 3 (factor 0.5, seed 4): 10*.5+4*.5 = 7, 2*.5+7*.5 = 4.5.
        // Damped 3 (seed 4): (4*2+10)/3 = 6, (6*2+2)/3.
        // Triangular 4: simple 2 of simple 2 (3, 5, 8, 6 -> 4, 6.5, 7), read from its start.
        [Theory]
        [InlineData(MovingAverageType.Simple, 3, new[] { 4, 20 / 3d, 6 })]
        [InlineData(MovingAverageType.Weighted, 4, new[] { 6.8, 5.4 })]
        [InlineData(MovingAverageType.Exponential, 3, new[] { 4, 7, 4.5 })]
        [InlineData(MovingAverageType.Damped, 3, new[] { 4, 6, 14 / 3d })]
        [InlineData(MovingAverageType.Triangular, 4, new[] { 4, 6.5 })]
        public void MovingAverageFromFactory(MovingAverageType type, int periods, double[] expected)
        {
            var source = new List<double> { 2, 4, 6, 10 };
            var average = MovingAverageFactory.Create(type, periods);
            // The algorithm keeps the list itself, so values added to source after Calculate are
            // what Update picks up.
            average.SetSource(source);
            average.Calculate();
            source.Add(2);
            average.Update();
            Equal(expected, average);
        }

        // Periods 3 over 2, 4, 6 seed 4; the last bar changed to 9 seeds (2 + 4 + 9) / 3 = 5.
        [Theory]
        [InlineData(MovingAverageType.Exponential)]
        [InlineData(MovingAverageType.Damped)]
        public void SeedBarUpdatedInPlaceSeedsAgain(MovingAverageType type)
        {
            var source = new List<double> { 2, 4, 6 };
            var average = MovingAverageFactory.Create(type, 3);
            average.SetSource(source);
            average.Calculate();
            source[2] = 9;
            average.Update();
            Equal(new[] { 5d }, average);
        }

        [Fact]
        public void TooFewValuesGiveNoResultUntilUpdateHasEnough()
        {
            var source = new List<double> { 1, 2 };
            var average = new SimpleMovingAverage(3);
            average.SetSource(source);
            average.Calculate();
            // With fewer values than periods, Calculate leaves no output and Status stays Reseted.
            Assert.False(average.IsCalculated);
            Assert.Equal(CalculationStatus.Reseted, average.Status);
            source.Add(3);
            average.Update();
            Equal(new[] { 2d }, average);
        }

        [Fact]
        public void ValueUpdatedInPlaceRecalculatesLastAndReportsIt()
        {
            var source = new List<double> { 1, 3, 5 };
            var average = new SimpleMovingAverage(2);
            average.SetSource(source);
            average.Calculate();
            var changes = new List<UpdateItemEventArgs>();
            average.ValueUpdated += changes.Add;
            source[2] = 9;
            average.Update();
            // (3 + 9) / 2 replaces (3 + 5) / 2 at index 1.
            Equal(new[] { 2d, 6 }, average);
            var change = Assert.Single(changes);
            // The reported index counts output values, not source values. With periods 2, source
            // index 2 is output index 1. PreviousValue is the replaced 4.
            Assert.Equal((ChangeType.Updated, 1, 6d, 4d), (change.ChangeType, change.Index, change.NewValue, change.PreviousValue));
        }

        [Fact]
        public void PeriodChangeOrShorterSourceRecalculates()
        {
            var source = new List<double> { 1, 3, 5, 7 };
            var average = new SimpleMovingAverage(2);
            average.SetSource(source);
            average.Calculate();
            // Changing Periods makes the next Update recalculate everything: (1+3+5)/3 = 3 and
            // (3+5+7)/3 = 5. A source shorter than before does the same.
            average.Periods = 3;
            average.Update();
            Equal(new[] { 3d, 5 }, average);
            source.RemoveAt(3);
            average.Update();
            Equal(new[] { 3d }, average);
        }

        [Fact]
        public void StandardDeviation()
        {
            // Windows of 4: 1, 1, 3, 3 (mean 2, deviations 1) and 1, 3, 3, 5 (mean 3, squares 4+0+0+4).
            var source = new List<double> { 1, 1, 3, 3 };
            var deviation = new StandardDeviation { MovingAverageType = MovingAverageType.Simple, Periods = 4 };
            deviation.SetSource(source);
            deviation.Calculate();
            source.Add(5);
            deviation.Update();
            // The squares are divided by Periods, not Periods - 1: sqrt(8 / 4) = sqrt(2).
            Equal(new[] { 1, Math.Sqrt(2) }, deviation);
        }

        [Fact]
        public void BollingerBands()
        {
            // Periods 2: means 3 and 7, deviations 1 and 3, times 2 around the mean.
            var source = new List<double> { 2, 4 };
            // Only Periods is set, so the band width of two deviations comes from the default.
            // Deviations divide by Periods, so 2 and 4 give 1.
            var bands = new BollingerBands { Periods = 2 };
            bands.SetSource(source);
            bands.Calculate();
            source.Add(10);
            bands.Update();
            Equal(new[] { 3d, 7 }, bands);
            Equal(new[] { 5d, 13 }, bands.UpperBand);
            Equal(new[] { 1d, 1 }, bands.LowerBand);
        }

        [Fact]
        public void BollingerBandwidth()
        {
            // Bands as above: (5 - 1) / 3 and (13 - 1) / 7.
            var source = new List<double> { 2, 4 };
            var width = new BollingerBandwidth { Periods = 2 };
            width.SetSource(source);
            width.Calculate();
            source.Add(10);
            width.Update();
            Equal(new[] { 4 / 3d, 12 / 7d }, width);
        }

        // Periods 4 on 1, 1, 3, 3, 1: both windows have mean 2 and deviation 1, so bands 0..4;
        // prices 3 and 1 sit at 3/4 and 1/4, or 2*3/4-1 and 2*1/4-1 when symmetric.
        [Theory]
        [InlineData(false, 0.75, 0.25)]
        [InlineData(true, 0.5, -0.5)]
        public void BollingerPercent(bool symmetric, double first, double second)
        {
            var source = new List<double> { 1, 1, 3, 3 };
            var percent = new CalculatingAlgorithms.Indicators.BollingerPercent { Periods = 4, IsSymmetric = symmetric };
            percent.SetSource(source);
            percent.Calculate();
            source.Add(1);
            percent.Update();
            Equal(new[] { first, second }, percent);
        }

        [Fact]
        public void TrueRangeInPercentOfClose()
        {
            // Ranges max(H-L, |H-prevC|, |L-prevC|): 3, 4, 5 over closes 12, 9, 11.
            var close = new List<double> { 10, 12, 9, 11 };
            // Each value is the true range as a percent of that bar's close: 3 / 12 * 100 = 25.
            // The first bar has no previous close, so four bars give three values.
            var trueRange = new TrueRange { CalculationMode = PercentageOrAbsolute.Percentage };
            trueRange.SetSource(close);
            trueRange.HighValueSource.SetSource(new List<double> { 11, 13, 12, 14 });
            trueRange.LowValueSource.SetSource(new List<double> { 9, 10, 8, 10 });
            trueRange.Calculate();
            Equal(new[] { 25, 400 / 9d, 500 / 11d }, trueRange);
        }

        [Fact]
        public void AverageTrueRange()
        {
            // True ranges 3, 4, 5 (see above), simple average of 2.
            var close = new Bars(10, 12, 9);
            var high = new Bars(11, 13, 12);
            var low = new Bars(9, 10, 8);
            var atr = new AverageTrueRangeAlgorithm();
            // The arguments go as close, low, high, then periods.
            atr.SetConfig(close, low, high, 2);
            atr.Calculate();
            close.V.Add(11);
            high.V.Add(14);
            low.V.Add(10);
            atr.Update();
            Equal(new[] { 3.5, 4.5 }, atr);
        }

        [Fact]
        public void TrueStrengthIndex()
        {
            // Momentum 2, -1, 4 and 2, 1, 4 absolute; simple 2 then simple 1:
            // 0.5, 1.5 over 1.5, 2.5. The update changes the last momentum to 2: 0.5 over 1.5.
            var values = new List<double> { 1, 3, 2, 6 };
            var tsi = new TrueStrengthIndex();
            var first = new SimpleMovingAverage(2);
            var second = new SimpleMovingAverage(1);
            // false calculates from scratch. true updates and continues with the same two average
            // instances, which is why they are passed again.
            Equal(new[] { 100 / 3d, 60 }, tsi.CalculateTSI(false, values, 2, 1, first, second));
            values[3] = 4;
            Equal(new[] { 100 / 3d, 100 / 3d }, tsi.CalculateTSI(true, values, 2, 1, first, second));
        }

        [Fact]
        public void ElderRay()
        {
            // Exponential 2 of 2, 4, 6: seed 3, then 6*2/3 + 3/3 = 5; highs 5, 8 and lows 3, 4 minus it.
            var close = new List<double> { 2, 4 };
            var elder = new CalculatingAlgorithms.Indicators.ElderRay();
            // High and low already hold the third bar, but it is used only once close has it too.
            elder.SetSources(close, new List<double> { 3, 5, 8 }, new List<double> { 1, 3, 4 });
            elder.Periods = 2;
            elder.Calculate();
            close.Add(6);
            elder.Update();
            Equal(new[] { 2d, 3 }, elder.BullForce);
            Equal(new[] { 0d, -1 }, elder.BearForce);
        }

        // Highs 10, 12, 14, 11 and lows 8, 10, 12, 7, simple 2: high averages 11, 13, 12.5, low
        // averages 9, 11, 9.5. Real time compares each bar with its own averages, otherwise with
        // the previous bar's; the larger breach picks the line.
        [Theory]
        [InlineData(true, new[] { double.NaN, double.NaN, double.NaN, 12.5 }, new[] { double.NaN, 9, 11, double.NaN })]
        [InlineData(false, new[] { double.NaN, double.NaN, double.NaN, 13 }, new[] { double.NaN, double.NaN, 9, double.NaN })]
        public void HiLoActivator(bool realTime, double[] expectedHigh, double[] expectedLow)
        {
            IList<double> high, low;
            // The outputs are aligned with the input bars, and NaN marks a bar without that line.
            // No bar has both lines.
            new CalculatingAlgorithms.Indicators.HiLoActivator().CalculateHiLo(false, realTime, 2, new Bars(10, 12, 14, 11), new Bars(8, 10, 12, 7),
                new SimpleMovingAverage(2), new SimpleMovingAverage(2), 2, out high, out low);
            Equal(expectedHigh, high);
            Equal(expectedLow, low);
        }

        [Fact]
        public void ChaikinMoneyFlow()
        {
            // ((C-L) - (H-C)) / (H-L): 0 for close 12 in 10..14, 0.5 for 13, 1 after the update to 14.
            var close = new Bars(12, 13);
            var multiplier = new ChaikinMoneyFlowMultiplier();
            multiplier.SetSource(close, new Bars(10, 10), new Bars(14, 14));
            multiplier.Calculate();
            var volume = new ChaikinMoneyFlowVolume();
            volume.SetSource(multiplier, new Bars(1000, 2000));
            volume.Calculate();
            Equal(new[] { 0d, 1000 }, volume);
            close.V[1] = 14;
            // The multiplier is updated first, since the volume is built on its output.
            multiplier.Update();
            volume.Update();
            Equal(new[] { 0d, 2000 }, volume);
        }

        [Fact]
        public void PositiveAndNegativeVolumeIndex()
        {
            // Both start at the first volume; +10% on rising volume moves the positive index,
            // -10% on falling volume moves the negative one.
            var close = new Bars(100, 110);
            var volume = new Bars(1000, 1200);
            var positive = new PositiveVolumeIndexAlgorithm();
            var negative = new NegativeVolumeIndexAlgorithm();
            positive.SetSource(close, volume);
            negative.SetSource(close, volume);
            positive.Calculate();
            negative.Calculate();
            close.V.Add(99);
            volume.V.Add(900);
            positive.Update();
            negative.Update();
            // The third bar's volume falls, so the positive index keeps 1100 while the negative
            // one takes the -10%.
            Equal(new[] { 1000d, 1100, 1100 }, positive);
            Equal(new[] { 1000d, 1000, 900 }, negative);
        }

        [Fact]
        public void Returns()
        {
            var source = new List<double> { 100, 110 };
            var returns = new ReturnCalculationAlgorithm();
            returns.SetSource(source);
            returns.Calculate();
            source.Add(99);
            returns.Update();
            // Each value is the natural logarithm of a close over the one before: ln(110 / 100)
            // and ln(99 / 110). The first bar gives no value.
            Equal(new[] { Math.Log(1.1), Math.Log(0.9) }, returns);
        }

        [Fact]
        public void PriceRange()
        {
            var high = new Bars(105.5);
            var low = new Bars(101.25);
            var range = new PriceRange();
            range.SetSource(high, low);
            range.Calculate();
            high.V.Add(12);
            low.V.Add(10);
            range.Update();
            // High minus low per bar, with no previous bar needed: 105.5 - 101.25 = 4.25 and 12 -
            // 10 = 2.
            Equal(new[] { 4.25, 2 }, range);
        }

        [Fact]
        public void VarianceAndCovariance()
        {
            // Day-on-day percentages: A 110, 90, 110 and B 110, 120, 90. Windows of 2:
            // B deviations +-5 give variance 25; A +-10 against B -+5 give covariance -50,
            // then A -+10 against B +-15 give -150.
            var days = Enumerable.Range(1, 4).Select(d => new DateTime(2024, 1, d)).ToArray();
            var variance = new Variance(2);
            var covariance = new Covariance(2);
            double[] a = { 100, 110, 99, 108.9 }, b = { 50, 55, 66, 59.4 };
            // Both series are keyed by date. Two percentages need three prices, so the first
            // result falls on the third day.
            for (var i = 0; i < 3; i++)
            {
                variance.SeriesA[days[i]] = covariance.SeriesA[days[i]] = a[i];
                variance.SeriesB[days[i]] = covariance.SeriesB[days[i]] = b[i];
            }
            variance.Calculate();
            covariance.Calculate();
            covariance.SeriesA[days[3]] = a[3];
            covariance.SeriesB[days[3]] = b[3];
            // Only the covariance gets the fourth day, so the variance stays at its single result.
            covariance.Update(days[3]);
            // The variance divides by the window size. B at 110 and 120 deviates by 5 each, so (25
            // + 25) / 2 = 25.
            Equal(new[] { 25d }, variance.Result.Values);
            Assert.Equal(days[2], variance.Result.Keys.Single());
            Equal(new[] { -50d, -150 }, covariance.Result.Values);
        }

        [Fact]
        public void GeneralizedDEMA()
        {
            // Simple 2: 3, 5, 8, 6 and of that 4, 6.5, 7; each value is 1.25 of the first at the
            // same bar minus 0.25 of the second: 1.25*5-0.25*4, 1.25*8-0.25*6.5, 1.25*6-0.25*7.
            var source = new List<double> { 2, 4, 6, 10 };
            // The arguments are periods 2, factor 0.25 and a simple average. Output starts at the
            // first bar where the second average has a value.
            var dema = new CalculatingAlgorithms.Indicators.GeneralizedDEMA(2, 0.25, MovingAverageType.Simple);
            dema.SetSourceGD(source);
            dema.UpdateValues();
            source.Add(2);
            dema.UpdateValues(true);
            Equal(new[] { 5.25, 8.375, 5.75 }, dema.CalculatedValues);
        }

        [Fact]
        public void T3MovingAverage()
        {
            // On the line x = t, a simple 2 lags 0.5 and its second pass 1, so each stage with
            // factor 0.7 lags 1.7*0.5 - 0.7*1 = 0.15; three stages give t - 0.45 from bar 6 on.
            var source = new Bars(0, 1, 2, 3, 4, 5, 6, 7);
            var t3 = new T3MovingAverageAlgorithm(2, MovingAverageType.Simple);
            t3.SetSourceT3(source);
            t3.Calculate();
            source.V.Add(8);
            t3.Update();
            // The three values belong to bars 6, 7 and 8, for example 6 - 0.45 = 5.55.
            Equal(new[] { 5.55, 6.55, 7.55 }, t3);
        }

        [Fact]
        public void UltimateOscillator()
        {
            // Buying pressure C - min(L, prevC): 2, 1, 2, 2; true range 3, 2, 3, 3. Averages over
            // 1, 2, 3 bars at bar 3: 2/3, 3/5, 5/8; at bar 4: 2/3, 4/6, 5/8;
            // 100 * (4*a1 + 2*a2 + a3) / 7 = 100*77/120 and 100*37/56.
            var close = new List<double> { 10, 12, 11, 13 };
            var high = new List<double> { 11, 13, 12, 14 };
            var low = new List<double> { 9, 10, 10, 11 };
            var oscillator = new UltimateOscillatorAlgorithm();
            oscillator.SetSource(close);
            // Each input is wired separately, and the true range has its own close, high and low.
            // Every source is a list the test extends later.
            oscillator.CloseValueSource.SetSource(close);
            oscillator.HighValueSource.SetSource(high);
            oscillator.LowValueSource.SetSource(low);
            oscillator.TrueRangeSource.SetSource(close);
            oscillator.TrueRangeSource.HighValueSource.SetSource(high);
            oscillator.TrueRangeSource.LowValueSource.SetSource(low);
            // The weights 4, 2 and 1 go to the averages in this order of periods.
            oscillator.SetPeriods(1, 2, 3);
            oscillator.Calculate();
            close.Add(12);
            high.Add(13);
            low.Add(10);
            oscillator.Update();
            Equal(new[] { 7700 / 120d, 3700 / 56d }, oscillator);
        }
    }
}
