/*
 * Produces Elder Ray bull and bear force series from an exponential moving average of the source.
 * ProcessCalculation and ProcessUpdating are empty, so all the work happens in the average's
 * ValueUpdated handler. That handler subtracts each average value from the high and the low at the
 * matching source index. SetSources sets the base source first so the average can then be bound to
 * it.
 */
using System;
using System.Collections.Generic;
using JalvaDor.CalculatingAlgorithms.MovingAverages;

namespace JalvaDor.CalculatingAlgorithms.Indicators
{
	public partial class ElderRay : CalculatingAlgorithmBase
	{
		public int Periods
		{
			get
			{
				return this._movingAverage.Periods;
			}
			set
			{
				this._movingAverage.Periods = value;
			}
		}

		public DoubleAdapterList HighValues
		{
			get
			{
				return this._highValues;
			}
			set
			{
				this._highValues = value;
			}
		}

		public DoubleAdapterList LowValues
		{
			get
			{
				return this._lowValues;
			}
			set
			{
				this._lowValues = value;
			}
		}

		public IList<double> BullForce
		{
			get
			{
				return this.MainResult;
			}
		}

		public IList<double> BearForce
		{
			get
			{
				return base.Results[1];
			}
		}

		public ElderRay()
		{
			this._highValues = new DoubleAdapterList();
			this._lowValues = new DoubleAdapterList();
			this._movingAverage = new ExponentialMovingAverage(1, 0.0);
			base.AddDependent(this._movingAverage);
			this._movingAverage.ValueUpdated += this.MovingAverage_ValueUpdated;
			base.AddResultKey(1);
		}

		public void SetSources(IList<double> ult, IList<double> high, IList<double> low)
		{
			base.SetSource(ult);
			this._highValues.SetSource(high);
			this._lowValues.SetSource(low);
			this._movingAverage.SetSource(base.Source);
		}

		/// <summary>
		/// Maps an average index to a source index, because the first average value needs Periods
		/// source values; with Periods 13, average index 0 reads source index 12.
		/// </summary>
		public override int GetSourceRelativeIndex(int index)
		{
			return index + (this.Periods - 1);
		}

		protected override void ProcessCalculation(short points)
		{
		}

		protected override void ProcessUpdating(int sourceIndex)
		{
		}

		private void MovingAverage_ValueUpdated(UpdateItemEventArgs args)
		{
			double high = this.HighValues[this.GetSourceRelativeIndex(args.Index)];
			double low = this.LowValues[this.GetSourceRelativeIndex(args.Index)];
			double bullForce = high - args.NewValue;
			double bearForce = low - args.NewValue;
			// Inserted values extend both result lists, and any other change overwrites the
			// entries at the same index, so the two lists stay the same length.
			if (args.ChangeType == ChangeType.Inserted)
			{
				this.BullForce.Add(bullForce);
				this.BearForce.Add(bearForce);
				return;
			}
			this.BullForce[args.Index] = bullForce;
			this.BearForce[args.Index] = bearForce;
		}

		public const short BearForceResultId = 1;

		private DoubleAdapterList _highValues;

		private ExponentialMovingAverage _movingAverage;
	}
}
