/*
 * Computes technical indicators over price and volume series and returns each result in a
 * DataTable, usually holding one DataSeries sized to the input's record count. Most methods walk a
 * shared MarketDataCursor with Position, MoveNext and MovePrevious, reading the current and prior
 * bars, then call MoveFirst before returning. Several later ones index bars directly and only pass
 * the cursor on to helper calculators, if they take one at all. Overloads without a name parameter
 * look up a default name through StringLookup.ResourceLookup and delegate. Composite indicators
 * build intermediate tables through GeneralIndicators, MovingAverageCalculator,
 * IndicatorCalculator or another method here, then read their columns back by name.
 */
using System;
using DataTables;
using Indicators;
using MovingAverages;

namespace TechnicalAnalysis
{
    /// <summary>
    /// Builds each indicator as a new DataTable holding one named DataSeries sized to the cursor's
    /// record count. Bars are 1-based. Loops usually start at 2 because bar 1 has no prior bar.
    /// </summary>
    internal class Indicators
    {
        /// <summary>
        /// Uses a default series name fetched from the resource lookup and delegates to the named
        /// overload; the other short overloads below follow the same pattern.
        /// </summary>
        public DataTable MoneyFlowIndex(MarketDataCursor cursor, DataTable table, int periods)
        {
            return MoneyFlowIndex(cursor, table, periods, StringLookup.ResourceLookup.GetString(19814));
        }

        /// <summary>
        /// For each window of periods bars, compares every bar's typical price with the prior
        /// bar's. The typical price is the mean of the three columns that SwingIndex reads into
        /// high, low and close. Typical price times volume goes into positive or negative flow by
        /// that direction. Returns null when periods is below 1 or above the record count. Example:
        /// positive 300 and negative 100 give ratio 3 and 100 - 100 / 4 = 75.
        /// </summary>
        public DataTable MoneyFlowIndex(MarketDataCursor cursor, DataTable table, int periods, string name)
        {
            var result = new DataTable();
            int bar;
            int recordCount = cursor.RecordCount();
            if (periods < 1 ||
            periods > recordCount) {
                return null;
            }
            var field = new DataSeries(recordCount, name);
            // start is periods + 2 because each window begins at bar - periods and needs one
            // earlier bar; the loop runs to recordCount + 1 so the last window ends on the last
            // record.
            int start = periods + 2;
            cursor.Position = start;
            for (bar = start; bar < recordCount + 2; bar++) {
                double positiveFlow = 0;
                double negativeFlow = 0;
                // Trace with periods = 3 and bar = 5: Position goes to 2, and the three steps
                // compare bars 2, 3 and 4 with their predecessors, leaving Position at 5.
                cursor.Position = bar - periods;
                for (int step = 1; step < periods + 1; step++) {
                    // MovePrevious and the MoveNext after the read bracket the prior bar, so
                    // Position returns to the bar whose volume and typical price are read next.
                    cursor.MovePrevious();
                    double previousTypical = ((table.GetColumn(StringLookup.ResourceLookup.GetString(23920)).Value(cursor.Position).Value + table.GetColumn(StringLookup.ResourceLookup.GetString(23932)).Value(cursor.Position).Value
                    + table.GetColumn(StringLookup.ResourceLookup.GetString(24170)).Value(cursor.Position).Value) / 3);
                    cursor.MoveNext();
                    double volume = table.GetColumn(StringLookup.ResourceLookup.GetString(24450)).Value(cursor.Position).Value;
                    // Volume below 1 is raised to 1, so a bar with no volume still adds its
                    // typical price to a flow instead of adding nothing.
                    if (volume < 1) {
                        volume = 1;
                    }
                    double typical = ((table.GetColumn(StringLookup.ResourceLookup.GetString(23920)).Value(cursor.Position).Value + table.GetColumn(StringLookup.ResourceLookup.GetString(23932)).Value(cursor.Position).Value
                    + table.GetColumn(StringLookup.ResourceLookup.GetString(24170)).Value(cursor.Position).Value) / 3);
                    // Equal typical prices add to neither flow.
                    if (typical > previousTypical) {
                        positiveFlow += typical * volume;
                    } else if (typical < previousTypical) {
                        negativeFlow += typical * volume;
                    }
                    cursor.MoveNext();
                }
                // Steps back from one past the window to its last bar, so the value for bar is
                // stored at bar - 1; with periods = 3 the first value lands on bar 4 and the last
                // on recordCount.
                cursor.MovePrevious();
                // A value is written only when both flows are non-zero; otherwise that bar keeps
                // whatever the new DataSeries holds there, and the division never sees a zero
                // negative flow.
                if (positiveFlow != 0 &&
                !(negativeFlow == 0)) {
                    double ratio = positiveFlow / negativeFlow;
                    double value = 100 - (100 / (1 + ratio));
                    field.Value(cursor.Position, value);
                }
            }
            // Returning the cursor to the first bar lets the next indicator start from a known
            // position.
            cursor.MoveFirst();
            result.AddColumn(field);
            return result;
        }

        public DataTable TradeVolumeIndex(MarketDataCursor cursor, DataSeries price, DataSeries volume, double minimumTick)
        {
            return TradeVolumeIndex(cursor, price, volume, minimumTick, StringLookup.ResourceLookup.GetString(20422));
        }

        /// <summary>
        /// Keeps a running volume total whose sign follows price direction. A change above
        /// minimumTick sets the direction up, and one below -minimumTick sets it down. A change
        /// inside the band, edges included, keeps the previous direction. Bar 1 is left unwritten.
        /// </summary>
        public DataTable TradeVolumeIndex(MarketDataCursor cursor, DataSeries price, DataSeries volume, double minimumTick, string name)
        {
            var result = new DataTable();
            int bar;
            // direction and lastDirection start at 0, and the switch has no case for 0, so flat
            // bars before the first move beyond the tick add nothing to total.
            int direction = 0;
            int lastDirection = 0;
            double total = 0;
            int recordCount = cursor.RecordCount();
            var field = new DataSeries(recordCount, name);
            cursor.Position = 2;
            for (bar = 2; bar < recordCount + 1; bar++) {
                double change = (price.Value(cursor.Position).Value - price.Value(cursor.Position - 1).Value);
                if (change > minimumTick) {
                    direction = 1;
                } else if (change < -minimumTick) {
                    direction = -1;
                }
                // Example with minimumTick 0.5: a move from 10 to 10.3 keeps the last direction,
                // while 10.3 to 11 sets it to 1 and adds that bar's volume to total.
                if (change <= minimumTick &&
                change >= -minimumTick) {
                    direction = lastDirection;
                }
                lastDirection = direction;
                switch (direction) {
                    case -1:
                        total -= volume.Value(cursor.Position).Value;
                        break;
                    case 1:
                        total += volume.Value(cursor.Position).Value;
                        break;
                }
                // The running total is stored on every bar from 2, including bars where it did not
                // change.
                field.Value(cursor.Position, total);
                cursor.MoveNext();
            }
            cursor.MoveFirst();
            result.AddColumn(field);
            return result;
        }

        public DataTable SwingIndex(MarketDataCursor cursor, DataTable table, double limitMove)
        {
            return SwingIndex(cursor, table, limitMove, StringLookup.ResourceLookup.GetString(20396));
        }

