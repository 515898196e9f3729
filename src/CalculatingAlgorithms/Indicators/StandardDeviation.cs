/*
 * Computes a standard-deviation series over Source around a moving average of a selectable type,
 * optionally scaled by Multiplier. Calculating or updating pushes Source and Periods into the
 * owned moving average and runs it. Each ValueUpdated event it raises computes the deviation at
 * that index and inserts it. Changing the type, multiplier or periods resets the results.
 */
using System;
using JalvaDor.CalculatingAlgorithms.MovingAverages;
using JalvaDor.Properties;

namespace JalvaDor.CalculatingAlgorithms.Indicators 
{
	public class StandardDeviation : CalculatingAlgorithmBase, IDisposable {

		private MovingAverageBase _movingAverage;
		private int _periods;

		#region Properties

		public MovingAverageType MovingAverageType {
			get { return _movingAverageType; }
			set {
				if (_movingAverageType != value){
					_movingAverageType = value;
					// A new moving average and event subscription replace the old ones, and Reset
					// then drops results built on the old average.
					CreateMovingAverage(value);
					Reset();
				}
			}
		}
		
		public double Multiplier {
			get { return _multiplier; }
			set { 
				if (value != _multiplier){
					_multiplier = value;
					Reset();
				}
			}
		}
		
		public int Periods {
			get { return this._periods; }
			set { 
				if (this._periods != value){
					this._periods = value;
					Reset();
				}
			}
		}
		
		public string Label{
			get{
                return string.Format("STDev STDMEASURE({0},{1},{2})", Periods, Multiplier, _movingAverage.ShortLabelDescription);
			}
		}
		
		#endregion
		
		#region Constructor
		
		public StandardDeviation()
		{
			this._multiplier = 1;
			this._movingAverageType = MovingAverageType.Simple;
			CreateMovingAverage(this._movingAverageType);
		}
		
		#endregion
		
		#region IDisposable implementation
		
		protected override void OnDispose()
		{
			base.OnDispose();
			if (this._movingAverage != null)
				this._movingAverage.Dispose();
		}
		
		#endregion
		
		#region Methods

		public double GetMovingAverageValue(int index)
		{
			return this._movingAverage[index];
		}

		#endregion

		#region CalculatingAlgorithmBase implementation
		
		protected override void ProcessCalculation(short points)
		{
			// Source and Periods are copied on every run because the factory creates the moving
			// average without them.
			this._movingAverage.Source = Source;
			this._movingAverage.Periods = Periods;
			this._movingAverage.Calculate(short.MaxValue);
		}
		
		protected override void ProcessUpdating (int index)
		{
			this._movingAverage.Source = Source;
			this._movingAverage.Periods = Periods;
			this._movingAverage.Update();
		}
		
		protected override bool IsValid ()
		{
			// There must be at least Periods source values; for example, Periods 20 with 15 values
			// is invalid.
			return this.Periods <= Source.Count;
		}		

		#endregion

		#region Private methods

		private void ReleaseMovingAverage()
		{
			if (this._movingAverage != null)
				this._movingAverage.ValueUpdated -= ProcessCalculation;
			this._movingAverage = null;
		}

		private void CreateMovingAverage(MovingAverageType type)
		{
			this.ReleaseMovingAverage();
			this._movingAverage = MovingAverageFactory.Create(type, 1, default(double));
			this._movingAverage.ValueUpdated += ProcessCalculation;
		}
		
		private void ProcessCalculation(UpdateItemEventArgs args)
		{
			var value = this.CalculateFormula(args.Index);
			this.Insert(args.Index, value);
		}
		
		private double CalculateFormula(int movingAverageIndex)
		{
			double result = 0;
			// The window spans Periods source values starting at the index; with Periods 3 and
			// index 5 it uses Source[5], Source[6] and Source[7].
			int maxIndex = movingAverageIndex + (this.Periods - 1);

			double devTotal = 0;
			for(var i = movingAverageIndex; i <= maxIndex; i++)
			{
				devTotal += Math.Pow((Source[i] - this._movingAverage[movingAverageIndex]), 2);
			}
			// A zero Multiplier leaves the result unscaled rather than zeroing it.
			result = Math.Sqrt(devTotal/Periods);

			if (this.Multiplier != default(double))
			{
				result = result * this.Multiplier;
			}

			return result;
		}
		#endregion
	}
}
