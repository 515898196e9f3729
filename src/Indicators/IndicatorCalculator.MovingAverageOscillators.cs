/*
 * Builds oscillator series from moving averages of price data: the percent gap between two
 * averages, the difference of two exponential averages with an exponential signal line, twice that
 * difference's distance from its signal, a range-normalized midpoint change smoothed by a chosen
 * average, and the gap between a value and an earlier average value. Each builder gets its
 * averages from MovingAverageCalculator in a column named MCDX_INDICATOR_INPUT_1, walks 1-based
 * record positions up to RecordCount, writes into a fresh DataSeries and returns it in a new
 * DataTable. Several move the shared cursor through Position and MoveNext and rewind it with
 * MoveFirst before returning; BuildNormalizedOscillatorNamed rewinds it only when an average type
 * matched. The Named overloads take the output column name, and the short overloads pass
 * MCDX_INDICATOR_INPUT_1.
 */
using System;
using System.Runtime.CompilerServices;
using TechnicalAnalysis;
using JalvaDor;
using MovingAverages;
using DataTables;

namespace Indicators
{
	internal partial class IndicatorCalculator
	{
		/// <summary>
		/// Returns (short − long) / long × 100 at each position from the start index on, using two
		/// averages of the same kind; for example a short average of 105 and a long one of 100 give
		/// 5.0. A null on either side leaves the value null, and positions before the start keep
		/// whatever a new DataSeries holds.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataTable BuildPercentOscillator(MarketDataCursor cursor, DataSeries source, int longPeriod, int shortPeriod, IndicatorType maType, string name)
		{
			ValueSelector mathHelpers = new ValueSelector();
			DataTable result = new DataTable();
			MovingAverageCalculator factory = new MovingAverageCalculator();
			DataTable longAverage = null;
			DataTable shortAverage = null;
			// A long period not greater than the short one yields an empty table with no column
			// rather than an exception.
			if (longPeriod <= shortPeriod)
			{
				return result;
			}
			int recordCount = cursor.RecordCount();
			DataSeries output = new DataSeries(recordCount, name);
			// Both averages sit in separate tables under the same column name, so the lookups in
			// the loop differ only by table.
			switch (maType)
			{
			case IndicatorType.SimpleMovingAverage:
				longAverage = factory.SimpleMovingAverage(cursor, source, longPeriod, "MCDX_INDICATOR_INPUT_1");
				shortAverage = factory.SimpleMovingAverage(cursor, source, shortPeriod, "MCDX_INDICATOR_INPUT_1");
				break;
			case IndicatorType.ExponentialMovingAverage:
				longAverage = factory.ExponentialMovingAverage(cursor, source, longPeriod, "MCDX_INDICATOR_INPUT_1");
				shortAverage = factory.ExponentialMovingAverage(cursor, source, shortPeriod, "MCDX_INDICATOR_INPUT_1");
				break;
			case IndicatorType.TimeSeriesMovingAverage:
				longAverage = factory.TimeSeriesMovingAverage(cursor, source, longPeriod, "MCDX_INDICATOR_INPUT_1");
				shortAverage = factory.TimeSeriesMovingAverage(cursor, source, shortPeriod, "MCDX_INDICATOR_INPUT_1");
				break;
			case IndicatorType.TriangularMovingAverage:
				longAverage = factory.TriangularMovingAverage(cursor, source, longPeriod, "MCDX_INDICATOR_INPUT_1");
				shortAverage = factory.TriangularMovingAverage(cursor, source, shortPeriod, "MCDX_INDICATOR_INPUT_1");
				break;
			case IndicatorType.VariableMovingAverage:
				longAverage = factory.VariableMovingAverage(cursor, source, longPeriod, "MCDX_INDICATOR_INPUT_1");
				shortAverage = factory.VariableMovingAverage(cursor, source, shortPeriod, "MCDX_INDICATOR_INPUT_1");
				break;
			case IndicatorType.WeightedMovingAverage:
				longAverage = factory.WeightedMovingAverage(cursor, source, longPeriod, "MCDX_INDICATOR_INPUT_1");
				shortAverage = factory.WeightedMovingAverage(cursor, source, shortPeriod, "MCDX_INDICATOR_INPUT_1");
				break;
			case IndicatorType.VIDYA:
				longAverage = factory.Vidya(cursor, source, longPeriod, 0.65, "MCDX_INDICATOR_INPUT_1");
				shortAverage = factory.Vidya(cursor, source, shortPeriod, 0.65, "MCDX_INDICATOR_INPUT_1");
				break;
			}
			// Reached when maType matches none of the cases above, which leaves both averages
			// null.
			if (shortAverage == null)
			{
				throw new ArgumentNullException();
			}
			if (longAverage == null)
			{
				throw new ArgumentNullException();
			}
			// Takes Max of the two periods and zero; with longPeriod above shortPeriod, longPeriod
			// 26 gives start 27, skipping the long average's warm-up positions.
			int start = mathHelpers.Max(longPeriod, shortPeriod, 0) + 1;
			cursor.Position = start;
			// Positions are 1-based, so the loop runs through recordCount inclusive; the cursor
			// advances in step with i, and its Position indexes the series.
			for (int i = start; i < recordCount + 1; i++)
			{
				double? shortValue = shortAverage.Value("MCDX_INDICATOR_INPUT_1", cursor.Position);
				double? longValue = longAverage.Value("MCDX_INDICATOR_INPUT_1", cursor.Position);
				double? difference = shortValue - longValue;
				longValue = longAverage.Value("MCDX_INDICATOR_INPUT_1", cursor.Position);
				// Division is on nullable doubles, so a zero long average gives infinity or NaN
				// instead of an exception.
				double? ratio = difference / longValue;
				double? percent = ratio * 100.0;
				output.Value(cursor.Position, percent);
				cursor.MoveNext();
			}
			cursor.MoveFirst();
			result.AddColumn(output);
			return result;
		}