        /// <summary>
        /// Computes a swing value per bar from the current and prior open, high, low and close,
        /// scaled by limitMove. Returns null when limitMove is zero or negative, so
        /// AccumulativeSwingIndex depends on a positive limitMove.
        /// </summary>
        public DataTable SwingIndex(MarketDataCursor cursor, DataTable table, double limitMove, string name)
        {
            var selector = new ValueSelector();
            var result = new DataTable();
            int bar;
            // range is declared outside the loop. When two of the three distances tie for largest,
            // no branch assigns range, and the bar reuses the previous bar's range, or 0 before
            // any assignment.
            double range = 0;
            int recordCount = cursor.RecordCount();
            if (limitMove <= 0) {
                return null;
            }
            var field = new DataSeries(recordCount, name);
            cursor.Position = 2;
            for (bar = 2; bar < recordCount + 1; bar++) {
                double previousOpen = table.GetColumn(StringLookup.ResourceLookup.GetString(24466)).Value(cursor.Position - 1).Value;
                double open = table.GetColumn(StringLookup.ResourceLookup.GetString(24466)).Value(cursor.Position).Value;
                double high = table.GetColumn(StringLookup.ResourceLookup.GetString(23920)).Value(cursor.Position).Value;
                double low = table.GetColumn(StringLookup.ResourceLookup.GetString(23932)).Value(cursor.Position).Value;
                double previousClose = table.GetColumn(StringLookup.ResourceLookup.GetString(24170)).Value(cursor.Position - 1).Value;
                double close = table.GetColumn(StringLookup.ResourceLookup.GetString(24170)).Value(cursor.Position).Value;
                // largest is the greater of the high and low distances from the previous close,
                // never below 0, through ValueSelector.Max.
                double largest = selector.Max<double>(Math.Abs(high - previousClose), Math.Abs(low - previousClose), 0);
                double highToClose = Math.Abs(high - previousClose);
                double lowToClose = Math.Abs(low - previousClose);
                double highToLow = Math.Abs(high - low);
                // The range formula depends on which distance is strictly largest: high to
                // previous close, low to previous close, or the current high-low span. Each adds a
                // quarter of the previous bar's close minus open.
                if (highToClose > lowToClose &&
                highToClose > highToLow) {
                    range = (Math.Abs(high - previousClose) - (0.5 * Math.Abs(low - previousClose)) + (0.25 * Math.Abs(previousClose - previousOpen)));
                } else if (lowToClose > highToClose &&
                lowToClose > highToLow) {
                    range = (Math.Abs(low - previousClose) - (0.5 * Math.Abs(high - previousClose)) + (0.25 * Math.Abs(previousClose - previousOpen)));
                } else if (highToLow > highToClose &&
                highToLow > lowToClose) {
                    range = (Math.Abs(high - low) + (0.25 * Math.Abs(previousClose - previousOpen)));
                }
                double value;
                // Example: previous close 10, previous open 9.5, high 11, low 9.8, close 10.8,
                // open 10. The span 1.2 is largest, so range is 1.2 + 0.125 = 1.325. The numerator
                // 0.8 + 0.4 + 0.125 is also 1.325, and largest is 1. With limitMove 5 the value is
                // 50 * 1 * 1 / 5 = 10.
                if (range > 0 &&
                limitMove > 0) {
                    value = (50 * ((close - previousClose + (0.5 * (close - open)) + (0.25 * (previousClose - previousOpen))) / range) * largest) / limitMove;
                } else {
                    value = 0;
                }
                field.Value(cursor.Position, value);
                cursor.MoveNext();
            }
            cursor.MoveFirst();
            result.AddColumn(field);
            return result;
        }

        public DataTable AccumulativeSwingIndex(MarketDataCursor cursor, DataTable table, double limitMove)
        {
            return AccumulativeSwingIndex(cursor, table, limitMove, StringLookup.ResourceLookup.GetString(18968));
        }

        /// <summary>
        /// Keeps a running sum of SwingIndex: each bar from 2 adds its swing value to the sum
        /// stored on the previous bar.
        /// </summary>
        public DataTable AccumulativeSwingIndex(MarketDataCursor cursor, DataTable table, double limitMove, string name)
        {
            var result = new DataTable();
            Indicators indicators = new Indicators();
            int bar;
            int recordCount = cursor.RecordCount();
            // The swing table is built first because SwingIndex moves the cursor and ends with
            // MoveFirst; Position is set to 2 only afterwards. Its column is read back below under
            // the same resource key.
            DataTable swing = indicators.SwingIndex(cursor, table, limitMove, StringLookup.ResourceLookup.GetString(24478));
            var field = new DataSeries(recordCount, name);
            cursor.Position = 2;
            for (bar = 2; bar < recordCount + 1; bar++) {
                // On bar 2 this reads bar 1 of field, which the loop never writes, so the sum
                // starts from whatever ValueEx returns there.
                double previous = field.ValueEx(cursor.Position - 1);
                double value = swing.ValueEx(StringLookup.ResourceLookup.GetString(24478), cursor.Position) + previous;
                field.Value(cursor.Position, value);
                cursor.MoveNext();
            }
            cursor.MoveFirst();
            result.AddColumn(field);
            return result;
        }

        public DataTable RelativeStrengthIndex(MarketDataCursor cursor, DataSeries price, int periods)
        {
            return RelativeStrengthIndex(cursor, price, periods, StringLookup.ResourceLookup.GetString(20206));
        }

        /// <summary>
        /// Seeds the average gain and loss from the first periods price changes. Each later bar
        /// smooths them as (previous average * (periods - 1) + latest change) / periods and stores
        /// 100 - 100 / (1 + gain / loss). The averages are kept in the gains and losses series so
        /// each bar can read the previous bar's average.
        /// </summary>
        public DataTable RelativeStrengthIndex(MarketDataCursor cursor, DataSeries price, int periods, string name)
        {
            var result = new DataTable();
            int bar;
            int step;
            double gain = 0;
            double loss = 0;
            double averageGain = 0;
            double averageLoss = 0;
            double? current = 0;
            int recordCount = cursor.RecordCount();
            var rsi = new DataSeries(recordCount, name);
            var gains = new DataSeries(recordCount, StringLookup.ResourceLookup.GetString(24486));
            var losses = new DataSeries(recordCount, StringLookup.ResourceLookup.GetString(24494));
            // The seed loop covers the changes at bars 2 through periods + 1; MovePrevious
            // afterwards leaves Position on periods + 1, where the seed averages are stored.
            cursor.Position = 2;
            for (step = 1; step < periods + 1; step++) {
                gain = 0;
                loss = 0;
                current = price.Value(cursor.Position);
                // Comparisons of double? are false when either side is null, so a missing price
                // adds to neither sum.
                if (current > price.Value(cursor.Position - 1)) {
                    gain = price.Value(cursor.Position).Value - price.Value(cursor.Position - 1).Value;
                    averageGain += gain;
                } else {
                    if (price.Value(cursor.Position) < price.Value(cursor.Position - 1)) {
                        loss = price.Value(cursor.Position - 1).Value - price.Value(cursor.Position).Value;
                        averageLoss += loss;
                    }
                }
                cursor.MoveNext();
            }
            cursor.MovePrevious();
            averageGain = averageGain / periods;
            gains.Value(cursor.Position, averageGain);
            averageLoss = averageLoss / periods;
            losses.Value(cursor.Position, averageLoss);
            // For bar = start, Position begins at 3 and the inner loop ends on bar. MovePrevious
            // then puts it on bar - 1 = periods + 2, and reading at Position - 1 finds the seed at
            // periods + 1. Each later bar chains from the one before.
            int start = periods + 3;
            for (bar = start; bar < recordCount + 2; bar++) {
                cursor.Position = bar - periods;
                averageGain = 0;
                averageLoss = 0;
                // After this loop, gain and loss hold only the change of the window's last bar,
                // and that change feeds the smoothing below.
                for (step = 1; step < periods + 1; step++) {
                    gain = 0;
                    loss = 0;
                    current = price.Value(cursor.Position);
                    if (current != null) {
                        if (current > price.Value(cursor.Position - 1)) {
                            gain = price.Value(cursor.Position).Value - price.Value(cursor.Position - 1).Value;
                            averageGain += gain;
                        } else {
                            if (price.Value(cursor.Position) < price.Value(cursor.Position - 1)) {
                                loss = price.Value(cursor.Position - 1).Value - price.Value(cursor.Position).Value;
                                averageLoss += loss;
                            }
                        }
                    }
                    cursor.MoveNext();
                }
                cursor.MovePrevious();
                current = gains.Value(cursor.Position - 1);
                // Example with periods 14: a previous average gain of 1.0 and a latest gain of 2.8
                // give (1.0 * 13 + 2.8) / 14 ≈ 1.129.
                averageGain = ((current.Value * (periods - 1)) + gain) / periods;
                current = losses.Value(cursor.Position - 1);
                averageLoss = ((current.Value * (periods - 1)) + loss) / periods;
                gains.Value(cursor.Position, averageGain);
                losses.Value(cursor.Position, averageLoss);
                // A zero average loss is replaced by the average gain, giving ratio 1 and value 50
                // when the gain is non-zero. The stores above come first, so the next bar smooths
                // from the real average loss. Example otherwise: averages 2 and 1 give 100 - 100 /
                // 3 ≈ 66.67.
                if (averageLoss == 0) {
                    averageLoss = averageGain;
                }
                double ratio = (averageGain / averageLoss);
                double value = (100 - (100 / (1 + ratio)));
                rsi.Value(cursor.Position, value);
            }
            cursor.MoveFirst();
            result.AddColumn(rsi);
            return result;
        }

