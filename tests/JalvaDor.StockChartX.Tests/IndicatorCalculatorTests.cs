/*
 * Checks the calculation library's studies against values worked out by hand on tables of three to
 * five bars. Series fills a DataSeries record by record, Bars puts high, low, close and, when
 * given, volume columns under the library's keys, and At reads one cell back. Each test builds a
 * MarketDataCursor sized to its bar count, runs one study and compares cells with the numbers
 * traced in its comments. Most comparisons allow nine decimal places, because sums such as 4.8 or
 * 200/3 come out of floating-point arithmetic. The last two tests cover an empty table and too few
 * bars for the period.
 */
using System.Linq;
using DataTables;
using MovingAverages;
using StringResources;
using Xunit;
using Bands = Indicators.IndicatorFactory;
using Calculator = Indicators.IndicatorCalculator;
using Studies = TechnicalAnalysis.Indicators;

namespace JalvaDor.Tests
{
    // The calculation library on small bar tables. Records are 1-based; a table's columns are
    // named by the library's own keys (High 23920, Low 23932, Close 24170, Volume 24450).
    public class IndicatorCalculatorTests
    {
        /// <summary>
        /// The column names come only from the library's lookup, so the tests compare names the
        /// library itself produced and never spell one out.
        /// </summary>
        private static string Key(int id) => StringLookup.P3oGDq1uTd(id);

        /// <summary>
        /// Builds a series of the given name holding one record per value.
        /// </summary>
        private static DataSeries Series(string name, params double[] values)
        {
            var series = new DataSeries(values.Length, name);
            // Records are 1-based, so value i goes into record i + 1 and the first value is record
            // 1.
            for (int i = 0; i < values.Length; i++)
                series.Value(i + 1, values[i]);
            return series;
        }

        /// <summary>
        /// Each column goes in under its own key. A study finds its input by that name, not by its
        /// position in the table.
        /// </summary>
        private static DataTable Bars(double[] high, double[] low, double[] close, double[] volume = null)
        {
            var table = new DataTable();
            table.AddColumn(Series(Key(23920), high));
            table.AddColumn(Series(Key(23932), low));
            table.AddColumn(Series(Key(24170), close));
            // Only the money-flow tests pass volumes; the other studies read no volume column, so
            // the table leaves it out.
            if (volume != null)
                table.AddColumn(Series(Key(24450), volume));
            return table;
        }

        // H 10 12 13 12, L 8 9 11 7, C 9 11 12 11
        private static DataTable FourBars() => Bars(new double[] { 10, 12, 13, 12 }, new double[] { 8, 9, 11, 7 }, new double[] { 9, 11, 12, 11 });

        /// <summary>
        /// Takes .Value of the nullable cell, so an empty cell throws and fails the test. Tests
        /// that expect no value read the cell with table.Value instead.
        /// </summary>
        private static double At(DataTable table, string column, int record) => table.Value(column, record).Value;

        [Fact]
        public void ParabolicSarClimbsWithTheTrendAndFlipsOnAPenetration()
        {
            // Five bars and a cursor of five. The trace below starts the SAR at 0.1 times the
            // first high.
            var table = new Calculator().CalculateParabolicSar(new MarketDataCursor(5), Series("H", 10, 11, 12, 11, 9), Series("L", 8, 9, 10, 4, 3), 0.1, 0.2, "SAR");
            // 0.1*10 = 1; 1 + 0.2*(11 - 1) = 3; 3 + 0.2*(12 - 3) = 4.8; low 4 <= 4.8 flips short:
            // 12 + 0.1*(4 - 12) = 11.2, raised to the previous high 12; 12 + 0.2*(3 - 12) = 10.2, raised to 11.
            double[] sar = { 1, 3, 4.8, 12, 11 }, trend = { 1, 1, 1, -1, -1 };
            for (int i = 0; i < 5; i++)
            {
                // The SAR values are derived by repeated multiplication, so they are compared to
                // nine decimals.
                Assert.Equal(sar[i], At(table, "SAR", i + 1), 9);
                // The trend column must read +1 through bar 3 and -1 from the bar where the low 4
                // reaches the SAR 4.8.
                Assert.Equal(trend[i], At(table, Key(6136), i + 1));
            }
        }