		/// <summary>
		/// Uses the MCDX_INDICATOR_INPUT_1 column of the table as input and also as the name of the
		/// difference column.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataTable BuildDifferenceSeries(MarketDataCursor cursor, DataTable table, int signalPeriod, int longPeriod, int shortPeriod)
		{
			return BuildDifferenceSeriesNamed(cursor, table, signalPeriod, longPeriod, shortPeriod, "MCDX_INDICATOR_INPUT_1");
		}

		/// <summary>
		/// Only the MCDX_INDICATOR_INPUT_1 column of the table is read; name labels the difference
		/// column.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataTable BuildDifferenceSeriesNamed(MarketDataCursor cursor, DataTable table, int signalPeriod, int longPeriod, int shortPeriod, string name)
		{
			return ComputeSmoothedDifference(cursor, table.GetColumn("MCDX_INDICATOR_INPUT_1"), signalPeriod, longPeriod, shortPeriod, name);
		}

		/// <summary>
		/// Returns two columns: the exponential short average minus the exponential long average at
		/// every position, named name, and an exponential average of that difference over
		/// signalPeriod, named MCDX_INDICATOR_OUTPUT_1. The order of longPeriod and shortPeriod is
		/// not checked, so swapping them flips the sign.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataTable ComputeSmoothedDifference(MarketDataCursor cursor, DataSeries source, int signalPeriod, int longPeriod, int shortPeriod, string name)
		{
			DataTable result = new DataTable();
			MovingAverageCalculator factory = new MovingAverageCalculator();
			int recordCount = cursor.RecordCount();
			DataSeries difference = new DataSeries(recordCount, name);
			DataTable longAverage = factory.ExponentialMovingAverage(cursor, source, longPeriod, "MCDX_INDICATOR_INPUT_1");
			DataTable shortAverage = factory.ExponentialMovingAverage(cursor, source, shortPeriod, "MCDX_INDICATOR_INPUT_1");
			for (int i = 1; i < recordCount + 1; i++)
			{
				double? shortValue = shortAverage.Value("MCDX_INDICATOR_INPUT_1", i);
				double? longValue = longAverage.Value("MCDX_INDICATOR_INPUT_1", i);
				// For example, a short average of 10.5 and a long one of 10 store 0.5; a null on
				// either side stores null.
				difference.Value(i, shortValue - longValue);
			}
			// The difference series becomes the input of a third average; reusing the longAverage
			// variable releases the long average table.
			longAverage = factory.ExponentialMovingAverage(cursor, difference, signalPeriod, "MCDX_INDICATOR_INPUT_1");
			DataSeries signal = longAverage.GetColumn("MCDX_INDICATOR_INPUT_1");
			// The rename must come before the RemoveColumn call below, which looks this column up
			// in the signal's source table by its new name after the series has been added to
			// result.
			signal.Name = "MCDX_INDICATOR_OUTPUT_1";
			cursor.MoveFirst();
			result.AddColumn(difference);
			result.AddColumn(signal);
			longAverage.RemoveColumn("MCDX_INDICATOR_OUTPUT_1");
			return result;
		}