        public DataTable ComparativeRelativeStrength(MarketDataCursor cursor, DataSeries first, DataSeries second)
        {
            return ComparativeRelativeStrength(cursor, first, second, StringLookup.ResourceLookup.GetString(19256));
        }

        /// <summary>
        /// Computes the ratio of first to second per bar. The loop never sets Position, so it
        /// relies on the cursor already being on bar 1, as MoveFirst in the other methods leaves
        /// it. Both series need a value on every bar because .Value is taken on each operand.
        /// Example: 50 over 40 stores 1.25.
        /// </summary>
        public DataTable ComparativeRelativeStrength(MarketDataCursor cursor, DataSeries first, DataSeries second, string name)
        {
            var result = new DataTable();
            int bar;
            int recordCount = cursor.RecordCount();
            var field = new DataSeries(recordCount, name);
            for (bar = 1; bar < recordCount + 1; bar++) {
                double? value = first.Value(cursor.Position).Value / second.Value(cursor.Position).Value;
                // A ratio of exactly 1 is stored as null rather than 1.
                if (value == 1) {
                    value = null;
                }
                field.Value(cursor.Position, value);
                cursor.MoveNext();
            }
            cursor.MoveFirst();
            result.AddColumn(field);
            return result;
        }

        public DataTable PriceVolumeTrend(MarketDataCursor cursor, DataSeries price, DataSeries volume)
        {
            return PriceVolumeTrend(cursor, price, volume, StringLookup.ResourceLookup.GetString(20076));
        }

        /// <summary>
        /// Keeps a cumulative sum of each bar's fractional price change times its volume. Example:
        /// price 20 to 21 on 1000 shares adds 0.05 * 1000 = 50 to the previous total. Bar 1 is
        /// never written, so bar 2 adds to whatever ValueEx returns for field at bar 1.
        /// </summary>
        public DataTable PriceVolumeTrend(MarketDataCursor cursor, DataSeries price, DataSeries volume, string name)
        {
            var result = new DataTable();
            int bar;
            int recordCount = cursor.RecordCount();
            var field = new DataSeries(recordCount, name);
            cursor.Position = 2;
            for (bar = 2; bar < recordCount + 1; bar++) {
                double value = ((((price.ValueEx(cursor.Position) - price.ValueEx(cursor.Position - 1)) / price.ValueEx(cursor.Position - 1)) * volume.ValueEx(cursor.Position)) + field.ValueEx(cursor.Position - 1));
                field.Value(cursor.Position, value);
                cursor.MoveNext();
            }
            cursor.MoveFirst();
            result.AddColumn(field);
            return result;
        }

        public DataTable PositiveVolumeIndex(MarketDataCursor cursor, DataSeries price, DataSeries volume)
        {
            return PositiveVolumeIndex(cursor, price, volume, StringLookup.ResourceLookup.GetString(19972));
        }

        /// <summary>
        /// The index moves only on bars whose volume rose over the previous bar; other bars carry
        /// the previous value forward.
        /// </summary>
        public DataTable PositiveVolumeIndex(MarketDataCursor cursor, DataSeries price, DataSeries volume, string name)
        {
            var result = new DataTable();
            int bar;
            int recordCount = cursor.RecordCount();
            var field = new DataSeries(recordCount, name);
            cursor.Position = 2;
            // Bar 1 is seeded with 1, so the index is a multiple of its starting value.
            field.Value(1, 1);
            for (bar = 2; bar < recordCount + 1; bar++) {
                double? value;
                if (volume.Value(cursor.Position) > volume.Value(cursor.Position - 1)) {
                    double? previous = field.Value(cursor.Position - 1);
                    double? change = (price.Value(cursor.Position) - price.Value(cursor.Position - 1)) / price.Value(cursor.Position - 1);
                    // previous + change * previous equals previous * (1 + change). Example: index
                    // 1 and price 10 to 11 on rising volume give 1 + 0.1 * 1 = 1.1. Any null
                    // operand makes the lifted arithmetic null.
                    value = previous + change * field.Value(cursor.Position - 1);
                } else {
                    value = field.Value(cursor.Position - 1).Value;
                }
                field.Value(cursor.Position, value);
                cursor.MoveNext();
            }
            cursor.MoveFirst();
            result.AddColumn(field);
            return result;
        }

        public DataTable NegativeVolumeIndex(MarketDataCursor cursor, DataSeries price, DataSeries volume)
        {
            return NegativeVolumeIndex(cursor, price, volume, StringLookup.ResourceLookup.GetString(19850));
        }

        /// <summary>
        /// Mirrors PositiveVolumeIndex: the index starts at 1 on bar 1 and changes only when volume
        /// fell from the previous bar, by previous * (1 + fractional price change). Example: index
        /// 1.1 and price 11 to 10.45 on falling volume give 1.1 * 0.95 = 1.045.
        /// </summary>
        public DataTable NegativeVolumeIndex(MarketDataCursor cursor, DataSeries price, DataSeries volume, string name)
        {
            var result = new DataTable();
            int bar;
            int recordCount = cursor.RecordCount();
            var field = new DataSeries(recordCount, name);
            cursor.Position = 2;
            field.Value(1, 1);
            for (bar = 2; bar < recordCount + 1; bar++) {
                double? value;
                if (volume.Value(cursor.Position) < volume.Value(cursor.Position - 1)) {
                    double? previous = field.Value(cursor.Position - 1);
                    double? change = (price.Value(cursor.Position) - price.Value(cursor.Position - 1)) / price.Value(cursor.Position - 1);
                    value = previous + change * field.Value(cursor.Position - 1);
                } else {
                    value = field.Value(cursor.Position - 1);
                }
                field.Value(cursor.Position, value);
                cursor.MoveNext();
            }
            cursor.MoveFirst();
            result.AddColumn(field);
            return result;
        }

        public DataTable Performance(MarketDataCursor cursor, DataSeries price)
        {
            return Performance(cursor, price, StringLookup.ResourceLookup.GetString(24502));
        }

        /// <summary>
        /// Computes the percentage change of each bar's price from the bar 1 price. Example: a base
        /// of 50 and a price of 55 give 10. Bar 1 itself is not written. The nullable arithmetic
        /// yields null when either price is missing.
        /// </summary>
        public DataTable Performance(MarketDataCursor cursor, DataSeries price, string name)
        {
            var result = new DataTable();
            int bar;
            int recordCount = cursor.RecordCount();
            var field = new DataSeries(recordCount, name);
            cursor.Position = 2;
            var baseValue = price.Value(1);
            for (bar = 2; bar < recordCount + 1; bar++) {
                double? value = ((price.Value(cursor.Position) - baseValue) / baseValue) * 100.0;
                field.Value(cursor.Position, value);
                cursor.MoveNext();
            }
            cursor.MoveFirst();
            result.AddColumn(field);
            return result;
        }

