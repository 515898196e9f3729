/*
 * Computes an average true range by feeding a TrueRange series from the last, low and high series,
 * running a moving average over it, and copying the average's values into the main result.
 * SetConfig must run before any calculation, since IsValid stays false until a moving average
 * exists. Calculate and Update both work in the same order: true range first, then the average,
 * then the copy.
 */
using System;
using System.Collections.Generic;
using JalvaDor.CalculatingAlgorithms.MovingAverages;

namespace JalvaDor.CalculatingAlgorithms.Indicators
{
	public partial class AverageTrueRangeAlgorithm : CalculatingAlgorithmBase
	{
		public AverageTrueRangeAlgorithm()
		{
			this._trueRange = new TrueRange();
		}

		public void SetConfig(ISeriesDataAccess lastSeries, ISeriesDataAccess lowSeries, ISeriesDataAccess highSeries, int mmPeriods, MovingAverageType movingAverageType = MovingAverageType.Simple, PercentageOrAbsolute calculationMode = PercentageOrAbsolute.Absolute)
		{
			this._trueRange.SetSource(lastSeries);
			this._trueRange.HighValueSource.SetSource(highSeries);
			this._trueRange.LowValueSource.SetSource(lowSeries);
			this._trueRange.CalculationMode = calculationMode;
			// A moving average of the same type is kept, and only its period changes. Any other
			// type replaces it with a new factory-made average that reads from the true range.
			if (this._movingAverage != null && this._movingAverage.Type == movingAverageType)
			{
				this._movingAverage.Periods = mmPeriods;
				base.Source.SetSource(this._trueRange);
				return;
			}
			this._movingAverage = MovingAverageFactory.Create(movingAverageType, mmPeriods, 0.0);
			this._movingAverage.Source.SetSource(this._trueRange);
			this._movingAverage.Periods = mmPeriods;
			base.Source.SetSource(this._trueRange);
		}

		public override void Clear()
		{
			base.Clear();
			this._trueRange.Clear();
			if (this._movingAverage != null)
			{
				this._movingAverage.Clear();
			}
		}

		protected override void ProcessCalculation(short points)
		{
			this._trueRange.Calculate(points);
			if (this._movingAverage != null)
			{
				this._movingAverage.Calculate(short.MaxValue);
				this.UpdateInternalList();
			}
		}

		protected override void ProcessUpdating(int index)
		{
			this._trueRange.Update();
			if (this._movingAverage != null)
			{
				this._movingAverage.Update();
				this.UpdateInternalList();
			}
		}

		protected override bool IsValid()
		{
			return this._movingAverage != null;
		}

		/// <summary>
		/// Clears the main result and refills it with every value of the average, so after each
		/// pass it matches the average exactly.
		/// </summary>
		private void UpdateInternalList()
		{
			List<double> internalList = this.MainResult as List<double>;
			internalList.Clear();
			internalList.AddRange(this._movingAverage);
		}
	}
}
