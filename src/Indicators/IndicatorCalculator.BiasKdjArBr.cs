/*
 * Computes a set of technical indicators over bar data held in 1-based DataSeries columns of a
 * DataTable. Each method reads its inputs, either a source series or columns named by StringLookup
 * codes. It sizes new series to the input's record count, fills them bar by bar in loops, and
 * returns them as columns of a DataTable. Several methods hand an intermediate series to
 * MovingAverageCalculator or to another IndicatorCalculator method for final smoothing, and fetch
 * that intermediate column back under the temporary name StringLookup.P3oGDq1uTd(24644).
 * ComputeSmoothedStochastic calls ComputeStochasticK first and appends its three lines to that
 * same table.
 */
namespace Indicators
{
    using DataTables;
    using MovingAverages;
    using StringLookup = StringResources.StringLookup;
    using System;
    using System.Runtime.CompilerServices;
    using TechnicalAnalysis;

    /// <summary>
    /// 公式函数实现类。
    /// </summary>
    internal partial class IndicatorCalculator
    {
        /// <summary>
        /// 函数：两个周期（14、11）计算结果之和，再按 10 周期平滑。
        /// </summary>
        /// <param name="cursor">序列上下文</param>
        /// <param name="source">表达式</param>
        /// <param name="name">结果序列名称</param>
        /// <returns>返回包含计算结果的“序列”。</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable ComputeCombinedOscillator(MarketDataCursor cursor, DataSeries source, string name)
        {
            DataTable result = new DataTable();
            int count = source.RecordCount();
            DataSeries combined = new DataSeries();
            combined.Initialize(count, name);
            GeneralIndicators math = new GeneralIndicators();
            // Both intermediate series come from RateOfChangeNamed, with periods 14 and 11, and
            // are read back from the returned tables under the same temporary lookup name.
            DataSeries first = RateOfChangeNamed(cursor, source, 14, StringLookup.P3oGDq1uTd(24644)).GetColumn(StringLookup.P3oGDq1uTd(24644));
            DataSeries second = RateOfChangeNamed(cursor, source, 11, StringLookup.P3oGDq1uTd(24644)).GetColumn(StringLookup.P3oGDq1uTd(24644));
            // Lifted nullable addition makes a bar null when either input is null; for example 3
            // and −1 give 2, while 3 and null give null.
            for (int i = 1; i < (count + 1); i++)
            {
                double? firstValue = first.Value(i);
                double? secondValue = second.Value(i);
                combined.Value(i, firstValue + secondValue);
            }
            MovingAverageCalculator factory = new MovingAverageCalculator();
            // The summed series is smoothed by WeightedMovingAverage over 10 bars under the
            // caller's name, and that table is returned directly.
            return factory.WeightedMovingAverage(cursor, combined, 10, name);
        }

        /// <summary>
        /// 函数：BIAS 指标。
        /// </summary>
        /// <param name="cursor">序列上下文</param>
        /// <param name="source">表达式</param>
        /// <param name="period">周期</param>
        /// <param name="name">结果序列名称</param>
        /// <returns>返回包含计算结果的“序列”。</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable ComputePercentDeviation(MarketDataCursor cursor, DataSeries source, int period, string name)
        {
            DataTable result = new DataTable();
            int count = source.RecordCount();
            DataSeries deviation = new DataSeries();
            deviation.Initialize(count, name);
            MovingAverageCalculator calculator = new MovingAverageCalculator();
            // The simple moving average of the source over the same period is the reference each
            // bar is measured against.
            DataSeries average = calculator.SimpleMovingAverage(cursor, source, period, StringLookup.P3oGDq1uTd(24644)).GetColumn(StringLookup.P3oGDq1uTd(24644));
            for (int i = 1; i < (count + 1); i++)
            {
                // A null source value or a null average makes the whole ratio null through lifted
                // arithmetic, and the bar is stored as null.
                double? value = source.Value(i);
                double? difference = value - average.Value(i);
                // The divisor is the average, not the source value itself. For example, value 11
                // against average 10 gives 1 / 10 × 100 = 10. A zero average gives infinity
                // or NaN.
                double? ratio = difference / average.Value(i);
                deviation.Value(i, ratio * 100.0);
            }
            // This runs after the main loop, so the first period bars are overwritten with 0
            // whatever the average gave there; with period 5, bars 1 to 5 read 0.
            for (int j = 1; j < (period + 1); j++)
            {
                deviation.Value(j, 0.0);
            }
            result.AddColumn(deviation);
            return result;
        }