        public DataTable OnBalanceVolume(MarketDataCursor cursor, DataSeries price, DataSeries volume)
        {
            return OnBalanceVolume(cursor, price, volume, StringLookup.ResourceLookup.GetString(19896));
        }

        /// <summary>
        /// Keeps a running volume total: it adds the bar's volume when price rose from the previous
        /// bar and subtracts it when price fell. The total carries over when price is unchanged or
        /// either price is null, since lifted comparisons with null are false. Example: a total of
        /// 5000 and a rise on 800 shares store 5800. Bar 1 is not written.
        /// </summary>
        public DataTable OnBalanceVolume(MarketDataCursor cursor, DataSeries price, DataSeries volume, string name)
        {
            var result = new DataTable();
            int bar;
            int recordCount = cursor.RecordCount();
            var field = new DataSeries(recordCount, name);
            cursor.Position = 2;
            for (bar = 2; bar < recordCount + 1; bar++) {
                double value;
                var previous = price.Value(cursor.Position - 1);
                var current = price.Value(cursor.Position);
                if (previous < current) {
                    value = (field.ValueEx(cursor.Position - 1) + volume.ValueEx(cursor.Position));
                } else {
                    current = price.Value(cursor.Position);
                    previous = price.Value(cursor.Position - 1);
                    if (current < previous) {
                        value = (field.ValueEx(cursor.Position - 1) - volume.ValueEx(cursor.Position));
                    } else {
                        value = field.ValueEx(cursor.Position - 1);
                    }
                }
                field.Value(cursor.Position, value);
                cursor.MoveNext();
            }
            cursor.MoveFirst();
            result.AddColumn(field);
            return result;
        }

        public DataTable MassIndex(MarketDataCursor cursor, DataTable table, int periods)
        {
            return MassIndex(cursor, table, periods, StringLookup.ResourceLookup.GetString(19748));
        }

        /// <summary>
        /// Sums, over a window of periods bars, the ratio of a 9-bar exponential moving average of
        /// the high-low range to a 9-bar average of that average. Returns null when periods is
        /// below 1 or above the record count. The average length stays 9 whatever periods is.
        /// </summary>
        public DataTable MassIndex(MarketDataCursor cursor, DataTable table, int periods, string name)
        {
            var result = new DataTable();
            GeneralIndicators general = new GeneralIndicators();
            MovingAverageCalculator averages = new MovingAverageCalculator();
            int bar;
            int recordCount = cursor.RecordCount();
            if (periods < 1 ||
            periods > recordCount) {
                return null;
            }
            var field = new DataSeries(recordCount, name);
            // Both averages use the same column name, but each lives in its own table, so ema and
            // doubleEma are read separately without clashing.
            DataTable range = general.HighMinusLow(cursor, table, StringLookup.ResourceLookup.GetString(24528));
            var source = range.GetColumn(StringLookup.ResourceLookup.GetString(24528));
            DataTable ema = averages.ExponentialMovingAverage(cursor, source, 9, StringLookup.ResourceLookup.GetString(24538));
            source = ema.GetColumn(StringLookup.ResourceLookup.GetString(24538));
            DataTable doubleEma = averages.ExponentialMovingAverage(cursor, source, 9, StringLookup.ResourceLookup.GetString(24538));
            // Trace with periods = 25: the first bar is 51, and Position starts at 26. The loop
            // sums bars 26 to 50 and writes on bar 50. Results begin at bar 2 * periods, and the
            // last lands on recordCount.
            int start = (periods * 2) + 1;
            cursor.Position = start;
            for (bar = start; bar < recordCount + 2; bar++) {
                double? sum = 0;
                cursor.Position = bar - periods;
                for (int step = 1; step < periods + 1; step++)
                {
                    // sum is nullable, so one missing average in the window makes that bar's sum
                    // null.
                    sum = sum + (ema.Value(StringLookup.ResourceLookup.GetString(24538), cursor.Position) / doubleEma.Value(StringLookup.ResourceLookup.GetString(24538), cursor.Position));
                    cursor.MoveNext();
                }
                cursor.MovePrevious();
                field.Value(cursor.Position, sum);
                cursor.MoveNext();
            }
            cursor.MoveFirst();
            result.AddColumn(field);
            return result;
        }

        public DataTable ChaikinMoneyFlow(MarketDataCursor cursor, DataTable table, int periods)
        {
            return ChaikinMoneyFlow(cursor, table, periods, StringLookup.ResourceLookup.GetString(19070));
        }

        /// <summary>
        /// Sums, over the periods bars ending at bar, each bar's close location weighted by volume,
        /// then divides by the window's total volume. Bars are indexed directly rather than through
        /// the cursor. Bars 1 to periods are left unwritten.
        /// </summary>
        public DataTable ChaikinMoneyFlow(MarketDataCursor cursor, DataTable table, int periods, string name)
        {
            var result = new DataTable();
            int bar;
            int recordCount = cursor.RecordCount();
            var field = new DataSeries(recordCount, name);
            bar = periods + 1;
            for (; bar < recordCount + 1; bar++) {
                double? moneyFlow = 0;
                double? volumeSum = 0;
                for (int back = 0; back != periods; back++)
                {
                    // Example: a span of 2 between 12 and 10 with a close of 11.5 gives location
                    // 1.5 - 0.5 = 1. On 1000 shares that adds 1 / 2 * 1000 = 500 to moneyFlow.
                    double? closeMinusLow = table.Value(StringLookup.ResourceLookup.GetString(24170), bar - back) - table.Value(StringLookup.ResourceLookup.GetString(23932), bar - back);
                    double? highMinusClose = table.Value(StringLookup.ResourceLookup.GetString(23920), bar - back) - table.Value(StringLookup.ResourceLookup.GetString(24170), bar - back);
                    double? location = closeMinusLow - highMinusClose;
                    double? highMinusLow = table.Value(StringLookup.ResourceLookup.GetString(23920), bar - back) - table.Value(StringLookup.ResourceLookup.GetString(23932), bar - back);
                    double? rangeVolume = highMinusLow * table.Value(StringLookup.ResourceLookup.GetString(24450), bar - back);
                    // Bars with zero location, or with a zero span times volume, add nothing to
                    // moneyFlow, which keeps the division off a zero span. Their volume still
                    // counts in volumeSum.
                    if (location != 0 &&
                    rangeVolume != 0) {
                        moneyFlow = moneyFlow + ((location / highMinusLow) * table.Value(StringLookup.ResourceLookup.GetString(24450), bar - back));
                    }
                    volumeSum = volumeSum + table.Value(StringLookup.ResourceLookup.GetString(24450), bar - back);
                }
                // value is null if any term read in the window was null.
                double? value = moneyFlow / volumeSum;
                field.Value(bar, value);
            }
            cursor.MoveFirst();
            result.AddColumn(field);
            return result;
        }

        public DataTable CommodityChannelIndex(MarketDataCursor cursor, DataTable table, int periods)
        {
            return CommodityChannelIndex(cursor, table, periods, StringLookup.ResourceLookup.GetString(24548));
        }

