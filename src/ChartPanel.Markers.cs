using JalvaDor.Markers;

namespace JalvaDor
{
    /// <summary>
    /// The main panel's markers (the chart's <see cref="StockChartX.MarkerList"/>) and its line at
    /// the last close, repainted with the panel.
    /// </summary>
    public partial class ChartPanel
    {
        private const int MarkerMarginBottom = 2;

        private MarkerCollection _markerCollection;
        private Series _markerSeries;
        private System.Collections.Generic.List<Marker> _markerList;
        private GridLastClose _gridLastClose;

        /// <summary>
        /// The sequential markers at the bars in view of the main series, a new collection for a
        /// new main series or list (none without a list).
        /// </summary>
        private void PaintMarkers()
        {
            var series = IsMain && Chart.MarkerList != null ? Chart.MainSeries : null;
            if (series != _markerSeries || (_markerCollection != null && _markerList != Chart.MarkerList))
            {
                if (_markerCollection != null)
                {
                    _markerCollection.SetVisible(false);
                    _markerCollection.Dispose();
                }

                _markerSeries = series;
                _markerList = Chart.MarkerList;
                _markerCollection = series == null ? null : new MarkerCollection(series, MarkerMarginBottom, MarkerPositionEnum.Absolute);
            }

            if (_markerCollection != null)
            {
                _markerCollection.SetMarkers();
            }
        }

        /// <summary>
        /// The line across the main panel at the main series' last value, while the chart shows it
        /// (<see cref="StockChartX.HasGridLastClose"/>).
        /// </summary>
        private void PaintGridLastClose()
        {
            var series = IsMain ? Chart.MainSeries : null;
            if (series == null || series.RecordCount == 0)
            {
                if (_gridLastClose != null)
                {
                    _gridLastClose.Visible = false;
                }

                return;
            }

            _gridLastClose = _gridLastClose ?? new GridLastClose(this);
            _gridLastClose.YLastPrice = series.GetValueByTimeStamp(series.LastValidTimeStamp);
            _gridLastClose.Visible = Chart.HasGridLastClose;
            _gridLastClose.Update();
        }
    }
}
