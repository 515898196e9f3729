/*
 * Multiplies each money-flow multiplier by the volume at the same index. SetSource must be given
 * both series. A full calculation sends every index through ProcessUpdating.
 */
namespace JalvaDor.CalculatingAlgorithms.Indicators {
	public partial class ChaikinMoneyFlowVolume : CalculatingAlgorithmBase {
		private DoubleAdapterList _volume;

		public ChaikinMoneyFlowVolume() {
			_volume = new DoubleAdapterList();
		}

		public void SetSource(System.Collections.Generic.IList<double> moneyFlowMultiplier, ISeriesDataAccess volume) {
			SetSource(moneyFlowMultiplier);
			_volume.SetSource(volume);
		}

		protected override void ProcessCalculation(short points) {
			int i = 0;

			while(i < Source.Count) {
				ProcessUpdating(i);
				i++;
			}
		}

		protected override void ProcessUpdating(int index) {
			Insert(index, GetCalculatedValue(index));
		}

		private double GetCalculatedValue(int index) {
			if(index < 0) {
				return 0d;
			}

			double multiplier = Source[index];
			double volume = _volume[index];

			// Both series must line up by index. For example, a multiplier of 0.5 with a volume of
			// 1,000 gives 500.
			return multiplier * volume;
		}
	}
}
