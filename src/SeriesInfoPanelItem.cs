/*
 * Builds one inspector row for a series: the caption is its full name, and the value is its value
 * at the inspected record, formatted by its panel. Each read of Value also sets the colour,
 * comparing that value with the base series' value one record earlier.
 */
namespace JalvaDor
{
    /// <summary>
    /// A series' row in the inspector's window: its value at the inspected record, in the rising
    /// or falling colour against the base series' record before, where it has a base.
    /// </summary>
    internal class SeriesInfoPanelItem : InfoPanelItem
    {
        public SeriesInfoPanelItem(Series baseSeries, Series series)
        {
            BaseSeries = baseSeries;
            Series = series;
            ForeColor = series.Panel.Chart.InfoPanelValuesForeground;
        }

        public Series BaseSeries { get; private set; }

        public Series Series { get; private set; }

        public override string Caption
        {
            get { return Series.FullName; }
        }

        public override string Value
        {
            get
            {
                var chart = _infoPanel._chartX;
                // The inspector's offset within the view plus the first visible record gives the
                // chart's record index, e.g. offset 5 with first visible 120 is record 125.
                var record = _infoPanel.GetReverseX() + chart.FirstVisibleRecord;
                var date = chart.GetTimeStampByIndex(record, false);
                var value = date.HasValue ? Series.GetValueByTimeStamp(date.Value) : double.NaN;
                if (double.IsNaN(value))
                {
                    return null;
                }

                var previous = chart.GetTimeStampByIndex(record - 1, false);
                var baseValue = BaseSeries != null && previous.HasValue ? BaseSeries.GetValueByTimeStamp(previous.Value) : double.NaN;
                // Any comparison with NaN is false, so without a base value the colour keeps
                // whatever it last was.
                if (value > baseValue)
                {
                    ForeColor = chart.UpBrush;
                }
                else if (value < baseValue)
                {
                    ForeColor = chart.DownBrush;
                }

                return string.Format(Series.Panel.FormatYValueString, value);
            }
        }
    }
}
