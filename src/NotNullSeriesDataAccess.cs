using System;
using System.Collections.Generic;
using System.Linq;

using JalvaDor.Serialization.DataObjects;

namespace JalvaDor
{
    /// <summary>
    /// Exposes a series as if its empty values were absent, so record indexes count only entries
    /// that hold a value. For example, values 5, empty, 7 have RecordCount 2, and index 1 returns
    /// 7.
    /// </summary>
    public class NotNullSeriesDataAccess : ISeriesDataAccess
    {
        private Series _source;
        private ValuesCollection _dataCollection;

        #region Properties

        /// <summary>
        ///     Gets value corresponding for the record index passed
        /// </summary>
        /// <param name = "recordIndex">The record index.</param>
        /// <returns>value at the specified index</returns>
        public double this[int recordIndex]
        {
            get
            {
                if (recordIndex < 0)
                    return double.NaN;

                // Any index outside the non-empty range returns NaN rather than throwing.
                if (recordIndex >= _dataCollection.NotNullValues.Count)
                    return double.NaN;

                // ElementAt walks the dictionary values from the start, so each lookup costs time
                // in proportion to the index.
                return _dataCollection.NotNullValues.Values.ElementAt(recordIndex).Value;
            }
        }

        public int RecordCount { get { return _dataCollection.NotNullValues.Count; } }

        /// <summary>
        /// Both this property and Values read from the source series, whereas the indexer and
        /// RecordCount read from the data collection.
        /// </summary>
        public IList<double> NotNullValues
        {
            get
            {
                return _source.NotNullValues; 
            }
        }

        public DateTime LastValidTimeStamp { get { return _source.LastValidTimeStamp; } }

        public IDictionary<DateTime, ChartDataPoint> DataValues { get { return _dataCollection.NotNullValues; } }

        public IList<DateTime> TimeStamps { get { return _source.TimeStampsNotNullOnly; } }

        public IList<double> Values { get { return _source.NotNullValues; } }

        #endregion Properties

        #region Constructors
        /// <summary>
        /// Without a source, every member except SetSource fails until SetSource is called.
        /// </summary>
        public NotNullSeriesDataAccess(Series source = null)
        {
            if ( source != null )
            {
                SetSource(source);
            }
        }
        #endregion
        #region Methods

        public void SetSource(Series source)
        {
            _source = source;
            // If the series' collection is not a ValuesCollection, this field becomes null and the
            // data-collection members will throw.
            _dataCollection = source.DataCollection;
        }

        /// <summary>
        /// Gets the timestamp at record index passed.
        /// </summary>
        /// <param name="recordIndex">Index of the record.</param>
        /// <returns>Timestamp</returns>
        public DateTime GetTimeStamp(int recordIndex)
        {
            // The true argument asks for the index to be resolved among the non-empty values only.
            var timeStamp = _dataCollection.GetTimeStampByIndex(recordIndex, true);
            return timeStamp.Value;
        }

        /// <summary>
        /// Gets the previous value from the base series.
        /// </summary>
        /// <param name="beforeIndex">Index of the before.</param>
        /// <returns>Previous value from the base series</returns>
        public IList<double> GetValuesBeforeIndex(int beforeIndex, int count, bool allowNullValue = false)
        {
            // Null values are never requested here; the allowNullValue parameter has no effect.
            return _source.GetNotNullValuesBeforeIndex(beforeIndex, count, false);
        }

        public string GetPeriodID(DateTime date)
        {
            return _source.GetPeriodID(date);
        }

        /// <summary>
        /// Determines whether the specified time span has value or null 
        /// for the given timestamp, if it has it returns true else false
        /// </summary>
        /// <param name="timeSpan">The time span.</param>
        /// <returns>True if timestamp has value</returns>
        public bool HasValue(DateTime timeSpan)
        {
            return _dataCollection.NotNullValues.ContainsKey(timeSpan);
        }

        /// <summary>
        ///     Determines whether the record index has a non - null value or not.
        /// </summary>
        /// <param name = "recordIndex">The record index.</param>
        /// <returns>
        ///     <c>true</c> if record index has non - null value; otherwise,
        ///     <c>false</c>.
        /// </returns>
        public bool HasValue(int recordIndex)
        {
            if (recordIndex < 0)
                return false;

            if (recordIndex >= _dataCollection.NotNullValues.Count)
                return false;

            // Uses the same positional ordering as the indexer, so HasValue(i) and this[i] refer
            // to the same entry.
            var item = _dataCollection.NotNullValues.Values.ElementAt(recordIndex);
            if (item is ChartDataPoint)
            {
                return item.HasValue;
            }

            return false;
        }

        /// <summary>
        /// Gets the data point.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <returns>Chart data point</returns>
        public ChartDataPoint GetDataPoint(DateTime date)
        {
            // Throws if the date has no non-empty value; check HasValue(DateTime) before calling
            // this.
            return _dataCollection.NotNullValues[date];
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <returns>Value at the time stamp</returns>
        public double GetValue(DateTime date)
        {
            return _source.GetValueByTimeStamp(date, true);
        }
        #endregion

        /// <summary>
        /// Hidden nested type: the state of <see cref="JalvaDor.Indicators.DirectionalMoviment"/> (its label, its
        /// true range, the smoothed +DM values and the -DI line).
        /// </summary>
        public sealed class DirectMovToken
        {
            public string Label;
            public JalvaDor.CalculatingAlgorithms.Indicators.TrueRange MainSeries;
            public List<double> PlusDIValues;
            public JalvaDor.Indicators.TwinIndicator MinusDI;
        }
    }
}