        [Fact]
        public void AdxSmoothsDirectionalMovementByWilder()
        {
            // Period 2 on the four bars of FourBars, so Wilder smoothing moves halfway from the
            // previous value to each new one.
            var table = new Calculator().CalculateTrendStrength(new MarketDataCursor(4), FourBars(), 2);
            // True ranges 3, 2, 5 smooth (halfway each bar from 0) to 1.5, 1.75, 3.375; +DM 2, 1, 0 to
            // 1, 1, 0.5; -DM 0, 0, 4 to 0, 0, 2. +DI = floor(100 * 1 / 1.5) = 66, then 57, 14; -DI(4) = 59.
            Assert.Equal(66, At(table, Key(25172), 2));
            // +DI(4) = floor(100 * 0.5 / 3.375) = floor(14.81) = 14.
            Assert.Equal(14, At(table, Key(25172), 4));
            // -DI(4) = floor(100 * 2 / 3.375) = floor(59.26) = 59.
            Assert.Equal(59, At(table, Key(25162), 4));
            // DX = floor(100 * |+DI - -DI| / sum): 100, 100, floor(100 * 45 / 73) = 61;
            // ADX(3) = floor((0 + 100) / 2 + 0.5) = 50, ADX(4) = floor((50 + 61) / 2 + 0.5) = 56.
            Assert.Equal(61, At(table, Key(25214), 4));
            Assert.Equal(50, At(table, Key(25222), 3));
            Assert.Equal(56, At(table, Key(25222), 4));
        }

        [Fact]
        public void StochasticKdjAndWilliamsRMeasureTheCloseInTheWindow()
        {
            var cursor = new MarketDataCursor(4);
            // One cursor serves all three studies, since each runs on the same four bars.
            var slow = new Calculator().CalculateSlowStochastic(cursor, FourBars(), 2, 1, 2, IndicatorType.SimpleMovingAverage);
            // %K(3): bars 2-3, (12 - 9) / (13 - 9) = 75; %K(4): bars 3-4, (11 - 7) / (13 - 7) = 66.67;
            // %D(4) = their mean.
            Assert.Equal(75, At(slow, Key(24578), 3), 9);
            // (11 - 7) / (13 - 7) * 100 = 200/3, kept as a fraction so the nine-decimal comparison
            // is exact.
            Assert.Equal(200.0 / 3, At(slow, Key(24578), 4), 9);
            Assert.Equal((75 + 200.0 / 3) / 2, At(slow, Key(24612), 4), 9);
            // KDJ with m = n = 3: K and D hold 50 / 3 until a raw value; K(3) = (75 + 2 * 50 / 3) / 3.
            var kdj = new Calculator().ComputeSmoothedStochastic(cursor, FourBars(), 2, 3, 3);
            Assert.Equal((75 + 100.0 / 3) / 3, At(kdj, Key(25438), 3), 9);
            // %R(3) over bars 2-3: (13 - 12) / (13 - 9) * -100; bar 4's low 7 lies outside that window.
            var williams = new Calculator().CalculateWilliamsPercentR(cursor, FourBars(), 2, "R");
            Assert.Equal(-25, At(williams, "R", 3), 9);
        }