        /// <summary>
        /// Divides typical price minus its simple moving average over periods by 0.015 times the
        /// mean absolute gap between typical price and that average across the window.
        /// </summary>
        public DataTable CommodityChannelIndex(MarketDataCursor cursor, DataTable table, int periods, string name)
        {
            GeneralIndicators general = new GeneralIndicators();
            MovingAverageCalculator averages = new MovingAverageCalculator();
            DataTable result = new DataTable();
            int bar;
            int recordCount = cursor.RecordCount();
            var field = new DataSeries(recordCount, name);
            DataTable typical = general.TypicalPrice(cursor, table, StringLookup.ResourceLookup.GetString(24558));
            DataTable average = averages.SimpleMovingAverage(cursor, typical.GetColumn(StringLookup.ResourceLookup.GetString(24558)), periods, StringLookup.ResourceLookup.GetString(24566));
            // Bars 1 to 2 * periods are zeroed first; the main loop starts at 2 * periods, so that
            // bar is zeroed and then overwritten.
            for (bar = 1; bar != (2 * periods) + 1; bar++) {
                field.Value(bar, 0);
            }
            for (bar = 2 * periods; bar != recordCount + 1; bar++) {
                double deviation = 0;
                double value;
                // The window covers the periods bars that end at bar. Missing values count as 0.
                for (int back = bar - periods + 1; back != bar + 1; back++)
                {
                    var typicalValue = typical.GetColumn(StringLookup.ResourceLookup.GetString(24558)).Value(back);
                    var averageValue = average.GetColumn(StringLookup.ResourceLookup.GetString(24566)).Value(back);
                    typicalValue = typicalValue == null ? 0 : typicalValue;
                    averageValue = averageValue == null ? 0 : averageValue;
                    value = Math.Abs(typicalValue.Value - averageValue.Value);
                    deviation = deviation + value;
                }
                // Example: a mean deviation of 2 gives a divisor of 0.03, and a typical price 3
                // above its average then gives 100.
                deviation /= periods;
                // Unlike the window loop, this difference does not replace missing values with 0,
                // so the bar itself needs both a typical price and an average for cci.Value to
                // succeed.
                double? difference = typical.GetColumn(StringLookup.ResourceLookup.GetString(24558)).Value(bar) - average.GetColumn(StringLookup.ResourceLookup.GetString(24566)).Value(bar);
                double divisor = (deviation * 0.015);
                double? cci = difference / divisor;
                value = cci.Value;
                field.Value(bar, value);
            }
            cursor.MoveFirst();
            result.AddColumn(field);
            return result;
        }

