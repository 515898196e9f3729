/*
 * Computes a negative volume index over the main series. It carries the previous index value
 * forward unless volume fell from the previous bar, and in that case it scales the previous value
 * by the bar's relative price change. SetSource with both series has to be called first so that
 * price and volume are read at the same index. Each value reads the one stored just before it.
 */
namespace JalvaDor.CalculatingAlgorithms.Indicators
{
    public class NegativeVolumeIndexAlgorithm : CalculatingAlgorithmBase
    {
        #region Fields

        private DoubleAdapterList _volume;

        #endregion

        #region Constructors

        public NegativeVolumeIndexAlgorithm()
        {
            _volume = new DoubleAdapterList();
        }

        #endregion

        #region Methods

        public void SetSource(ISeriesDataAccess mainSeries, ISeriesDataAccess volume)
        {
            SetSource(mainSeries);
            // Volume is kept in its own adapter and read by the same index as Source, so both
            // series must line up bar for bar.
            _volume.SetSource(volume);
        }


        protected override void ProcessCalculation(short points)
        {
            // Runs from index 0 upward because each result depends on the value already inserted
            // for index - 1.
            for (var i = 0; i < Source.Count; i++)
                ProcessUpdating(i);
        }

        protected override void ProcessUpdating(int index)
        {
            Insert(index, GetCalculatedValue(index));
        }

        private double GetCalculatedValue(int index)
        {
            double value;

            if (index < 0) return 0d;

            if (index == 0)
            {
                // The first bar has no predecessor, so the index is seeded with that bar's volume.
                return _volume[index];
            }

            var currentVolume = _volume[index];
            var previousVolume = _volume[index - 1];
            var currentPrice = Source[index];
            var previousPrice = Source[index - 1];

            var previousNVIValue = this[index - 1];

            // With volume falling, previous 100 and price 50 to 55 give 5/50*100+100 = 110; with
            // equal or higher volume the value stays 100.
            value = currentVolume >= previousVolume
                ? previousNVIValue
                : (currentPrice - previousPrice) / previousPrice * previousNVIValue +
                  previousNVIValue;

            return value;
        }

        #endregion
    }
}
