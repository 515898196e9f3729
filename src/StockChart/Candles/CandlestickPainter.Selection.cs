namespace StockChart.Candles
{
    internal partial class CandlestickPainter
    {
        private bool showEndPoint = false;
        public bool Selectable
        {
            get
            {
                if (series != null) return series.Selectable;
                return false;
            }
        }
        public bool GetIsActive()
        {
            return showEndPoint;
        }
        /// <summary>
        /// Only a change of state is forwarded, so repeated calls with the same value do not enable
        /// or disable the end point twice.
        /// </summary>
        public void SetIsActive(bool value)
        {
            if (value != showEndPoint)
            {
                showEndPoint = value;
                if (showEndPoint)
                {
                    // Passes the ratio from the last paint, which stays 1 unless the series is an
                    // overlay that found a non-zero value.
                    series.EnableEndPoint(CandleWidthRatio);
                }
                else
                {
                    series.DisableEndPoint();
                }
            }
        }
    }
}
