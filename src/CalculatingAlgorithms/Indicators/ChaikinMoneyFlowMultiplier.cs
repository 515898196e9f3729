/*
 * Produces, for each bar, where the close falls within that bar's low-high range, scaled so the
 * low gives -1 and the high gives 1. The close, low and high values come from three parallel
 * series set by SetSource. A full calculation sends every index through the same path as a single
 * update.
 */
namespace JalvaDor.CalculatingAlgorithms.Indicators {
	public partial class ChaikinMoneyFlowMultiplier : CalculatingAlgorithmBase {
		private DoubleAdapterList _highSeries;

		public ChaikinMoneyFlowMultiplier() {
			_lowSeries = new DoubleAdapterList();
			_highSeries = new DoubleAdapterList();
		}

		public void SetSource(ISeriesDataAccess lastSeries, ISeriesDataAccess lowSeries, ISeriesDataAccess highSeries) {
			base.SetSource(lastSeries);
			_lowSeries.SetSource(lowSeries);
			_highSeries.SetSource(highSeries);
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

			double close = Source[index];
			double low = _lowSeries[index];
			double high = _highSeries[index];

			// A bar whose high equals its low yields 0 instead of dividing by zero.
			if(high.Equals(low)) {
				return 0d;
			}

			// For example, close 12 with low 10 and high 14 gives (2 - 2) / 4 = 0, while close 14
			// gives 4 / 4 = 1.
			return (close - low - (high - close)) / (high - low);
		}
	}

}