        [Fact]
        public void MacdAndPercentOscillatorCompareAFastAndASlowAverage()
        {
            var cursor = new MarketDataCursor(4);
            var close = Series("C", 10, 12, 11, 14);
            // With a fast period of 1, the fast average is the close itself, which keeps the trace
            // short.
            var macd = new Calculator().ComputeSmoothedDifference(cursor, close, 3, 3, 1, "MACD");
            // EMA1 = close; EMA3 (k = 0.5) = 10, 11, 11, 12.5; MACD = 0, 1, 0, 1.5; signal (EMA3) = 0, 0.5, 0.25, 0.875.
            Assert.Equal(1.5, At(macd, "MACD", 4), 9);
            // The signal line is read from the second output column, under the name the library
            // gives it.
            Assert.Equal(0.875, At(macd, "MCDX_INDICATOR_OUTPUT_1", 4), 9);
            // (close - SMA3) / SMA3 * 100 at bar 4: SMA3 = 37/3, so 500/37.
            var ppo = new Calculator().CalculateSmoothedAverage(cursor, close, 1, 3, IndicatorType.SimpleMovingAverage);
            Assert.Equal(500.0 / 37, At(ppo, Key(20018), 4), 9);
            // BIAS divides by the same SMA3, so it gives 500/37 too.
            var bias = new Calculator().ComputePercentDeviation(cursor, close, 3, "BIAS");
            Assert.Equal(500.0 / 37, At(bias, "BIAS", 4), 9);
        }

        [Fact]
        public void RsiSmoothsGainsAndLossesByWilder()
        {
            // Period 2, so the first two changes (+1, -1) seed the averages and Wilder smoothing
            // starts at bar 4.
            var table = new Studies().RelativeStrengthIndex(new MarketDataCursor(5), Series("C", 10, 11, 10, 12, 11), 2, "RSI");
            // Seed over bars 2-3: gain 0.5, loss 0.5. Bar 4 (+2): gain (0.5 + 2) / 2 = 1.25, loss 0.25,
            // RSI = 100 - 100 / (1 + 5). Bar 5 (-1): gain 0.625, loss 0.625, RSI 50.
            Assert.Equal(100 - 100.0 / 6, At(table, "RSI", 4), 9);
            Assert.Equal(50, At(table, "RSI", 5), 9);
        }

        [Fact]
        public void MoneyFlowIndexWeighsTypicalPriceByVolume()
        {
            var bars = Bars(new double[] { 10, 12, 11, 13 }, new double[] { 8, 9, 8, 10 }, new double[] { 9, 12, 8, 13 }, new double[] { 100, 180, 100, 100 });
            // Period 2, so each money flow index sums the flows of the last two changes in typical
            // price.
            var table = new Studies().MoneyFlowIndex(new MarketDataCursor(4), bars, 2, "MFI");
            // Typical prices 9, 11, 9, 12. Bar 3: up 11 * 180 = 1980, down 9 * 100 = 900, 100 - 100 / 3.2.
            // Bar 4: down 900, up 1200, 100 - 100 / (1 + 4/3).
            Assert.Equal(68.75, At(table, "MFI", 3), 9);
            // 100 - 100 / (7/3) = 100 - 300/7 = 400/7.
            Assert.Equal(400.0 / 7, At(table, "MFI", 4), 9);
        }

        [Fact]
        public void ChaikinMoneyFlowWeighsVolumeByTheCloseLocation()
        {
            var bars = Bars(new double[] { 10, 12, 13, 12 }, new double[] { 8, 9, 11, 7 }, new double[] { 9, 11, 12, 11 }, new double[] { 100, 200, 300, 400 });
            // Period 2, so the flow at bar 4 covers bars 3 and 4 and their volumes 300 and 400.
            var table = new Studies().ChaikinMoneyFlow(new MarketDataCursor(4), bars, 2, "CMF");
            // Close location (C - L - (H - C)) / (H - L): bar 3 mid-range 0, bar 4 3/5; 0.6 * 400 / (300 + 400).
            Assert.Equal(240.0 / 700, At(table, "CMF", 4), 9);
        }

