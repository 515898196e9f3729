using System.Collections.Generic;
using System.Linq;
using JalvaDor.Markers;

namespace JalvaDor
{
    /// <summary>
    /// The markers the host gives the chart (<see cref="MarkerList"/>): the sequential ones at
    /// their bars along the bottom of the main panel (<see cref="MarkerCollection"/>), an icon in
    /// the main panel's labels for the events, and one for delayed quotes (PanelsToolBar.Markers.cs).
    /// The icons' images are the host's: its application resources under the skin's keys
    /// (<see cref="Resources.SkindatConstants"/> EventMarker, SequentialMarker, DelayClock).
    /// </summary>
    public partial class StockChartX
    {
        private List<Marker> _markerList;

        public List<Marker> MarkerList
        {
            get { return _markerList; }
            set
            {
                _markerList = value;
                UpdatePanelLabels(GetMainPanel());
                Update(false);
            }
        }

        /// <summary>
        /// The main panel's icons: delayed quotes while the main symbol's are, and the events, whose
        /// icon runs the click handler of the first event marker.
        /// </summary>
        private void AddToolbarMarkers(PanelsToolBar toolBar)
        {
            if (MainSymbol.IsDelayMode)
            {
                toolBar.AddToolbarDelayMarker();
            }

            var events = MarkerList == null ? null : MarkerList.FirstOrDefault(m => m.Type == MarkerTypeEnum.Events);
            if (events != null)
            {
                toolBar.AddToolbarEventMarker(new Marker().GetMarkerToolbar(events));
            }
        }
    }
}