        /// <summary>
        /// 函数：按参考序列的涨跌给序列加上正负号，再进行平滑。
        /// </summary>
        /// <param name="cursor">序列上下文</param>
        /// <param name="table">表达式</param>
        /// <param name="firstPeriod">周期2</param>
        /// <param name="secondPeriod">周期3</param>
        /// <param name="thirdPeriod">周期4</param>
        /// <param name="name">结果序列名称</param>
        /// <returns>返回包含计算结果的“序列”。</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable ComputeDirectionalIndex(MarketDataCursor cursor, DataTable table, int firstPeriod, int secondPeriod, int thirdPeriod, string name)
        {
            DataTable result = new DataTable();
            // The column looked up by code 24450 supplies the magnitudes to be signed, and its
            // record count sizes every series built here.
            DataSeries baseSeries = table.GetColumn(StringLookup.P3oGDq1uTd(24450));
            int count = baseSeries.RecordCount();
            DataSeries output = new DataSeries();
            output.Initialize(count, name);
            GeneralIndicators math = new GeneralIndicators();
            DataSeries reference = math.TypicalPrice(cursor, table, StringLookup.P3oGDq1uTd(24644)).GetColumn(StringLookup.P3oGDq1uTd(24644));
            DataSeries signed = new DataSeries();
            signed.Initialize(count, StringLookup.P3oGDq1uTd(25420));
            // The loop starts at 2 because each bar is compared with the one before, so bar 1 of
            // signed keeps whatever Initialize gave it.
            for (int j = 2; j < (count + 1); j++)
            {
                double? current = reference.Value(j);
                double? previous = reference.Value(j - 1);
                // Using >= means an unchanged reference keeps the positive sign. If either value
                // is null, the lifted comparison is false and the bar is negated.
                if (current >= previous)
                {
                    signed.Value(j, baseSeries.Value(j));
                }
                else
                {
                    // For example, a base value of 500 with the reference falling from 10.2 to
                    // 10.0 stores −500.
                    signed.Value(j, -1.0 * baseSeries.Value(j));
                }
            }
            IndicatorCalculator calculator = new IndicatorCalculator();
            // The returned table comes entirely from ComputeSmoothedDifference, which receives the
            // signed series, the three periods and the caller's name.
            return calculator.ComputeSmoothedDifference(cursor, signed, firstPeriod, secondPeriod, thirdPeriod, name);
        }

        /// <summary>
        /// 函数：收盘价与其均值之差，除以离散度序列的均值。
        /// </summary>
        /// <param name="cursor">序列上下文</param>
        /// <param name="table">表达式</param>
        /// <param name="period">周期</param>
        /// <param name="name">结果序列名称</param>
        /// <returns>返回包含计算结果的“序列”。</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable ComputeRelativeSpread(MarketDataCursor cursor, DataTable table, int period, string name)
        {
            DataTable result = new DataTable();
            DataSeries close = table.GetColumn(StringLookup.P3oGDq1uTd(24170));
            int count = close.RecordCount();
            DataSeries spread = new DataSeries();
            spread.Initialize(count, name);
            DataSeries unused = new DataSeries();
            unused.Initialize(count, StringLookup.P3oGDq1uTd(25420));
            MovingAverageCalculator factory = new MovingAverageCalculator();
            DataSeries average = factory.SimpleMovingAverage(cursor, table.GetColumn(StringLookup.P3oGDq1uTd(24170)), period, StringLookup.P3oGDq1uTd(24644)).GetColumn(StringLookup.P3oGDq1uTd(24644));
            DataSeries movement = CalculateDirectionalMovement(cursor, table, StringLookup.P3oGDq1uTd(24644)).GetColumn(StringLookup.P3oGDq1uTd(24644));
            // The exponential average of the CalculateDirectionalMovement series over period is
            // the divisor that scales the close's distance from its simple average.
            DataSeries scale = factory.ExponentialMovingAverage(cursor, movement, period, StringLookup.P3oGDq1uTd(24644)).GetColumn(StringLookup.P3oGDq1uTd(24644));
            // The loop starts at 2. For example, close 105, average 100 and scale 2.5 give 2. A
            // zero scale yields infinity or NaN, and a null operand yields null.
            for (int i = 2; i < (count + 1); i++)
            {
                double? difference = close.Value(i) - average.Value(i);
                spread.Value(i, difference / scale.Value(i));
            }
            // This runs after the main loop, so it zeroes the first period bars, including bar 1,
            // which the main loop never writes.
            for (int j = 1; j < (period + 1); j++)
            {
                spread.Value(j, 0.0);
            }
            result.AddColumn(spread);
            return result;
        }

