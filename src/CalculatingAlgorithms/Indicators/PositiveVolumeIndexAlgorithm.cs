/*
 * Computes a positive volume index, the mirror of the negative one. It changes the index only on
 * bars where volume rose from the previous bar, scaling the previous value by the relative price
 * change, and otherwise repeats it. Both series are attached through SetSource, and values are
 * built in index order because each one uses the previous result.
 */
namespace JalvaDor.CalculatingAlgorithms.Indicators
{
    public class PositiveVolumeIndexAlgorithm : CalculatingAlgorithmBase
    {
        #region Constructors

        public PositiveVolumeIndexAlgorithm()
        {
            _volume = new DoubleAdapterList();
        }

        #endregion

        #region Public Methods

        public void SetSource(ISeriesDataAccess mainSeries, ISeriesDataAccess volume)
        {
            SetSource(mainSeries);
            _volume.SetSource(volume);
        }


        protected override void ProcessCalculation(short points)
        {
            // Order matters here, since GetCalculatedValue reads this[index - 1], which must
            // already have been inserted.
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
                // Seed value for the first bar is its volume, as there is no earlier bar to
                // compare.
                return _volume[index];
            }

            var currentVolume = _volume[index];
            var previousVolume = _volume[index - 1];

            var currentPrice = Source[index];
            var previousPrice = Source[index - 1];

            var previousPVIValue = this[index - 1];

            // Equal volume counts as no rise. With previous 200, rising volume and price 40 to 38:
            // -2/40*200+200 = 190.
            value = currentVolume <= previousVolume
                ? previousPVIValue
                : (currentPrice - previousPrice) / previousPrice * previousPVIValue +
                  previousPVIValue;
            return value;
        }

        #endregion

        #region Fields

        private DoubleAdapterList _volume;

        #endregion
    }
}
