using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaDor
{
    /// <summary>
    /// One line of values of a chart panel, by time stamp: a field of a symbol's bars
    /// (<see cref="OHLCType"/>) or a study's line. The values live in a <see cref="ValuesCollection"/>;
    /// the price styles add the painting.
    /// </summary>
    public partial class Series
    {
        private readonly ValuesCollection _values = new ValuesCollection();
        protected internal ChartPanel _chartPanel;

        public Series(string name, SeriesTypeEnum seriesType, SeriesTypeOHLC seriesTypeOHLC, ChartPanel chartPanel)
        {
            Name = name;
            SeriesType = seriesType;
            OHLCType = seriesTypeOHLC;
            Panel = chartPanel;
            SeriesVisibility = SeriesVisibility.All;
        }

        #region Identity

        public string Name { get; private set; }

        public virtual string FullName
        {
            get { return Name; }
        }

        public SeriesTypeEnum SeriesType { get; set; }

        public SeriesTypeOHLC OHLCType { get; private set; }

        public ChartPanel Panel
        {
            get { return _chartPanel; }
            internal set { _chartPanel = value; }
        }

        /// <summary>
        /// The symbol whose bars fill this series; null for a study's line.
        /// </summary>
        public virtual ISymbolInfo Symbol { get; set; }

        public int? DecimalPrecision { get; set; }

        public SeriesVisibility SeriesVisibility { get; set; }

        public bool GetVisibilityState(SeriesVisibility visibility)
        {
            return (SeriesVisibility & visibility) == visibility;
        }

        #endregion

        #region Values

        internal ValuesCollection DataCollection
        {
            get { return _values; }
        }

        public virtual int RecordCount
        {
            get { return _values.Count; }
        }

        public IList<DateTime> TimeStamps
        {
            get { return _values.TimeStamps; }
        }

        public IList<DateTime> TimeStampsNotNullOnly
        {
            get { return _values.TimeStampsNotNull; }
        }

        public IList<double> NotNullValues
        {
            get { return _values.NotNullValues.Values.Select(p => p.Value).ToList(); }
        }

        public DateTime LastValidTimeStamp
        {
            get { return _values.LastValidTimeStamp; }
        }

        public double this[DateTime date]
        {
            get { return _values[date].Value; }
        }

        public bool HasValue(DateTime date)
        {
            return _values[date].HasValue;
        }

        public double GetValueByTimeStamp(DateTime date, bool notNullOnly = false)
        {
            ChartDataPoint point;
            var values = notNullOnly ? _values.NotNullValues : _values.AllValues;
            return values.TryGetValue(date, out point) ? point.Value : double.NaN;
        }

        /// <summary>
        /// The index of the record at <paramref name="date"/>; -1 when there is none.
        /// </summary>
        public int GetTimeStampIndex(DateTime date)
        {
            return _values.GetIndexByTimeStamp(date);
        }

        public string GetPeriodID(DateTime date)
        {
            return _values.GetDataPoint(date).PeriodID;
        }

        /// <summary>
        /// The record at <paramref name="date"/>; ChartDataPoint.NullPoint where there is none.
        /// </summary>
        public ChartDataPoint GetDataPoint(DateTime date)
        {
            return _values.GetDataPoint(date);
        }

        /// <summary>
        /// The <paramref name="count"/> values with a value that end at <paramref name="beforeIndex"/>
        /// (counted among those values), oldest first.
        /// </summary>
        public IList<double> GetNotNullValuesBeforeIndex(int beforeIndex, int count, bool allowNullValue)
        {
            var first = Math.Max(0, beforeIndex - count + 1);
            return _values.NotNullValues.Values.Skip(first).Take(beforeIndex - first + 1).Select(p => p.Value).ToList();
        }

        /// <summary>
        /// Sets the value at <paramref name="date"/>: a new record, or the one already there.
        /// </summary>
        public void AppendValue(DateTime date, double value, string periodID)
        {
            _values.AddPoint(date, value, periodID);
        }

        internal void InsertGap(DateTime date, string periodID)
        {
            _values.InsertGap(date, periodID);
        }

        internal void SetTradePeriodIDs(string ids)
        {
            _values.SetTradePeriodIDs(ids);
        }

        public void ClearValues()
        {
            _values.ClearValues();
        }

        #endregion
    }
}