		/// <summary>
		/// Wrapper that passes MCDX_INDICATOR_INPUT_1 as the name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataTable BuildLagCorrectedDifference(MarketDataCursor cursor, DataTable table, int signalPeriod, int longPeriod, int shortPeriod)
		{
			return BuildLagCorrectedDifferenceNamed(cursor, table, signalPeriod, longPeriod, shortPeriod, "MCDX_INDICATOR_INPUT_1");
		}

		/// <summary>
		/// Returns a single column: twice the gap between the exponential difference series (built
		/// as in ComputeSmoothedDifference) and its signal average. Neither the difference nor the
		/// signal is returned; only output carries the name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataTable BuildLagCorrectedDifferenceNamed(MarketDataCursor cursor, DataTable table, int signalPeriod, int longPeriod, int shortPeriod, string name)
		{
			DataTable result = new DataTable();
			MovingAverageCalculator factory = new MovingAverageCalculator();
			double? difference = default(double?);
			int recordCount = cursor.RecordCount();
			DataSeries differenceSeries = new DataSeries(recordCount, name);
			DataTable longAverage = factory.ExponentialMovingAverage(cursor, table.GetColumn("MCDX_INDICATOR_INPUT_1"), longPeriod, "MCDX_INDICATOR_INPUT_1");
			DataTable shortAverage = factory.ExponentialMovingAverage(cursor, table.GetColumn("MCDX_INDICATOR_INPUT_1"), shortPeriod, "MCDX_INDICATOR_INPUT_1");
			for (int i = 1; i < recordCount + 1; i++)
			{
				double? shortValue = shortAverage.Value("MCDX_INDICATOR_INPUT_1", i);
				double? longValue = longAverage.Value("MCDX_INDICATOR_INPUT_1", i);
				difference = shortValue - longValue;
				differenceSeries.Value(i, difference);
			}
			DataTable signalTable = factory.ExponentialMovingAverage(cursor, differenceSeries, signalPeriod, "MCDX_INDICATOR_INPUT_1");
			DataSeries signal = signalTable.GetColumn("MCDX_INDICATOR_INPUT_1");
			// The caller's name is used as a prefix so that the RemoveColumn call at the end finds
			// this column in signalTable.
			signal.Name = name + "_INDICATOR_OUTPUT_1";
			DataSeries output = new DataSeries(recordCount, name);
			for (int i = 1; i < recordCount + 1; i++)
			{
				double? differenceValue = differenceSeries.Value(i);
				double? signalValue = signal.Value(i);
				// Example: a difference of 0.5 and a signal of 0.3 give 0.2, stored as 0.4; a null
				// on either side skips the doubling and stores null.
				difference = differenceValue - signalValue;
				if (difference.HasValue)
				{
					difference = difference * 2.0;
				}
				output.Value(i, difference);
			}
			cursor.MoveFirst();
			result.AddColumn(output);
			signalTable.RemoveColumn(name + "_INDICATOR_OUTPUT_1");
			return result;
		}