        /// <summary>
        /// 函数：随机值（RSV），收盘价在周期内最高与最低价区间中的百分比位置。
        /// </summary>
        /// <param name="cursor">序列上下文</param>
        /// <param name="table">表达式</param>
        /// <param name="period">周期</param>
        /// <returns>返回包含计算结果的“序列”。</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable ComputeStochasticK(MarketDataCursor cursor, DataTable table, int period)
        {
            DataTable result = new DataTable();
            DataSeries close = table.GetColumn(StringLookup.P3oGDq1uTd(24170));
            DataSeries low = table.GetColumn(StringLookup.P3oGDq1uTd(23932));
            DataSeries high = table.GetColumn(StringLookup.P3oGDq1uTd(23920));
            int count = close.RecordCount();
            DataSeries stochastic = new DataSeries();
            stochastic.Initialize(count, StringLookup.P3oGDq1uTd(25428));
            // Each outer step i scans the window that begins at i − period. When each cursor move
            // steps one bar, the value lands at i − 1. The first write covers bars 2..period+1 at
            // position period+1, and the last covers the final period bars at position count.
            int start = period + 2;
            cursor.Position = start;
            for (int i = start; i < (count + 2); i++)
            {
                cursor.Position = i - period;
                double? highest = high.Value(cursor.Position);
                double? lowest = low.Value(cursor.Position);
                // The window's first bar seeds highest and lowest, and the loop then compares all
                // period bars, including that first one again.
                for (int j = 1; j < (period + 1); j++)
                {
                    if (table.GetColumn(StringLookup.P3oGDq1uTd(23920)).Value(cursor.Position) > highest)
                    {
                        highest = table.GetColumn(StringLookup.P3oGDq1uTd(23920)).Value(cursor.Position);
                    }
                    if (table.GetColumn(StringLookup.P3oGDq1uTd(23932)).Value(cursor.Position) < lowest)
                    {
                        lowest = table.GetColumn(StringLookup.P3oGDq1uTd(23932)).Value(cursor.Position);
                    }
                    cursor.MoveNext();
                }
                // Stepping back once leaves the cursor on the window's last bar, whose close is
                // used and where the result is stored.
                cursor.MovePrevious();
                double? closeValue = table.GetColumn(StringLookup.P3oGDq1uTd(24170)).Value(cursor.Position);
                double? aboveLow = closeValue - lowest;
                double? range = highest - lowest;
                // For example, a highest of 12, a lowest of 8 and a close of 11 give (11 − 8) /
                // (12 − 8) × 100 = 75.
                double? ratio = aboveLow / range;
                double? value = ratio * 100.0;
                // NaN arises from 0/0, when the range is zero and the close equals the low. The
                // bar then repeats the previous bar's value, or 0 if that is null. A zero range
                // with the close off the low gives infinity, which is stored unchanged.
                if (double.IsNaN(value.Value))
                {
                    double? previous = stochastic.Value(cursor.Position - 1);
                    value = new double?(previous.GetValueOrDefault(0.0));
                }
                stochastic.Value(cursor.Position, value);
                // This moves the cursor forward again before the next window is positioned from i
                // − period.
                cursor.MoveNext();
            }
            result.AddColumn(stochastic);
            return result;
        }

