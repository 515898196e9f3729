using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using JalvaDor.PriceStyles;

namespace JalvaDor
{
    /// <summary>
    /// A series as the studies read it (<see cref="ISeriesDataAccess"/>): values by record and by
    /// date, and the points its line is painted through (<see cref="DataPaint"/>).
    /// </summary>
    public partial class Series : ISeriesDataAccess
    {
        private IDataPaint _dataPaint;
        private FillArea _fillArea;

        /// <summary>
        /// A series of values that no panel shows, such as a study's working values.
        /// </summary>
        public Series(string name, SeriesTypeEnum seriesType, SeriesTypeOHLC seriesTypeOHLC)
            : this(name, seriesType, seriesTypeOHLC, null)
        {
        }

        /// <summary>
        /// The points the series' line is painted through, its edges filled in where the series
        /// has no value on the first or last record in view.
        /// </summary>
        public virtual IDataPaint DataPaint
        {
            get { return _dataPaint ?? (_dataPaint = new SeriesDataPaint(this)); }
        }

        /// <summary>
        /// The width and the pattern of the series' line.
        /// </summary>
        public double StrokeThickness { get; set; } = 1;

        public LinePattern StrokePattern { get; set; }

        public IList<double> Values
        {
            get { return _values.Values.Select(p => p.Value).ToList(); }
        }

        public DateTime GetTimeStamp(int recordIndex)
        {
            return _values.GetTimeStampByIndex(recordIndex, false).Value;
        }

        public DateTime? GetTimeStampByIndex(int index)
        {
            return GetTimeStampByIndex(index, false);
        }

        /// <summary>
        /// The values of the <paramref name="count"/> records that end at record
        /// <paramref name="beforeIndex"/>, oldest first; records without a value only when
        /// <paramref name="allowNullValue"/>.
        /// </summary>
        public IList<double> GetValuesBeforeIndex(int beforeIndex, int count, bool allowNullValue = false)
        {
            var first = Math.Max(0, beforeIndex - count + 1);
            var values = new List<double>();
            for (var i = first; i <= beforeIndex && i < RecordCount; i++)
            {
                var value = this[i];
                if (allowNullValue || !double.IsNaN(value))
                {
                    values.Add(value);
                }
            }

            return values;
        }

        public ChartDataPoint GetDataPoint(DateTime? date)
        {
            return _values.GetDataPoint(date);
        }

        public double GetValue(DateTime date)
        {
            return GetValueByTimeStamp(date);
        }
    
        /// <summary>
        /// The pen of the series' line: its stroke in its width and pattern.
        /// </summary>
        private Pen CreateLinePen(Brush stroke)
        {
            var pen = new Pen(stroke, StrokeThickness);
            switch (StrokePattern)
            {
                case LinePattern.Dash:
                    pen.DashStyle = DashStyles.Dash;
                    break;
                case LinePattern.Dot:
                    pen.DashStyle = DashStyles.Dot;
                    break;
                case LinePattern.DashDot:
                    pen.DashStyle = DashStyles.DashDot;
                    break;
                case LinePattern.Dash_Dot:
                    pen.DashStyle = DashStyles.DashDotDot;
                    break;
            }

            pen.Freeze();
            return pen;
        }

        /// <summary>
        /// Fills the area under the main series' line while the chart shows it
        /// (<see cref="StockChartX.FillArea"/>).
        /// </summary>
        private void PaintFillArea(StockChartX chart)
        {
            if (chart.FillArea && this == chart.MainSeries)
            {
                (_fillArea ?? (_fillArea = new FillArea(this))).Paint();
                Painted = true;
            }
            else
            {
                RemoveFillArea();
            }
        }

        private void RemoveFillArea()
        {
            if (_fillArea != null)
            {
                _fillArea.Dispose();
                _fillArea = null;
            }
        }
    }
}
