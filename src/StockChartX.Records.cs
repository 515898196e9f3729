using System;
using System.Linq;

namespace JalvaDor
{
    /// <summary>
    /// The records of the time axis by index and by date. Past the last record the axis goes on one
    /// period apart: a point there (a date or a pixel right of the data) appends records that hold
    /// no value and that the view does not reach; before the first record it counts back the same
    /// way.
    /// </summary>
    public partial class StockChartX
    {
        private int _appendedRecords;

        public DateTime FirstTimeStamp
        {
            get { return RecordCount == 0 ? DateTime.MinValue : TimeStamps[0]; }
        }

        public DateTime LastTimeStamp
        {
            get { return RecordCount == 0 ? DateTime.MinValue : TimeStamps[RecordCount - 1]; }
        }

        /// <summary>
        /// The time stamp of the main series' last record with a value.
        /// </summary>
        public DateTime LastValidTimeStamp
        {
            get { return MainSeries == null ? DateTime.MinValue : MainSeries.LastValidTimeStamp; }
        }

        public int LastValidIndex
        {
            get { return GetTimeStampIndex(LastValidTimeStamp); }
        }

        /// <summary>
        /// The last record's index, the appended records included.
        /// </summary>
        public int LastValidIndexWithGaps
        {
            get { return RecordCount - 1 + _appendedRecords; }
        }

        /// <summary>
        /// The index of the record at <paramref name="date"/>; -1 when there is none.
        /// </summary>
        public int GetTimeStampIndex(DateTime date)
        {
            return MainSeries == null ? -1 : MainSeries.GetTimeStampIndex(date);
        }

        /// <summary>
        /// The main series' value at record <paramref name="index"/>; double.MinValue where it has
        /// none.
        /// </summary>
        public double GetValueByIndex(int index, bool notNullOnly)
        {
            var value = index < 0 || index >= RecordCount ? double.NaN : MainSeries.GetValueByIndex(index, notNullOnly);
            return double.IsNaN(value) ? double.MinValue : value;
        }

        /// <summary>
        /// The date of record <paramref name="index"/>, which is first moved onto the axis: not
        /// before the first record, not past the appended ones.
        /// </summary>
        public DateTime GetDateTimeValidByIndex(ref int index)
        {
            index = Math.Max(0, Math.Min(index, LastValidIndexWithGaps));
            if (RecordCount == 0)
            {
                return DateTime.MinValue;
            }

            if (index < RecordCount)
            {
                return TimeStamps[index];
            }

            var date = LastTimeStamp;
            for (var i = RecordCount - 1; i < index; i++)
            {
                date = GetNextRecordDate(date, 1);
            }

            return date;
        }

        /// <summary>
        /// The index of the record <paramref name="date"/> falls in: the last one at or before it,
        /// or past the data the one it would be.
        /// </summary>
        public int GetIndexValidByDateTime(DateTime date)
        {
            date = GetRecordDate(date);
            if (RecordCount > 0 && date > LastTimeStamp)
            {
                return RecordCount - 1 + CountRecords(LastTimeStamp, date);
            }

            return Math.Max(0, TimeStamps.TakeWhile(t => t <= date).Count() - 1);
        }

        /// <summary>
        /// The records from the first back to the one <paramref name="date"/>, a date before it,
        /// falls in, as a (negative) index.
        /// </summary>
        public int GetTotalRecordsUntilPastDateTime(DateTime date)
        {
            return CountRecords(FirstTimeStamp, date);
        }

        /// <summary>
        /// Lengthens the axis so that <paramref name="records"/> records follow the last one with a
        /// value.
        /// </summary>
        public void AppendRecords(int records)
        {
            _appendedRecords = Math.Max(_appendedRecords, LastValidIndex + records - (RecordCount - 1));
        }

        /// <summary>
        /// Lengthens the axis up to the record <paramref name="date"/> falls in; false while there
        /// are no records to go on from.
        /// </summary>
        public bool AppendRecordsUntilSpecificDateTime(DateTime date)
        {
            if (RecordCount == 0)
            {
                return false;
            }

            AppendRecords(GetIndexValidByDateTime(date) - LastValidIndex);
            return true;
        }

        /// <summary>
        /// The records from the record at <paramref name="from"/> to the one <paramref name="to"/>
        /// falls in; negative when it lies before.
        /// </summary>
        private int CountRecords(DateTime from, DateTime to)
        {
            to = GetRecordDate(to);
            var step = to < from ? -1 : 1;
            var count = 0;
            while (step > 0 ? from < to : from > to)
            {
                from = GetNextRecordDate(from, step);
                count += step;
            }

            return count;
        }

        /// <summary>
        /// The record one period after (<paramref name="step"/> 1) or before (-1) the one at
        /// <paramref name="date"/>; days the symbol does not trade are skipped.
        /// </summary>
        private DateTime GetNextRecordDate(DateTime date, int step)
        {
            switch (PeriodType)
            {
                case PeriodType.Daily:
                    do
                    {
                        date = date.AddDays(step);
                    }
                    while (IsHoliday(date));
                    return date;
                case PeriodType.Weekly:
                    return date.AddDays(7 * step);
                case PeriodType.Monthly:
                    return date.AddMonths(step);
                default:
                    return date.AddMinutes(step * Math.Max(Interval, 1));
            }
        }
    }
}
