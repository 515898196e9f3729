/*
 * Builds Hi-Lo activator lines from moving averages of a max series and a min series. It returns
 * two output lists of equal length, where each bar holds the high average, the low average or NaN.
 * CalculateHiLo does all the work, and the overridden processing methods are empty. Both lists
 * stay empty when the two averages differ in count or when either series has fewer records than
 * the averages.
 */
using System;
using System.Collections.Generic;
using JalvaDor.CalculatingAlgorithms.MovingAverages;

namespace JalvaDor.CalculatingAlgorithms.Indicators
{
	public class HiLoActivator : CalculatingAlgorithmBase
	{
		public void CalculateHiLo(bool isUpdate, bool isRealTime, int period, ISeriesDataAccess _maxSeries, ISeriesDataAccess _minSeries, MovingAverageBase _maxSeriesMovingAverage, MovingAverageBase _minSeriesMovingAverage, int decimalPlaces, out IList<double> hiLoHiList, out IList<double> hiLoLoList)
		{
			int averageLag = period - 1;
			int barIndex = 0;
			int averageIndex = 0;
			hiLoHiList = new List<double>();
			hiLoLoList = new List<double>();
			_maxSeriesMovingAverage.SetSource(_maxSeries);
			_maxSeriesMovingAverage.Calculate(short.MaxValue);
			_minSeriesMovingAverage.SetSource(_minSeries);
			_minSeriesMovingAverage.Calculate(short.MaxValue);
			int count = _maxSeriesMovingAverage.Count;
			if (_minSeriesMovingAverage.Count != count)
			{
				return;
			}
			if (_minSeries.RecordCount < count)
			{
				return;
			}
			if (_maxSeries.RecordCount < count)
			{
				return;
			}
			if (isUpdate)
			{
				barIndex = _maxSeriesMovingAverage.Count - 1;
			}
			else
			{
				barIndex = 0;
			}
			// Each bar is compared with averages rounded to decimalPlaces, taken at the same
			// position in real time and one position earlier otherwise. Bars before the lag get
			// NaN, and so does one more bar when the mode is not real time.
			while (barIndex < _maxSeriesMovingAverage.Count + averageLag)
			{
				averageIndex = barIndex - averageLag;
				int index;
				if (isRealTime)
				{
					index = averageIndex;
				}
				else
				{
					index = averageIndex - 1;
				}
				double lowAverage = Math.Round(_minSeriesMovingAverage[index], decimalPlaces);
				double highAverage = Math.Round(_maxSeriesMovingAverage[index], decimalPlaces);
				double minValue = _minSeries[averageIndex + averageLag];
				double maxValue = _maxSeries[averageIndex + averageLag];
				if (barIndex >= (isRealTime ? averageLag : (averageLag + 1)) && (lowAverage < minValue || highAverage > maxValue))
				{
					// The side breached further wins: a high average of 105 over a max of 100
					// gives 5, and a min of 95 over a low average of 93 gives 2, so the Hi list
					// gets 105.
					if (highAverage - maxValue > minValue - lowAverage)
					{
						hiLoHiList.Add(highAverage);
						hiLoLoList.Add(double.NaN);
					}
					else
					{
						hiLoLoList.Add(lowAverage);
						hiLoHiList.Add(double.NaN);
					}
				}
				else
				{
					hiLoLoList.Add(double.NaN);
					hiLoHiList.Add(double.NaN);
				}
				barIndex++;
			}
		}

		protected override void ProcessCalculation(short points)
		{
		}

		protected override void ProcessUpdating(int sourceIndex)
		{
		}
	}
}