        /// <summary>
        /// Compares the close with the midpoint of the highest and lowest values over kPeriods,
        /// relative to half that span. Both are smoothed twice with the average chosen by
        /// smoothingType. When dPeriods is above 1, a signal smoothed by signalType is added. Ends
        /// without MoveFirst.
        /// </summary>
        public DataTable StochasticMomentumIndex(MarketDataCursor cursor, DataTable table, int kPeriods, int kSmooth, int kDoubleSmooth, int dPeriods, JalvaDor.IndicatorType smoothingType, JalvaDor.IndicatorType signalType)
        {
            MovingAverageCalculator averages = new MovingAverageCalculator();
            DataTable result = new DataTable();
            GeneralIndicators general = new GeneralIndicators();
            int bar;
            double? value = 0;
            // kSmooth is raised by 1 before use, so a caller passing 2 smooths over 3 bars, and
            // the kSmooth > 1 tests hold for any input of 1 or more.
            kSmooth = kSmooth + 1;
            int recordCount = cursor.RecordCount();
            var smi = new DataSeries(recordCount, StringLookup.ResourceLookup.GetString(24578));
            DataTable work = general.HighestHighValue(cursor, table.GetColumn(StringLookup.ResourceLookup.GetString(23920)), kPeriods, StringLookup.ResourceLookup.GetString(24282));
            var highest = new DataSeries(recordCount, StringLookup.ResourceLookup.GetString(24282));
            // The values are copied into a series owned here because work is reassigned to the
            // lowest-low table on the next line.
            work.CopyValuesTo(highest, StringLookup.ResourceLookup.GetString(24282));
            work = general.LowestLowValue(cursor, table.GetColumn(StringLookup.ResourceLookup.GetString(23932)), kPeriods, StringLookup.ResourceLookup.GetString(24292));
            var lowest = new DataSeries(recordCount, StringLookup.ResourceLookup.GetString(24292));
            work.CopyValuesTo(lowest, StringLookup.ResourceLookup.GetString(24292));
            var range = new DataSeries(recordCount, StringLookup.ResourceLookup.GetString(24586));
            for (bar = 1; bar != recordCount + 1; bar++) {
                value = highest.Value(bar) - lowest.Value(bar);
                range.Value(bar, value);
            }
            var relative = new DataSeries(recordCount, StringLookup.ResourceLookup.GetString(24598));
            for (bar = 1; bar != recordCount + 1; bar++) {
                // relative is the close minus the midpoint of highest and lowest. Example: highest
                // 12, lowest 8 and a close of 11 give relative 1 and range 4.
                value = table.Value(StringLookup.ResourceLookup.GetString(24170), bar) - (0.5 * (highest.Value(bar) + lowest.Value(bar)));
                relative.Value(bar, value);
            }
            // Each smoothing result is copied back into relative, so the kDoubleSmooth pass
            // smooths the already smoothed series; range goes through the same two passes below
            // with the same smoothingType.
            if (kSmooth > 1) {
                switch (smoothingType) {
                    case JalvaDor.IndicatorType.SimpleMovingAverage:
                        work = averages.SimpleMovingAverage(cursor, relative, kSmooth, StringLookup.ResourceLookup.GetString(24598));
                        break;
                    case JalvaDor.IndicatorType.ExponentialMovingAverage:
                        work = averages.ExponentialMovingAverage(cursor, relative, kSmooth, StringLookup.ResourceLookup.GetString(24598));
                        break;
                    case JalvaDor.IndicatorType.TimeSeriesMovingAverage:
                        work = averages.TimeSeriesMovingAverage(cursor, relative, kSmooth, StringLookup.ResourceLookup.GetString(24598));
                        break;
                    case JalvaDor.IndicatorType.TriangularMovingAverage:
                        work = averages.TriangularMovingAverage(cursor, relative, kSmooth, StringLookup.ResourceLookup.GetString(24598));
                        break;
                    case JalvaDor.IndicatorType.VariableMovingAverage:
                        work = averages.VariableMovingAverage(cursor, relative, kSmooth, StringLookup.ResourceLookup.GetString(24598));
                        break;
                    case JalvaDor.IndicatorType.WeightedMovingAverage:
                        work = averages.WeightedMovingAverage(cursor, relative, kSmooth, StringLookup.ResourceLookup.GetString(24598));
                        break;
                    case JalvaDor.IndicatorType.VIDYA:
                        // The VIDYA branch passes a fixed 0.65 as its extra argument, as does
                        // every other Vidya call in this class.
                        work = averages.Vidya(cursor, relative, kSmooth, (0.65), StringLookup.ResourceLookup.GetString(24598));
                        break;
                }
                work.CopyValuesTo(relative, StringLookup.ResourceLookup.GetString(24598));
            }
            if (kDoubleSmooth > 1) {
                switch (smoothingType) {
                    case JalvaDor.IndicatorType.SimpleMovingAverage:
                        work = averages.SimpleMovingAverage(cursor, relative, kDoubleSmooth, StringLookup.ResourceLookup.GetString(24598));
                        break;
                    case JalvaDor.IndicatorType.ExponentialMovingAverage:
                        work = averages.ExponentialMovingAverage(cursor, relative, kDoubleSmooth, StringLookup.ResourceLookup.GetString(24598));
                        break;
                    case JalvaDor.IndicatorType.TimeSeriesMovingAverage:
                        work = averages.TimeSeriesMovingAverage(cursor, relative, kDoubleSmooth, StringLookup.ResourceLookup.GetString(24598));
                        break;
                    case JalvaDor.IndicatorType.TriangularMovingAverage:
                        work = averages.TriangularMovingAverage(cursor, relative, kDoubleSmooth, StringLookup.ResourceLookup.GetString(24598));
                        break;
                    case JalvaDor.IndicatorType.VariableMovingAverage:
                        work = averages.VariableMovingAverage(cursor, relative, kDoubleSmooth, StringLookup.ResourceLookup.GetString(24598));
                        break;
                    case JalvaDor.IndicatorType.WeightedMovingAverage:
                        work = averages.WeightedMovingAverage(cursor, relative, kDoubleSmooth, StringLookup.ResourceLookup.GetString(24598));
                        break;
                    case JalvaDor.IndicatorType.VIDYA:
                        work = averages.Vidya(cursor, relative, kDoubleSmooth, (0.65), StringLookup.ResourceLookup.GetString(24598));
                        break;
                }
                work.CopyValuesTo(relative, StringLookup.ResourceLookup.GetString(24598));
            }
            if (kSmooth > 1) {
                switch (smoothingType) {
                    case JalvaDor.IndicatorType.SimpleMovingAverage:
                        work = averages.SimpleMovingAverage(cursor, range, kSmooth, StringLookup.ResourceLookup.GetString(24586));
                        break;
                    case JalvaDor.IndicatorType.ExponentialMovingAverage:
                        work = averages.ExponentialMovingAverage(cursor, range, kSmooth, StringLookup.ResourceLookup.GetString(24586));
                        break;
                    case JalvaDor.IndicatorType.TimeSeriesMovingAverage:
                        work = averages.TimeSeriesMovingAverage(cursor, range, kSmooth, StringLookup.ResourceLookup.GetString(24586));
                        break;
                    case JalvaDor.IndicatorType.TriangularMovingAverage:
                        work = averages.TriangularMovingAverage(cursor, range, kSmooth, StringLookup.ResourceLookup.GetString(24586));
                        break;
                    case JalvaDor.IndicatorType.VariableMovingAverage:
                        work = averages.VariableMovingAverage(cursor, range, kSmooth, StringLookup.ResourceLookup.GetString(24586));
                        break;
                    case JalvaDor.IndicatorType.WeightedMovingAverage:
                        work = averages.WeightedMovingAverage(cursor, range, kSmooth, StringLookup.ResourceLookup.GetString(24586));
                        break;
                    case JalvaDor.IndicatorType.VIDYA:
                        work = averages.Vidya(cursor, range, kSmooth, (0.65), StringLookup.ResourceLookup.GetString(24586));
                        break;
                }
                work.CopyValuesTo(range, StringLookup.ResourceLookup.GetString(24586));
            }
            if (kDoubleSmooth > 1) {
                switch (smoothingType) {
                    case JalvaDor.IndicatorType.SimpleMovingAverage:
                        work = averages.SimpleMovingAverage(cursor, range, kDoubleSmooth, StringLookup.ResourceLookup.GetString(24586));
                        break;
                    case JalvaDor.IndicatorType.ExponentialMovingAverage:
                        work = averages.ExponentialMovingAverage(cursor, range, kDoubleSmooth, StringLookup.ResourceLookup.GetString(24586));
                        break;
                    case JalvaDor.IndicatorType.TimeSeriesMovingAverage:
                        work = averages.TimeSeriesMovingAverage(cursor, range, kDoubleSmooth, StringLookup.ResourceLookup.GetString(24586));
                        break;
                    case JalvaDor.IndicatorType.TriangularMovingAverage:
                        work = averages.TriangularMovingAverage(cursor, range, kDoubleSmooth, StringLookup.ResourceLookup.GetString(24586));
                        break;
                    case JalvaDor.IndicatorType.VariableMovingAverage:
                        work = averages.VariableMovingAverage(cursor, range, kDoubleSmooth, StringLookup.ResourceLookup.GetString(24586));
                        break;
                    case JalvaDor.IndicatorType.WeightedMovingAverage:
                        work = averages.WeightedMovingAverage(cursor, range, kDoubleSmooth, StringLookup.ResourceLookup.GetString(24586));
                        break;
                    case JalvaDor.IndicatorType.VIDYA:
                        work = averages.Vidya(cursor, range, kDoubleSmooth, (0.65), StringLookup.ResourceLookup.GetString(24586));
                        break;
                }
                work.CopyValuesTo(range, StringLookup.ResourceLookup.GetString(24586));
            }
            // Example: relative 2 and range 8 give halfRange 4 and a value of 100 * 2 / 4 = 50.
            for (bar = kPeriods + 1; bar != recordCount + 1; bar++) {
                double? numerator = relative.Value(bar);
                double? halfRange = 0.5 * range.Value(bar);
                // When numerator equals halfRange or halfRange is zero, value is not reassigned,
                // and the bar stores whatever value last held. If the first bar here is skipped,
                // it gets the last figure from the relative loop above.
                if (numerator != halfRange &&
                halfRange != 0) {
                    value = 100.0 * (numerator / halfRange);
                }
                smi.Value(bar, value);
            }
            // The signal, when present, is added to result before smi, so it comes first in the
            // table.
            if (dPeriods > 1) {
                switch (signalType) {
                    case JalvaDor.IndicatorType.SimpleMovingAverage:
                        work = averages.SimpleMovingAverage(cursor, smi, dPeriods, StringLookup.ResourceLookup.GetString(24612));
                        break;
                    case JalvaDor.IndicatorType.ExponentialMovingAverage:
                        work = averages.ExponentialMovingAverage(cursor, smi, dPeriods, StringLookup.ResourceLookup.GetString(24612));
                        break;
                    case JalvaDor.IndicatorType.TimeSeriesMovingAverage:
                        work = averages.TimeSeriesMovingAverage(cursor, smi, dPeriods, StringLookup.ResourceLookup.GetString(24612));
                        break;
                    case JalvaDor.IndicatorType.TriangularMovingAverage:
                        work = averages.TriangularMovingAverage(cursor, smi, dPeriods, StringLookup.ResourceLookup.GetString(24612));
                        break;
                    case JalvaDor.IndicatorType.VariableMovingAverage:
                        work = averages.VariableMovingAverage(cursor, smi, dPeriods, StringLookup.ResourceLookup.GetString(24612));
                        break;
                    case JalvaDor.IndicatorType.WeightedMovingAverage:
                        work = averages.WeightedMovingAverage(cursor, smi, dPeriods, StringLookup.ResourceLookup.GetString(24612));
                        break;
                    case JalvaDor.IndicatorType.VIDYA:
                        work = averages.Vidya(cursor, smi, dPeriods, (0.65), StringLookup.ResourceLookup.GetString(24612));
                        break;
                }
                var signal = new DataSeries(recordCount, StringLookup.ResourceLookup.GetString(24612));
                work.CopyValuesTo(signal, StringLookup.ResourceLookup.GetString(24612));
                result.AddColumn(signal);
            }
            result.AddColumn(smi);
            return result;
        }

        public DataTable HistoricalVolatility(MarketDataCursor cursor, DataSeries price)
        {
            // Defaults to 30 periods, a barHistory of 365 and 2 standard deviations, with a name
            // from the resource lookup.
            return HistoricalVolatility(cursor, price, 30, 365, 2, StringLookup.ResourceLookup.GetString(19552));
        }

