/*
 * Computes, for each bar, where the source value lies between the lower and upper Bollinger bands.
 * Calculation and updating only pass Source to the inner BollingerBands and run it. Each band
 * value it produces raises ValueUpdated, whose handler derives the position and inserts it at the
 * same index. The setters push their settings into those bands.
 */
namespace JalvaDor.CalculatingAlgorithms.Indicators {

	public class BollingerPercent : CalculatingAlgorithmBase {

		private FormulaDivision.Ⴍ _bollinger;

		private bool _isSymmetric;

		/// <summary>
		/// Each setter writes through to the inner bands and calls Reset only when the value
		/// actually changes, so assigning the same value keeps existing results.
		/// </summary>
		public double Multiplier {
			get {
				return _bollinger.Ⴅ.Multiplier;
			}
			set {
				if(_bollinger.Ⴅ.Multiplier == value) {
					return;
				}
				
				_bollinger.Ⴅ.Multiplier = value;

				Reset();
			}
		}

		public bool IsSymmetric {
			get {
				return _isSymmetric;
			}
			set {
				if(_isSymmetric == value) {
					return;
				}

				_isSymmetric = value;

				Reset();
			}
		}

		public int Periods {
			get {
				return _bollinger.Ⴅ.Periods;
			}
			set {
				if(_bollinger.Ⴅ.Periods == value) {
					return;
				}

				_bollinger.Ⴅ.Periods = value;

				Reset();
			}
		}

		public MovingAverageType MovingAverageType {
			get {
				return _bollinger.Ⴅ.MovingAverageType;
			}
			set {
				if(_bollinger.Ⴅ.MovingAverageType == value) {
					return;
				}

				_bollinger.Ⴅ.MovingAverageType = value;

				Reset();
			}
		}

		public BollingerPercent() {
			_bollinger = new FormulaDivision.Ⴍ();

			_bollinger.Ⴅ = (BollingerBands)new BollingerBands();
			_bollinger.Ⴅ.ValueUpdated += BollingerBands_ValueUpdated;
		}

		public override void Clear() {
			base.Clear();

			_bollinger.Ⴅ.Clear();
		}

		protected override void ProcessCalculation(short points) {
			_bollinger.Ⴅ.Source = Source;
			// The points argument is ignored; results are never written here but arrive through
			// BollingerBands_ValueUpdated.
			_bollinger.Ⴅ.Calculate(short.MaxValue);
		}

		protected override void ProcessUpdating(int sourceIndex) {
			_bollinger.Ⴅ.Source = Source;
			_bollinger.Ⴅ.Update();
		}

		private void BollingerBands_ValueUpdated(UpdateItemEventArgs args) {
			int index = args.Index;
			// Band index i pairs with source index i + Periods - 1, since the first band value
			// needs Periods source values. For example, source 105, lower 100 and upper 110 give 5
			// / 10 = 0.5, or 10 / 10 - 1 = 0 when symmetric, which maps the bands to -1 and 1.
			double numerator = Source[index + _bollinger.Ⴅ.Periods - 1] - _bollinger.Ⴅ.LowerBand[index];

			if(IsSymmetric) {
				numerator *= 2;
			}

			double value = numerator / (_bollinger.Ⴅ.UpperBand[index] - _bollinger.Ⴅ.LowerBand[index]);

			if(IsSymmetric) {
				value--;
			}

			Insert(index, value);
		}
	}
}
