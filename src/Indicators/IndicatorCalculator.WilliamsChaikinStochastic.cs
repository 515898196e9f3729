/*
 * Computes several price-based indicators from a MarketDataCursor and a DataTable of price
 * columns, returning each result as a DataTable. Each computing method walks the shared cursor
 * record by record, reads columns by keys from StringLookup, and moves the cursor back to the
 * first record before returning. The smoothed variants pass intermediate series to a
 * MovingAverageCalculator chosen by an IndicatorType switch. They then read the averaged column
 * back by the key they gave it. Public wrappers fix the output column name and delegate to the
 * methods that take a name.
 */
using System;
using JalvaDor;
using DataTables;
using MovingAverages;
using StringResources;

namespace Indicators
{
	internal partial class IndicatorCalculator
	{
		/// <summary>
		/// For each window of periods consecutive records, finds the largest high and smallest low,
		/// then writes (highest - close) / (highest - lowest) * -100 at the window's last record.
		/// Example: highest 10, lowest 5, close 7 gives (3 / 5) * -100 = -60. Positions before the
		/// first full window are never written.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DataTable CalculateWilliamsPercentR(MarketDataCursor cursor, DataTable data, int periods, string name)
		{
			DataTable result = new DataTable();
			int recordCount = cursor.RecordCount();
			DataSeries series = new DataSeries(recordCount, name);
			// The first window begins at start - periods = 2, so with periods 14 the first value
			// lands at position 15.
			int start = periods + 2;
			cursor.Position = start;
			for (int record = start; record < recordCount + 2; record++)
			{
				/// <summary>
				/// Rewind to the window's first record; the inner loop then walks forward periods
				/// records, so the window covers record - periods through record - 1.
				/// </summary>
				cursor.Position = record - periods;
				/// <summary>
				/// The highest high starts at 0, while the lowest low is seeded from the first
				/// record of the window.
				/// </summary>
				double? highest = new Nullable<double>(default(double));
				double? lowest = data.GetColumn(StringLookup.P3oGDq1uTd(23932)).Value(cursor.Position);
				for (int period = 1; period < periods + 1; period++)
				{
					double? high = data.GetColumn(StringLookup.P3oGDq1uTd(23920)).Value(cursor.Position);
					// Lifted nullable comparisons are false when either side is null, so a missing
					// high or low never replaces the running extreme; if the seed low is null,
					// lowest stays null and so does this window's output.
					if (high > highest)
					{
						highest = high;
					}
					double? low = data.GetColumn(StringLookup.P3oGDq1uTd(23932)).Value(cursor.Position);
					if (low < lowest)
					{
						lowest = low;
					}
					cursor.MoveNext();
				}
				/// <summary>
				/// The inner loop leaves the cursor one past the window, so step back to its last
				/// record, where close is read and the result is stored.
				/// </summary>
				cursor.MovePrevious();
				double? close = data.GetColumn(StringLookup.P3oGDq1uTd(24170)).Value(cursor.Position);
				/// <summary>
				/// Any null operand makes the stored value null; when highest equals lowest the
				/// double division yields infinity or NaN rather than throwing.
				/// </summary>
				series.Value(cursor.Position, (highest - close) / (highest - lowest) * -100.0);
				cursor.MoveNext();
			}
			// Reset so the next user of the shared cursor starts at the first record.
			cursor.MoveFirst();
			result.AddColumn(series);
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DataTable CalculateAccumulativeSwingIndex(MarketDataCursor cursor, DataTable data)
		{
			return this.CalculateSwingAccumulation(cursor, data, StringLookup.P3oGDq1uTd(24922));
		}

		/// <summary>
		/// Keeps a running total of a per-record swing. Each swing is current close minus true low
		/// on an up close, current close minus true high on a down close, and 0 when the close is
		/// unchanged. Example: previous close 10, high 12, low 9, close 11 gives true low 9 and a
		/// swing of 2 added to the prior total.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DataTable CalculateSwingAccumulation(MarketDataCursor cursor, DataTable data, string name)
		{
			DataTable result = new DataTable();
			int recordCount = cursor.RecordCount();
			DataSeries series = new DataSeries(recordCount, name);
			// Starts at 2 because every step reads position - 1; the recordCount - 1 iterations
			// end at position recordCount, and position 1 of the series is never written here.
			cursor.Position = 2;
			for (int record = 1; record < recordCount; record++)
			{
				/// <summary>
				/// True high is the larger of previous close and current high; true low below is
				/// the smaller of previous close and current low.
				/// </summary>
				double trueHigh = data.GetColumn(StringLookup.P3oGDq1uTd(24170)).ValueEx(cursor.Position - 1);
				if (data.GetColumn(StringLookup.P3oGDq1uTd(23920)).ValueEx(cursor.Position) > trueHigh)
				{
					trueHigh = data.GetColumn(StringLookup.P3oGDq1uTd(23920)).ValueEx(cursor.Position);
				}
				double trueLow = data.GetColumn(StringLookup.P3oGDq1uTd(24170)).ValueEx(cursor.Position - 1);
				if (data.GetColumn(StringLookup.P3oGDq1uTd(23932)).ValueEx(cursor.Position) < trueLow)
				{
					trueLow = data.GetColumn(StringLookup.P3oGDq1uTd(23932)).ValueEx(cursor.Position);
				}
				double current = data.GetColumn(StringLookup.P3oGDq1uTd(24170)).ValueEx(cursor.Position);
				double previous = data.GetColumn(StringLookup.P3oGDq1uTd(24170)).ValueEx(cursor.Position - 1);
				double swing;
				if (current > previous)
				{
					swing = current - trueLow;
				}
				else if (current < previous)
				{
					swing = current - trueHigh;
				}
				else
				{
					swing = 0.0;
				}
				/// <summary>
				/// Each total builds on the one written in the previous iteration, so records must
				/// be processed in ascending order.
				/// </summary>
				series.Value(cursor.Position, new Nullable<double>(swing + series.ValueEx(cursor.Position - 1)));
				cursor.MoveNext();
			}
			cursor.MoveFirst();
			result.AddColumn(series);
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DataTable CreateOscillatorFromSeries(MarketDataCursor cursor, DataSeries source, int shortPeriods, int longPeriods, int mode)
		{
			return this.CalculateOscillator(cursor, source, shortPeriods, longPeriods, mode, StringLookup.P3oGDq1uTd(20596));
		}

		/// <summary>
		/// Builds short and long simple moving averages of source and combines them per record.
		/// Mode 1 writes short minus long, and mode 2 writes (short - long) / long * 100. For
		/// example, short 105 and long 100 give 5 in mode 2. Any other mode writes 0 for every
		/// record.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DataTable CalculateOscillator(MarketDataCursor cursor, DataSeries source, int shortPeriods, int longPeriods, int mode, string name)
		{
			MovingAverageCalculator factory = new MovingAverageCalculator();
			DataTable result = new DataTable();
			// Declared outside the loop, so in mode 2 a record whose long average is not above 0,
			// or is null, repeats the previous record's output.
			double? value = new Nullable<double>(default(double));
			int recordCount = cursor.RecordCount();
			DataSeries series = new DataSeries(recordCount, name);
			DataTable shortAverage = factory.SimpleMovingAverage(cursor, source, shortPeriods, StringLookup.P3oGDq1uTd(24806));
			DataTable longAverage = factory.SimpleMovingAverage(cursor, source, longPeriods, StringLookup.P3oGDq1uTd(24996));
			for (int record = 1; record < recordCount + 1; record++)
			{
				if (mode == 1)
				{
					value = shortAverage.GetColumn(StringLookup.P3oGDq1uTd(24806)).Value(cursor.Position) - longAverage.GetColumn(StringLookup.P3oGDq1uTd(24996)).Value(cursor.Position);
				}
				else if (mode == 2)
				{
					double? longValue = longAverage.GetColumn(StringLookup.P3oGDq1uTd(24996)).Value(cursor.Position);
					if (longValue > 0.0)
					{
						double? shortValue = shortAverage.GetColumn(StringLookup.P3oGDq1uTd(24806)).Value(cursor.Position);
						value = (shortValue - longValue) / longValue * 100.0;
					}
				}
				/// <summary>
				/// Stored by the loop counter, 1 through recordCount, not by cursor.Position.
				/// </summary>
				series.Value(record, value);
				cursor.MoveNext();
			}
			cursor.MoveFirst();
			result.AddColumn(series);
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DataTable CalculateSmoothedOscillator(MarketDataCursor cursor, DataTable data, int maPeriods, int rocPeriods, IndicatorType maType)
		{
			return this.CalculateSmoothedStochastic(cursor, data, maPeriods, rocPeriods, maType, StringLookup.P3oGDq1uTd(19110));
		}

		/// <summary>
		/// Computes the percent rate of change of a smoothed high-low range. It fills range with
		/// high minus low for each record and averages it with the maType moving average. Each
		/// output is (current - previous) / previous * 100, where previous is the average
		/// rocPeriods records earlier. Example: previous 2.0, current 2.5 gives (2.0 - 2.5) / 2.0 *
		/// -100 = 25.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DataTable CalculateSmoothedStochastic(MarketDataCursor cursor, DataTable data, int maPeriods, int rocPeriods, IndicatorType maType, string name)
		{
			MovingAverageCalculator factory = new MovingAverageCalculator();
			DataTable result = new DataTable();
			DataTable average = null;
			double? value = new Nullable<double>(default(double));
			int recordCount = cursor.RecordCount();
			DataSeries series = new DataSeries(recordCount, name);
			DataSeries range = new DataSeries(recordCount, StringLookup.P3oGDq1uTd(25006));
			// Rewound explicitly because the range loop stores by cursor.Position.
			cursor.MoveFirst();
			for (int record = 1; record < recordCount + 1; record++)
			{
				double? high = data.GetColumn(StringLookup.P3oGDq1uTd(23920)).Value(cursor.Position);
				double? low = data.GetColumn(StringLookup.P3oGDq1uTd(23932)).Value(cursor.Position);
				range.Value(cursor.Position, high - low);
				cursor.MoveNext();
			}
			// Every case stores the average under the same lookup key, so the read-back below does
			// not depend on maType; VIDYA also takes a fixed 0.65 argument.
			switch (maType)
			{
			case IndicatorType.SimpleMovingAverage:
				average = factory.SimpleMovingAverage(cursor, range, maPeriods, StringLookup.P3oGDq1uTd(25014));
				break;
			case IndicatorType.ExponentialMovingAverage:
				average = factory.ExponentialMovingAverage(cursor, range, maPeriods, StringLookup.P3oGDq1uTd(25014));
				break;
			case IndicatorType.TimeSeriesMovingAverage:
				average = factory.TimeSeriesMovingAverage(cursor, range, maPeriods, StringLookup.P3oGDq1uTd(25014));
				break;
			case IndicatorType.TriangularMovingAverage:
				average = factory.TriangularMovingAverage(cursor, range, maPeriods, StringLookup.P3oGDq1uTd(25014));
				break;
			case IndicatorType.VariableMovingAverage:
				average = factory.VariableMovingAverage(cursor, range, maPeriods, StringLookup.P3oGDq1uTd(25014));
				break;
			case IndicatorType.WeightedMovingAverage:
				average = factory.WeightedMovingAverage(cursor, range, maPeriods, StringLookup.P3oGDq1uTd(25014));
				break;
			case IndicatorType.VIDYA:
				average = factory.Vidya(cursor, range, maPeriods, 0.65, StringLookup.P3oGDq1uTd(25014));
				break;
			}
			// An IndicatorType outside these cases leaves average null and throws before any
			// output is written.
			if (average == null)
			{
				throw new ArgumentNullException();
			}
			// Starting at rocPeriods + 1 keeps the look-back index Position - rocPeriods at 1 or
			// above.
			int start = rocPeriods + 1;
			cursor.Position = start;
			for (int record = start; record < recordCount + 1; record++)
			{
				double? previous = average.GetColumn(StringLookup.P3oGDq1uTd(25014)).Value(cursor.Position - rocPeriods);
				double? current = average.GetColumn(StringLookup.P3oGDq1uTd(25014)).Value(cursor.Position);
				/// <summary>
				/// A zero average on either side skips the division and the record repeats the last
				/// computed rate (0 before the first); a null average passes this test and yields
				/// null.
				/// </summary>
				if (previous != 0.0 && current != 0.0)
				{
					value = (previous - current) / previous * -100.0;
				}
				series.Value(record, value);
				cursor.MoveNext();
			}
			cursor.MoveFirst();
			result.AddColumn(series);
			return result;
		}

		/// <summary>
		/// Computes a stochastic percentK, (close - lowest) / (highest - lowest) * 100, over
		/// windows of kPeriods records, with the same windowing as the Williams method. Example:
		/// close 7, lowest 5, highest 10 gives 40. With kSlowing above 1, the maType average of
		/// percentK replaces result; otherwise the raw series goes into the new table. A dPeriods
		/// average of the chosen percentK is then added as a signal column.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DataTable CalculateSlowStochastic(MarketDataCursor cursor, DataTable data, int kPeriods, int kSlowing, int dPeriods, IndicatorType maType)
		{
			MovingAverageCalculator factory = new MovingAverageCalculator();
			DataTable signal = null;
			DataTable result = new DataTable();
			int recordCount = cursor.RecordCount();
			DataSeries percentK = new DataSeries(recordCount, StringLookup.P3oGDq1uTd(24578));
			int start = kPeriods + 2;
			cursor.Position = start;
			for (int record = start; record < recordCount + 2; record++)
			{
				cursor.Position = record - kPeriods;
				/// <summary>
				/// Unlike the Williams method, both extremes are seeded from the window's first
				/// record.
				/// </summary>
				double? highest = data.GetColumn(StringLookup.P3oGDq1uTd(23920)).Value(cursor.Position);
				double? lowest = data.GetColumn(StringLookup.P3oGDq1uTd(23932)).Value(cursor.Position);
				for (int period = 1; period < kPeriods + 1; period++)
				{
					double? high = data.GetColumn(StringLookup.P3oGDq1uTd(23920)).Value(cursor.Position);
					if (high > highest)
					{
						highest = high;
					}
					double? low = data.GetColumn(StringLookup.P3oGDq1uTd(23932)).Value(cursor.Position);
					if (low < lowest)
					{
						lowest = low;
					}
					cursor.MoveNext();
				}
				cursor.MovePrevious();
				double? close = data.GetColumn(StringLookup.P3oGDq1uTd(24170)).Value(cursor.Position);
				percentK.Value(cursor.Position, (close - lowest) / (highest - lowest) * 100.0);
				cursor.MoveNext();
			}
			if (kSlowing > 1)
			{
				// The factory's table becomes the result, and it must hold its column under the
				// percentK key for the read-back below.
				result = null;
				switch (maType)
				{
				case IndicatorType.SimpleMovingAverage:
					result = factory.SimpleMovingAverage(cursor, percentK, kSlowing, StringLookup.P3oGDq1uTd(24578));
					break;
				case IndicatorType.ExponentialMovingAverage:
					result = factory.ExponentialMovingAverage(cursor, percentK, kSlowing, StringLookup.P3oGDq1uTd(24578));
					break;
				case IndicatorType.TimeSeriesMovingAverage:
					result = factory.TimeSeriesMovingAverage(cursor, percentK, kSlowing, StringLookup.P3oGDq1uTd(24578));
					break;
				case IndicatorType.TriangularMovingAverage:
					result = factory.TriangularMovingAverage(cursor, percentK, kSlowing, StringLookup.P3oGDq1uTd(24578));
					break;
				case IndicatorType.VariableMovingAverage:
					result = factory.VariableMovingAverage(cursor, percentK, kSlowing, StringLookup.P3oGDq1uTd(24578));
					break;
				case IndicatorType.WeightedMovingAverage:
					result = factory.WeightedMovingAverage(cursor, percentK, kSlowing, StringLookup.P3oGDq1uTd(24578));
					break;
				case IndicatorType.VIDYA:
					result = factory.Vidya(cursor, percentK, kSlowing, 0.65, StringLookup.P3oGDq1uTd(24578));
					break;
				}
			}
			else
			{
				result.AddColumn(percentK);
			}
			// Reachable only when kSlowing is above 1 and maType is not one of the handled cases.
			if (result == null)
			{
				throw new ArgumentNullException();
			}
			// Re-read from result so the signal averages the smoothed series whenever slowing was
			// applied.
			percentK = result.GetColumn(StringLookup.P3oGDq1uTd(24578));
			// If maType is unhandled here (possible only when kSlowing is 1 or less), signal stays
			// null and the result holds only the raw percentK column.
			switch (maType)
			{
			case IndicatorType.SimpleMovingAverage:
				signal = factory.SimpleMovingAverage(cursor, percentK, dPeriods, StringLookup.P3oGDq1uTd(24612));
				break;
			case IndicatorType.ExponentialMovingAverage:
				signal = factory.ExponentialMovingAverage(cursor, percentK, dPeriods, StringLookup.P3oGDq1uTd(24612));
				break;
			case IndicatorType.TimeSeriesMovingAverage:
				signal = factory.TimeSeriesMovingAverage(cursor, percentK, dPeriods, StringLookup.P3oGDq1uTd(24612));
				break;
			case IndicatorType.TriangularMovingAverage:
				signal = factory.TriangularMovingAverage(cursor, percentK, dPeriods, StringLookup.P3oGDq1uTd(24612));
				break;
			case IndicatorType.VariableMovingAverage:
				signal = factory.VariableMovingAverage(cursor, percentK, dPeriods, StringLookup.P3oGDq1uTd(24612));
				break;
			case IndicatorType.WeightedMovingAverage:
				signal = factory.WeightedMovingAverage(cursor, percentK, dPeriods, StringLookup.P3oGDq1uTd(24612));
				break;
			case IndicatorType.VIDYA:
				signal = factory.Vidya(cursor, percentK, dPeriods, 0.65, StringLookup.P3oGDq1uTd(24612));
				break;
			}
			cursor.MoveFirst();
			if (signal != null)
			{
				result.AddColumn(signal.GetColumn(StringLookup.P3oGDq1uTd(24612)));
				signal.RemoveColumn(StringLookup.P3oGDq1uTd(24612));
			}
			return result;
		}

		/// <summary>
		/// Delegates to BuildPercentOscillator with a fixed output name, passing longPeriods before
		/// shortPeriods.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DataTable CalculateSmoothedAverage(MarketDataCursor cursor, DataSeries source, int shortPeriods, int longPeriods, IndicatorType maType)
		{
			return this.BuildPercentOscillator(cursor, source, longPeriods, shortPeriods, maType, StringLookup.P3oGDq1uTd(20018));
		}
	}
}