        [Fact]
        public void CommodityChannelIndexScalesTheMeanDeviation()
        {
            var close = new double[] { 10, 12, 11, 14, 13 };
            // Passing the closes as high, low and close makes the typical price equal to the
            // close.
            var table = new Studies().CommodityChannelIndex(new MarketDataCursor(5), Bars(close, close, close), 2, "CCI");
            // Typical = close; SMA2 from bar 3: 11.5, 12.5, 13.5. Bar 4: mean deviation over bars 3-4
            // (0.5 + 1.5) / 2 = 1, CCI = (14 - 12.5) / 0.015. Bar 5: (1.5 + 0.5) / 2 = 1, (13 - 13.5) / 0.015.
            Assert.Equal(0, At(table, "CCI", 3));
            // (14 - 12.5) / (0.015 * 1) = 100.
            Assert.Equal(100, At(table, "CCI", 4), 9);
            Assert.Equal(-100.0 / 3, At(table, "CCI", 5), 9);
        }

        [Fact]
        public void VolumeStudiesFollowTheCloseDirection()
        {
            var close = Series("C", 10, 11, 11, 9);
            var volume = Series("V", 100, 200, 300, 400);
            // No cursor-independent start: the first record has no earlier close to compare
            // against, so its cell stays empty.
            var obv = new Studies().OnBalanceVolume(new MarketDataCursor(4), close, volume, "OBV");
            // +200 on the rise, unchanged on the flat bar, -400 on the fall.
            Assert.Equal(new double?[] { null, 200, 200, -200 }, new[] { 1, 2, 3, 4 }.Select(i => obv.Value("OBV", i)));
            // Force index = (close - previous close) * volume: (9 - 11) * 400.
            var bars = new DataTable();
            // The force index table needs only close and volume, under the library's keys.
            // ElderForceIndex takes no cursor.
            bars.AddColumn(Series(Key(24170), 10, 11, 11, 9));
            bars.AddColumn(Series(Key(24450), 100, 200, 300, 400));
            Assert.Equal(-800, At(new Studies().ElderForceIndex(bars, "EFI"), "EFI", 4));
        }

        [Fact]
        public void MassIndexSumsTheRatioOfSingleToDoubleSmoothedRange()
        {
            var close = new double[] { 5, 5, 5, 5, 5 };
            // The close is flat; only the high-low range matters here, 2 on bar 1 and 4
            // afterwards.
            var bars = Bars(new double[] { 6, 7, 7, 7, 7 }, new double[] { 4, 3, 3, 3, 3 }, close);
            // Period 2, so the index at bar 4 sums the ratios of bars 3 and 4.
            var table = new Studies().MassIndex(new MarketDataCursor(5), bars, 2, "MI");
            // Ranges 2, 4, 4, 4: EMA9 (k = 0.2) 2, 2.4, 2.72, 2.976; its EMA9 2, 2.08, 2.208, 2.3616.
            Assert.Equal(2.72 / 2.208 + 2.976 / 2.3616, At(table, "MI", 4), 9);
        }

        [Fact]
        public void HistoricalVolatilityAnnualisesTheDeviationOfLogReturns()
        {
            // Closes alternate between 1 and 10, so each log10 return is +1 or -1.
            var table = new Studies().HistoricalVolatility(new MarketDataCursor(4), Series("C", 1, 10, 1, 10), 2, 4, 2, "HV");
            // log10 returns 1, -1, 1; over two bars their mean is 0 and RMS 1: 2 deviations * 1 * sqrt(4).
            Assert.Equal(4, At(table, "HV", 3), 9);
            // Bar 4's window holds the returns -1 and +1, the same pair as bar 3's in the other
            // order, so the value repeats.
            Assert.Equal(4, At(table, "HV", 4), 9);
        }

