using System;
using System.Collections.Generic;
using JalvaDor.CalculatingAlgorithms.MovingAverages;

namespace JalvaDor.CalculatingAlgorithms.Indicators
{
	public class HiLoActivator : CalculatingAlgorithmBase
	{
		/// <summary>
		/// Fills one entry per bar in each list: the high average when the bar is farther above it,
		/// the low average when farther below, NaN otherwise.
		/// </summary>
		public void CalculateHiLo(bool isUpdate, bool isRealTime, int period, ISeriesDataAccess _maxSeries, ISeriesDataAccess _minSeries, MovingAverageBase _maxSeriesMovingAverage, MovingAverageBase _minSeriesMovingAverage, int decimalPlaces, out IList<double> hiLoHiList, out IList<double> hiLoLoList)
		{
			int num = period - 1;
			int num2 = 0;
			int num3 = 0;
			hiLoHiList = new List<double>();
			hiLoLoList = new List<double>();
			_maxSeriesMovingAverage.SetSource(_maxSeries);
			_maxSeriesMovingAverage.Calculate(short.MaxValue);
			_minSeriesMovingAverage.SetSource(_minSeries);
			_minSeriesMovingAverage.Calculate(short.MaxValue);
			// Stops with empty lists if the averages differ in length or either series is shorter
			// than them.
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
				// On update only the last average position is produced.
				num2 = _maxSeriesMovingAverage.Count - 1;
			}
			else
			{
				num2 = 0;
			}
			while (num2 < _maxSeriesMovingAverage.Count + num)
			{
				num3 = num2 - num;
				int index;
				if (isRealTime)
				{
					index = num3;
				}
				else
				{
					// Outside real time each bar is compared with the previous bar's averages, so
					// one extra leading bar gets NaN.
					index = num3 - 1;
				}
				double num4 = Math.Round(_minSeriesMovingAverage[index], decimalPlaces);
				double num5 = Math.Round(_maxSeriesMovingAverage[index], decimalPlaces);
				double minValue = _minSeries[num3 + num];
				double maxValue = _maxSeries[num3 + num];
				if (num2 >= (isRealTime ? num : (num + 1)) && (num4 < minValue || num5 > maxValue))
				{
					// Picks the side whose breach is larger; ties go to the low line.
					if (num5 - maxValue > minValue - num4)
					{
						hiLoHiList.Add(num5);
						hiLoLoList.Add(double.NaN);
					}
					else
					{
						hiLoLoList.Add(num4);
						hiLoHiList.Add(double.NaN);
					}
				}
				else
				{
					hiLoLoList.Add(double.NaN);
					hiLoHiList.Add(double.NaN);
				}
				num2++;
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