        /// <summary>
        /// Scales the rolling standard deviation of base-10 log price ratios by the square root of
        /// barHistory. One series holds the log ratios, is overwritten with the scaled result, and
        /// is renamed to name at the end. The cursor is only passed on to StandardDeviation.
        /// </summary>
        public DataTable HistoricalVolatility(MarketDataCursor cursor, DataSeries price, int periods, int barHistory, int standardDeviations, string name)
        {
            var result = new DataTable();
            GeneralIndicators general = new GeneralIndicators();
            int bar;
            double? value;
            int recordCount = cursor.RecordCount();
            var field = new DataSeries(recordCount, StringLookup.ResourceLookup.GetString(24620));
            for (bar = 2; bar < recordCount + 1; bar++) {
                double current = price.Value(bar).Value;
                // Example: prices 100 then 110 give log10(1.1) ≈ 0.0414 on the second bar. Bar 1
                // has no prior price and stays unwritten.
                value = Math.Log10(current / price.Value(bar - 1).Value);
                field.Value(bar, value);
            }
            // The log-ratio series must be complete before this call, because the loop below
            // overwrites the same series with scaled results.
            DataTable deviation = general.StandardDeviation(cursor, field, periods, standardDeviations, JalvaDor.IndicatorType.SimpleMovingAverage, StringLookup.ResourceLookup.GetString(24632));
            for (bar = 2; bar < recordCount + 1; bar++) {
                double factor = Math.Sqrt(barHistory);
                // Example: a deviation of 0.01 with barHistory 365 gives 0.01 * 19.105 ≈ 0.191.
                value = deviation.Value(StringLookup.ResourceLookup.GetString(24632), bar) * factor;
                field.Value(bar, value);
            }
            field.Name = name;
            result.AddColumn(field);
            return result;
        }

        /// <summary>
        /// Works on the table alone, without a cursor; the result length comes from the column read
        /// into close, and bar 1 stays unwritten.
        /// </summary>
        public DataTable ElderForceIndex(DataTable table, string name)
        {
            var result = new DataTable();
            var close = table.GetColumn(StringLookup.ResourceLookup.GetString(24170));
            var volume = table.GetColumn(StringLookup.ResourceLookup.GetString(24450));
            int recordCount = close.RecordCount();
            var field = new DataSeries();
            field.Initialize(recordCount, name);
            for (int bar = 2; bar < recordCount + 1; bar++) {
                // The change is the current close minus the previous close, times this bar's
                // volume. Example: closes 10 then 9 on 500 shares give -500.
                double? value = (close.Value(bar) - close.Value(bar - 1)) * volume.Value(bar);
                field.Value(bar, value);
            }
            result.AddColumn(field);
            return result;
        }

        /// <summary>
        /// Takes the larger of the absolute bar-to-bar changes in the high and low columns, from
        /// bar 2. Example: high 10 to 10.5 and low 9.8 to 9.2 give 0.5 and 0.6, so 0.6 is stored.
        /// </summary>
        public DataTable ElderThermometer(DataTable table, string name)
        {
            var result = new DataTable();
            var high = table.GetColumn(StringLookup.ResourceLookup.GetString(23920));
            var low = table.GetColumn(StringLookup.ResourceLookup.GetString(23932));
            int recordCount = low.RecordCount();
            var field = new DataSeries();
            field.Initialize(recordCount, name);
            for (int bar = 2; bar < recordCount + 1; bar++) {
                double highChange = Math.Abs(high.ValueEx(bar) - high.ValueEx(bar - 1));
                double lowChange = Math.Abs(low.ValueEx(bar - 1) - low.ValueEx(bar));
                double value = Math.Max(highChange, lowChange);
                field.Value(bar, value);
            }
            result.AddColumn(field);
            return result;
        }

        /// <summary>
        /// Divides each bar's span by its volume after the volume is divided by 100000000. Example:
        /// a span of 2 on 50,000,000 shares gives 2 / 0.5 = 4. A null high, low or volume makes the
        /// bar's value null.
        /// </summary>
        public DataTable MarketFacilitationIndex(DataTable table, string name)
        {
            var result = new DataTable();
            var high = table.GetColumn(StringLookup.ResourceLookup.GetString(23920));
            var low = table.GetColumn(StringLookup.ResourceLookup.GetString(23932));
            var volume = table.GetColumn(StringLookup.ResourceLookup.GetString(24450));
            int recordCount = volume.RecordCount();
            var field = new DataSeries();
            field.Initialize(recordCount, name);
            for (int bar = 2; bar < recordCount + 1; bar++) {
                double? range = high.Value(bar) - low.Value(bar);
                double scale = 100000000;
                double? scaledVolume = volume.Value(bar) / scale;
                field.Value(bar, range / scaledVolume);
            }
            result.AddColumn(field);
            return result;
        }

        /// <summary>
        /// Builds the high-low span on every bar, bar 1 included, and returns the table from
        /// MovingAverageCalculator.MovingAverage as it is. type picks the average, and the same
        /// name is given to the span series and to MovingAverage.
        /// </summary>
        public DataTable RangeMovingAverage(MarketDataCursor cursor, DataTable table, int periods, JalvaDor.IndicatorType type, string name)
        {
            var high = table.GetColumn(StringLookup.ResourceLookup.GetString(23920));
            var low = table.GetColumn(StringLookup.ResourceLookup.GetString(23932));
            int recordCount = low.RecordCount();
            var field = new DataSeries();
            field.Initialize(recordCount, name);
            for (int bar = 1; bar < recordCount + 1; bar++) {
                field.Value(bar, high.Value(bar) - low.Value(bar));
            }
            MovingAverageCalculator averages = new MovingAverageCalculator();
            return averages.MovingAverage(cursor, field, periods, type, name);
        }

        /// <summary>
        /// Takes the log of the span between the highest and lowest values over periods, divided by
        /// the log of periods. Example: periods 10 and a span of 10 give ln 10 / ln 10 = 1. Bars 1
        /// to periods are then set to 0, overwriting what the first loop computed there.
        /// </summary>
        public DataTable FractalDimension(MarketDataCursor cursor, DataTable table, int periods, string name)
        {
            var result = new DataTable();
            int recordCount = table.GetColumn(StringLookup.ResourceLookup.GetString(23932)).RecordCount();
            var field = new DataSeries();
            field.Initialize(recordCount, name);
            var general = new GeneralIndicators();
            // Both helper tables use the same column name, but each is a separate table, so
            // highest and lowest do not collide.
            var highest = general.HighestHighValue(cursor, table.GetColumn(StringLookup.ResourceLookup.GetString(23920)), periods, StringLookup.ResourceLookup.GetString(24644)).GetColumn(StringLookup.ResourceLookup.GetString(24644));
            var lowest = general.LowestLowValue(cursor, table.GetColumn(StringLookup.ResourceLookup.GetString(23932)), periods, StringLookup.ResourceLookup.GetString(24644)).GetColumn(StringLookup.ResourceLookup.GetString(24644));
            for (int bar = 1; bar < recordCount + 1; bar++) {
                field.Value(bar, (Math.Log(highest.ValueEx(bar) - lowest.ValueEx(bar)) / Math.Log(periods)));
            }
            for (int bar = 1; bar < periods + 1; bar++) {
                field.Value(bar, 0);
            }
            result.AddColumn(field);
            return result;
        }

        /// <summary>
        /// Relates upward open-to-close movement to all such movement, summed from bar 2 to the
        /// current bar without a window. A bar closing above its open adds to upSum. Any other bar,
        /// including an equal or null close, adds open minus close to downSum. Example: up 2 and
        /// down 1 give 100 * 2 / 3 ≈ 66.67.
        /// </summary>
        public DataTable IntradayMomentumIndex(DataTable table, string name)
        {
            var result = new DataTable();
            var open = table.GetColumn(StringLookup.ResourceLookup.GetString(24466));
            var close = table.GetColumn(StringLookup.ResourceLookup.GetString(24170));
            int recordCount = close.RecordCount();
            var field = new DataSeries();
            field.Initialize(recordCount, name);
            double upSum = 0;
            double downSum = 0;
            double previousUpSum = 0;
            double previousDownSum = 0;
            for (int bar = 2; bar < recordCount + 1; bar++) {
                if (close.Value(bar) > open.Value(bar)) {
                    upSum = previousUpSum + (close.ValueEx(bar) - open.ValueEx(bar));
                } else {
                    downSum = previousDownSum + (open.ValueEx(bar) - close.ValueEx(bar));
                }
                field.Value(bar, 100 * (upSum / (upSum + downSum)));
                // The sums carry forward through previousUpSum and previousDownSum, so only the
                // side chosen on a bar grows on that bar.
                previousUpSum = upSum;
                previousDownSum = downSum;
            }
            result.AddColumn(field);
            return result;
        }