        [Fact]
        public void BollingerAndEnvelopeBandsSurroundTheAverage()
        {
            var cursor = new MarketDataCursor(4);
            var close = Series("C", 10, 12, 11, 13);
            // Period 2 with 2 deviations.
            var bollinger = new Bands().BuildDeviationEnvelope(cursor, close, 2, 2, IndicatorType.SimpleMovingAverage);
            // Bar 4: SMA2 = 12, RMS distance of 11 and 13 from it = 1, so 12 -+ 2 * 1.
            Assert.Equal(10, At(bollinger, Key(20198), 4), 9);
            // Upper band 12 + 2 * 1.
            Assert.Equal(14, At(bollinger, Key(20244), 4), 9);
            // A 10 percent envelope around the same SMA2 of 12 at bar 4.
            var envelope = new Bands().BuildPercentEnvelope(cursor, close, 2, IndicatorType.SimpleMovingAverage, 10);
            // 12 * 1.1 = 13.2.
            Assert.Equal(13.2, At(envelope, Key(20330), 4), 9);
            // 12 * 0.9 = 10.8.
            Assert.Equal(10.8, At(envelope, Key(20358), 4), 9);
        }

        // Closes 10, 12, 11, 13, value on bar 4.
        [Theory]
        [InlineData(IndicatorType.SimpleMovingAverage, 2, 12)]                   // (11 + 13) / 2
        [InlineData(IndicatorType.ExponentialMovingAverage, 2, 334.0 / 27)]      // k = 2/3 from 10: 34/3, 100/9, 334/27
        [InlineData(IndicatorType.WeightedMovingAverage, 2, 37.0 / 3)]           // (2 * 13 + 11) / 3
        [InlineData(IndicatorType.TriangularMovingAverage, 2, 12)]               // mean of the 1-bar means 11 and 13
        [InlineData(IndicatorType.TriangularMovingAverage, 3, 11.75)]            // mean of the 2-bar means 11.5 and 12
        [InlineData(IndicatorType.TimeSeriesMovingAverage, 3, 12.5)]             // line through 12, 11, 13: 11 + 0.5x at x = 3
        [InlineData(IndicatorType.WellesWilderSmoothing, 2, 10.75)]              // halfway from 0: 6, 8.5, 10.75
        public void MovingAverageOfEachKind(IndicatorType type, int periods, double expected)
        {
            // Every kind runs on the same four closes, so only the type and the period change
            // between cases.
            var table = new MovingAverageCalculator().MovingAverage(new MarketDataCursor(4), Series("C", 10, 12, 11, 13), periods, type, "MA");
            Assert.Equal(expected, At(table, "MA", 4), 9);
        }

        [Fact]
        public void EmptyTableGivesEmptyColumns()
        {
            // A cursor of zero over empty series exercises each study's handling of no records.
            var cursor = new MarketDataCursor(0);
            var empty = new DataSeries(0, "C");
            // The output column exists but holds zero records, rather than the call failing.
            Assert.Equal(0, new Studies().OnBalanceVolume(cursor, empty, empty, "OBV").GetColumn("OBV").RecordCount());
            Assert.Equal(0, new MovingAverageCalculator().ExponentialMovingAverage(cursor, empty, 3, "EMA").GetColumn("EMA").RecordCount());
            // Record 1 is read through Value, because At would throw on the empty cell the test
            // expects.
            Assert.Null(new Calculator().ComputeSmoothedDifference(cursor, empty, 3, 3, 1, "MACD").Value("MACD", 1));
        }

        [Fact]
        public void TooFewBarsGiveNoResult()
        {
            // Three bars, shorter than the period of 4 that the last two calls ask for.
            var cursor = new MarketDataCursor(3);
            var close = Series("C", 10, 12, 11);
            // The same series is passed as both high and low; the SAR table is still returned, but
            // its last index is -1.
            Assert.Equal(-1, new Calculator().CalculateParabolicSar(cursor, close, close, 0.02, 0.2, "SAR").GetLastIndex());
            // Asking for a period of 4 over three bars yields no table at all.
            Assert.Null(new Studies().MassIndex(cursor, Bars(new double[3], new double[3], new double[3]), 4, "MI"));
            Assert.Null(new Bands().BuildDeviationEnvelope(cursor, close, 4, 2, IndicatorType.SimpleMovingAverage));
        }
    }
}
