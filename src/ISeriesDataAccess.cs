/*
 * Read access to a series, whose values can be looked up by record index or by date. It exposes
 * the timestamp and value lists, the record count and the last valid timestamp. It also offers
 * lookups for a period ID, a data point, value presence and runs of values before an index.
 */
namespace JalvaDor
{
    using System;
    using System.Collections.Generic;

    public interface ISeriesDataAccess
    {
        IList<DateTime> TimeStamps { get; }

        double this[int recordIndex] { get; }

        int RecordCount { get; }

        IList<double> Values { get; }

        DateTime LastValidTimeStamp { get; }

        DateTime GetTimeStamp(int recordIndex);
        string GetPeriodID(DateTime date);
        IList<double> GetValuesBeforeIndex(int beforeIndex, int count, bool allowNullValue = false);
        bool HasValue(DateTime timeSpan);
        bool HasValue(int recordIndex);
        ChartDataPoint GetDataPoint(DateTime date);
        double GetValue(DateTime date);
    }
}