        /// <summary>
        /// Gives the percentage gap between a short and a long Vidya of source: the absolute
        /// difference divided by the long average, times 100. Example: short 102 and long 100 give
        /// 2. Bars 1 to longPeriods are then set to 0.
        /// </summary>
        public DataTable VidyaOscillator(MarketDataCursor cursor, DataSeries source, int shortPeriods, int longPeriods, string name)
        {
            var result = new DataTable();
            int recordCount = source.RecordCount();
            var field = new DataSeries();
            field.Initialize(recordCount, name);
            MovingAverageCalculator averages = new MovingAverageCalculator();
            // Both averages are requested under the same column name, but they live in separate
            // tables, so shortAverage and longAverage stay distinct.
            var shortAverage = averages.Vidya(cursor, source, shortPeriods, (0.65), StringLookup.ResourceLookup.GetString(24644)).GetColumn(StringLookup.ResourceLookup.GetString(24644));
            var longAverage = averages.Vidya(cursor, source, longPeriods, (0.65), StringLookup.ResourceLookup.GetString(24644)).GetColumn(StringLookup.ResourceLookup.GetString(24644));
            for (int bar = 1; bar < recordCount + 1; bar++) {
                double scale = 100;
                double difference = Math.Abs(shortAverage.ValueEx(bar) - longAverage.ValueEx(bar));
                double? ratio = difference / longAverage.Value(bar);
                field.Value(bar, scale * ratio);
            }
            for (int bar = 1; bar < longPeriods + 1; bar++) {
                field.Value(bar, 0);
            }
            result.AddColumn(field);
            return result;
        }

        /// <summary>
        /// Builds two series, each named name plus a suffix. From bar periods on, it compares the
        /// bar's high with an earlier low, and an earlier high with the bar's low. Each gap is
        /// divided by the averaged CalculateDirectionalMovement output at the earlier bar times the
        /// square root of that bar's index. Bars 1 to 2 * periods - 1 are finally zeroed.
        /// </summary>
        public DataTable RandomWalkIndex(MarketDataCursor cursor, DataTable table, int periods, string name)
        {
            var result = new DataTable();
            int recordCount = table.GetColumn(StringLookup.ResourceLookup.GetString(23932)).RecordCount();
            var highIndex = new DataSeries();
            highIndex.Initialize(recordCount, name + StringLookup.ResourceLookup.GetString(24650));
            var lowIndex = new DataSeries();
            lowIndex.Initialize(recordCount, name + StringLookup.ResourceLookup.GetString(24664));
            var high = table.GetColumn(StringLookup.ResourceLookup.GetString(23920));
            var low = table.GetColumn(StringLookup.ResourceLookup.GetString(23932));
            MovingAverageCalculator averages = new MovingAverageCalculator();
            IndicatorCalculator transformer = new IndicatorCalculator();
            var averageRange = averages.SimpleMovingAverage(cursor, transformer.CalculateDirectionalMovement(cursor, table, StringLookup.ResourceLookup.GetString(24644)).GetColumn(StringLookup.ResourceLookup.GetString(24644)), periods, StringLookup.ResourceLookup.GetString(24644)).GetColumn(StringLookup.ResourceLookup.GetString(24644));
            for (int bar = periods; bar < recordCount + 1; bar++) {
                // Each pass overwrites highIndex and lowIndex at bar, so the pass with the
                // smallest back, bar - periods + 1, is what remains. Example: periods 3 and bar 10
                // try back 9 then 8, keeping (high at 10 - low at 8) / (average at 8 * square root
                // of 8). With periods 1 the loop does not run.
                for (int back = bar - 1; back > bar - periods; back--) {
                    double? highMove = high.Value(bar) - low.Value(back);
                    double? divisor = averageRange.Value(back) * Math.Sqrt(back);
                    highIndex.Value(bar, highMove / divisor);
                    double? lowMove = high.Value(back) - low.Value(bar);
                    divisor = averageRange.Value(back) * Math.Sqrt(back);
                    lowIndex.Value(bar, lowMove / divisor);
                }
            }
            for (int bar = 1; bar < periods * 2; bar++) {
                highIndex.Value(bar, 0);
                lowIndex.Value(bar, 0);
            }
            result.AddColumn(highIndex);
            result.AddColumn(lowIndex);
            return result;
        }

        /// <summary>
        /// Measures the volume-weighted position of the close within a range widened to the
        /// previous close. The result is smoothed by an exponential moving average over periods and
        /// divided by the same kind of average of volume. Bars 1 to periods are finally set to 0.
        /// </summary>
        public DataTable TwiggsMoneyFlow(MarketDataCursor cursor, DataTable table, int periods, string name)
        {
            var result = new DataTable();
            var high = table.GetColumn(StringLookup.ResourceLookup.GetString(23920));
            var low = table.GetColumn(StringLookup.ResourceLookup.GetString(23932));
            var close = table.GetColumn(StringLookup.ResourceLookup.GetString(24170));
            var volume = table.GetColumn(StringLookup.ResourceLookup.GetString(24450));
            int recordCount = close.RecordCount();
            var field = new DataSeries();
            field.Initialize(recordCount, name);
            MovingAverageCalculator averages = new MovingAverageCalculator();
            var averageVolume = averages.ExponentialMovingAverage(cursor, table.GetColumn(StringLookup.ResourceLookup.GetString(24450)), periods, StringLookup.ResourceLookup.GetString(24644)).GetColumn(StringLookup.ResourceLookup.GetString(24644));
            var trueHigh = new DataSeries();
            var trueLow = new DataSeries();
            trueLow.Initialize(recordCount, StringLookup.ResourceLookup.GetString(24644));
            trueHigh.Initialize(recordCount, StringLookup.ResourceLookup.GetString(24644));
            for (int bar = 2; bar < recordCount + 1; bar++) {
                // trueHigh and trueLow stretch the bar's high and low to the previous close when
                // it lies outside them; bar 1 has no prior close and is left unset.
                trueHigh.Value(bar, Math.Max(high.ValueEx(bar), close.ValueEx(bar - 1)));
                trueLow.Value(bar, Math.Min(low.ValueEx(bar), close.ValueEx(bar - 1)));
            }
            for (int bar = 2; bar < recordCount + 1; bar++) {
                double? closeToLow = close.Value(bar) - trueLow.Value(bar);
                double? highToClose = trueHigh.Value(bar) - close.Value(bar);
                double? location = closeToLow - highToClose;
                double? trueRange = trueHigh.Value(bar) - trueLow.Value(bar);
                // Example: trueHigh 12, trueLow 10 and a close of 11.5 give location 1.5 - 0.5 = 1
                // and trueRange 2, so the bar contributes half its volume.
                double? value = (location / trueRange) * volume.Value(bar);
                field.Value(bar, value);
            }
            // field is replaced by the averaged column, so the division below works on smoothed
            // values rather than on the raw ones.
            field = averages.ExponentialMovingAverage(cursor, field, periods, name).GetColumn(name);
            for (int bar = 2; bar < recordCount + 1; bar++) {
                // Example: an averaged flow of 400 over an average volume of 1000 stores 0.4.
                field.Value(bar, field.Value(bar) / averageVolume.Value(bar));
            }
            for (int bar = 1; bar < periods + 1; bar++) {
                field.Value(bar, 0);
            }
            result.AddColumn(field);
            return result;
        }
    }
}