		/// <summary>
		/// Wrapper that passes MCDX_INDICATOR_INPUT_1 as the name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataTable BuildNormalizedOscillator(MarketDataCursor cursor, DataTable table, int period, IndicatorType maType)
		{
			return BuildNormalizedOscillatorNamed(cursor, table, period, maType, "MCDX_INDICATOR_INPUT_1");
		}

		/// <summary>
		/// Reads MCDX_INDICATOR_INPUT_3 and MCDX_INDICATOR_INPUT_4 as upper and lower values and
		/// MCDX_INDICATOR_INPUT_2 as a weight. It divides the change in their midpoint by weight
		/// over range, scales by 10000 and smooths the result with the chosen average. An unmatched
		/// maType returns the raw series instead of throwing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataTable BuildNormalizedOscillatorNamed(MarketDataCursor cursor, DataTable table, int period, IndicatorType maType, string name)
		{
			MovingAverageCalculator factory = new MovingAverageCalculator();
			DataTable result = new DataTable();
			DataTable average = null;
			// Starts at zero and is replaced only on bars with a non-zero range, so a zero-range
			// bar reuses the last ratio.
			double? ratio = new double?(0.0);
			int recordCount = cursor.RecordCount();
			DataSeries output = new DataSeries(recordCount, name);
			// Begins at position 2 because each step reads the previous bar; position 1 stays
			// unset.
			cursor.Position = 2;
			for (int i = 2; i < recordCount + 1; i++)
			{
				double? upper = table.Value("MCDX_INDICATOR_INPUT_3", cursor.Position);
				double? lower = table.Value("MCDX_INDICATOR_INPUT_4", cursor.Position);
				double? midpoint = (upper + lower) / 2.0;
				upper = table.Value("MCDX_INDICATOR_INPUT_3", cursor.Position - 1);
				lower = table.Value("MCDX_INDICATOR_INPUT_4", cursor.Position - 1);
				double? previousMidpoint = (upper + lower) / 2.0;
				double? midpointMove = midpoint - previousMidpoint;
				upper = table.Value("MCDX_INDICATOR_INPUT_3", cursor.Position);
				lower = table.Value("MCDX_INDICATOR_INPUT_4", cursor.Position);
				double? range = upper - lower;
				// A null range also enters this branch under lifted comparison, which makes both
				// ratio and the value null.
				if (range != 0.0)
				{
					double? weight = table.Value("MCDX_INDICATOR_INPUT_2", cursor.Position);
					ratio = weight / range;
				}
				// Example: upper 12 and lower 10 give midpoint 11, and a previous midpoint of 10
				// gives a move of 1. Range 2 and weight 1000 give ratio 500, so 1 / 500 × 10000 =
				// 20.
				double? value = midpointMove / ratio;
				output.Value(cursor.Position, value * 10000.0);
				cursor.MoveNext();
			}
			switch (maType)
			{
			case IndicatorType.SimpleMovingAverage:
				average = factory.SimpleMovingAverage(cursor, output, period, "MCDX_INDICATOR_INPUT_1");
				break;
			case IndicatorType.ExponentialMovingAverage:
				average = factory.ExponentialMovingAverage(cursor, output, period, "MCDX_INDICATOR_INPUT_1");
				break;
			case IndicatorType.TimeSeriesMovingAverage:
				average = factory.TimeSeriesMovingAverage(cursor, output, period, "MCDX_INDICATOR_INPUT_1");
				break;
			case IndicatorType.TriangularMovingAverage:
				average = factory.TriangularMovingAverage(cursor, output, period, "MCDX_INDICATOR_INPUT_1");
				break;
			case IndicatorType.VariableMovingAverage:
				average = factory.VariableMovingAverage(cursor, output, period, "MCDX_INDICATOR_INPUT_1");
				break;
			case IndicatorType.WeightedMovingAverage:
				average = factory.WeightedMovingAverage(cursor, output, period, "MCDX_INDICATOR_INPUT_1");
				break;
			case IndicatorType.VIDYA:
				average = factory.Vidya(cursor, output, period, 0.65, "MCDX_INDICATOR_INPUT_1");
				break;
			}
			if (average != null)
			{
				// The smoothed column replaces the raw series and takes the caller's name;
				// RemoveColumn then looks it up under that name in the average table.
				output = average.GetColumn("MCDX_INDICATOR_INPUT_1");
				output.Name = name;
				cursor.MoveFirst();
				average.RemoveColumn(name);
			}
			result.AddColumn(output);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataTable BuildDeviationFromAverage(MarketDataCursor cursor, DataSeries source, int period, IndicatorType maType)
		{
			return BuildDeviationFromAverageNamed(cursor, source, period, maType, "MCDX_INDICATOR_INPUT_1");
		}

		/// <summary>
		/// Subtracts from each source value an average value taken period / 2 + 1 positions
		/// earlier, using the chosen average type; an unmatched maType throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataTable BuildDeviationFromAverageNamed(MarketDataCursor cursor, DataSeries source, int period, IndicatorType maType, string name)
		{
			MovingAverageCalculator factory = new MovingAverageCalculator();
			DataTable result = new DataTable();
			DataTable average = null;
			int recordCount = cursor.RecordCount();
			DataSeries output = new DataSeries(recordCount, name);
			switch (maType)
			{
			case IndicatorType.SimpleMovingAverage:
				average = factory.SimpleMovingAverage(cursor, source, period, "MCDX_INDICATOR_INPUT_1");
				break;
			case IndicatorType.ExponentialMovingAverage:
				average = factory.ExponentialMovingAverage(cursor, source, period, "MCDX_INDICATOR_INPUT_1");
				break;
			case IndicatorType.TimeSeriesMovingAverage:
				average = factory.TimeSeriesMovingAverage(cursor, source, period, "MCDX_INDICATOR_INPUT_1");
				break;
			case IndicatorType.TriangularMovingAverage:
				average = factory.TriangularMovingAverage(cursor, source, period, "MCDX_INDICATOR_INPUT_1");
				break;
			case IndicatorType.VariableMovingAverage:
				average = factory.VariableMovingAverage(cursor, source, period, "MCDX_INDICATOR_INPUT_1");
				break;
			case IndicatorType.WeightedMovingAverage:
				average = factory.WeightedMovingAverage(cursor, source, period, "MCDX_INDICATOR_INPUT_1");
				break;
			case IndicatorType.VIDYA:
				average = factory.Vidya(cursor, source, period, 0.65, "MCDX_INDICATOR_INPUT_1");
				break;
			}
			if (average == null)
			{
				throw new ArgumentNullException();
			}
			// Starting at period + 1 keeps the lagged average index at 1 or above for any period
			// of 1 or more.
			int start = period + 1;
			cursor.Position = start;
			for (int i = start; i < recordCount + 1; i++)
			{
				// Integer division sets the lag: period 10 gives 10 / 2 + 1 = 6, so at position 11
				// the stored value is the source there minus the average at position 5. Period 5
				// gives a lag of 3.
				output.Value(cursor.Position, source.Value(cursor.Position) - average.Value("MCDX_INDICATOR_INPUT_1", cursor.Position - (period / 2 + 1)));
				cursor.MoveNext();
			}
			cursor.MoveFirst();
			result.AddColumn(output);
			return result;
		}

		/// <summary>
		/// Delegates to CalculateParabolicSar with the fixed arguments 0.02 and 0.2 and the
		/// MCDX_INDICATOR_INPUT_1 column name, and returns that method's table unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataTable BuildAdaptiveAverage(MarketDataCursor cursor, DataSeries high, DataSeries low)
		{
			return CalculateParabolicSar(cursor, high, low, 0.02, 0.2, "MCDX_INDICATOR_INPUT_1");
		}
	}
}