        /// <summary>
        /// 函数：KDJ 指标。
        /// </summary>
        /// <param name="cursor">序列上下文</param>
        /// <param name="table">表达式</param>
        /// <param name="period">周期</param>
        /// <param name="kPeriod">m</param>
        /// <param name="dPeriod">n</param>
        /// <returns>返回包含计算结果的“序列”。</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable ComputeSmoothedStochastic(MarketDataCursor cursor, DataTable table, int period, int kPeriod, int dPeriod)
        {
            // The K, D and J lines are appended to the table that ComputeStochasticK returned, so
            // the result also carries the raw stochastic column.
            DataTable result = ComputeStochasticK(cursor, table, period);
            DataSeries raw = result.GetColumn(StringLookup.P3oGDq1uTd(25428));
            int count = raw.RecordCount();
            DataSeries kLine = new DataSeries(count, StringLookup.P3oGDq1uTd(25438));
            DataSeries dLine = new DataSeries(count, StringLookup.P3oGDq1uTd(25444));
            DataSeries jLine = new DataSeries(count, StringLookup.P3oGDq1uTd(25450));
            // K and D are recursive averages that each weight the previous value by period − 1.
            // For example, raw 80, previous K 50 and kPeriod 3 give K = (80 + 100) / 3 = 60. With
            // previous D 50 and dPeriod 3, D = (60 + 100) / 3 ≈ 53.33, and J = 180 − 106.67 ≈
            // 73.33.
            for (int i = 1; i < (count + 1); i++)
            {
                double? current = 1.0 * raw.Value(i);
                double? previous = (kPeriod - 1) * kLine.Value(i - 1);
                double? sum = current + previous;
                // When the sum is null, 50.0 replaces the sum itself before the division, so with
                // kPeriod 3 the K value becomes about 16.67. D follows the same rule with dPeriod.
                double kValue = (sum.HasValue ? sum.GetValueOrDefault() : 50.0) / kPeriod;
                double weighted = 1.0 * kValue;
                previous = (dPeriod - 1) * dLine.Value(i - 1);
                sum = weighted + previous;
                double dValue = (sum.HasValue ? sum.GetValueOrDefault() : 50.0) / dPeriod;
                double jValue = 3.0 * kValue - 2.0 * dValue;
                kLine.Value(i, kValue);
                dLine.Value(i, dValue);
                jLine.Value(i, jValue);
            }
            result.AddColumn(kLine);
            result.AddColumn(dLine);
            result.AddColumn(jLine);
            return result;
        }

        /// <summary>
        /// 函数：AR/BR 人气意愿指标。
        /// </summary>
        /// <param name="cursor">序列上下文</param>
        /// <param name="table">表达式</param>
        /// <param name="period">周期</param>
        /// <returns>返回包含计算结果的“序列”。</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable ComputeArBr(MarketDataCursor cursor, DataTable table, int period)
        {
            DataTable result = new DataTable();
            DataSeries open = table.GetColumn(StringLookup.P3oGDq1uTd(24466));
            DataSeries low = table.GetColumn(StringLookup.P3oGDq1uTd(23932));
            DataSeries high = table.GetColumn(StringLookup.P3oGDq1uTd(23920));
            DataSeries close = table.GetColumn(StringLookup.P3oGDq1uTd(24170));
            int count = high.RecordCount();
            DataSeries arLine = new DataSeries(count, StringLookup.P3oGDq1uTd(25456));
            DataSeries brLine = new DataSeries(count, StringLookup.P3oGDq1uTd(25464));
            // The first bar is period + 1, so every window read, including the close one bar
            // before the window, stays at index 1 or above. Bars before that keep their initial
            // values.
            for (int i = period + 1; i < (count + 1); i++)
            {
                double? highSum = new double?(0.0);
                double? openSum = new double?(0.0);
                double? lowSum = new double?(0.0);
                double? upSum = new double?(0.0);
                double? downSum = new double?(0.0);
                // The window covers bars i − period + 1 through i and sums highs, lows and opens
                // directly.
                for (int j = 0; j < period; j++)
                {
                    highSum = highSum + high.Value(i - j);
                    lowSum = lowSum + low.Value(i - j);
                    openSum = openSum + open.Value(i - j);
                    // Each bar's up and down moves are measured against the previous bar's close.
                    // A null difference counts as 0, and negative moves are clamped to 0 by
                    // Math.Max.
                    double? up = high.Value(i - j) - close.Value(i - j - 1);
                    upSum = upSum + Math.Max(0.0, up.GetValueOrDefault(0.0));
                    double? down = close.Value(i - j - 1) - low.Value(i - j);
                    downSum = downSum + Math.Max(0.0, down.GetValueOrDefault(0.0));
                }
                double? arNumerator = highSum - openSum;
                double? arDenominator = openSum - lowSum;
                // For example, with period 2, highs 12 and 13, opens 10 and 11, and lows 9 and 9,
                // AR = (25 − 21) / (21 − 18) × 100 ≈ 133.33. Equal open and low sums give infinity
                // or NaN.
                arLine.Value(i, (arNumerator / arDenominator) * 100.0);
                // BR divides the clamped upward sum by the clamped downward sum. A window with no
                // downward moves gives infinity, or NaN when both sums are zero.
                brLine.Value(i, (upSum / downSum) * 100.0);
            }
            result.AddColumn(arLine);
            result.AddColumn(brLine);
            return result;
        }
    }
}
