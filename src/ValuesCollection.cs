namespace JalvaDor
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Extensions;

    using Framework.Extensions;

    #endregion

    /// <summary>
    ///     Contains a list of chart values.
    /// </summary>
    internal sealed class ValuesCollection : IDataCollectionUpdate, IDisposable
    {
        #region Fields

        /// <summary>
        /// Index of LastValidTimeStamp within AllValues. It is refreshed lazily by
        /// UpdateLastValidIndex and is 0 when there are no valid values.
        /// </summary>
        private int _lastValidIndex;

        /// <summary>
        /// Count of NotNullValues seen at the last refresh. int.MinValue here, and -1 set
        /// elsewhere, never equal a real count, so the next UpdateLastValidIndex recomputes.
        /// </summary>
        private int _previousValueCount = int.MinValue;

        /// <summary>
        /// While false, new points reach RawValues only and the timestamp caches are not cleared.
        /// ResumeUpdate rebuilds the derived lists from RawValues.
        /// </summary>
        private bool _updateEnabled = true;

        private bool _isDisposed;

        private SeriesData InternalData;

        #endregion

        #region Public Properties

        /// <summary>
        ///     Gets count of all values of data series including none charting
        ///     items.
        /// </summary>
        internal int RawDataCount
        {
            // This counts visible values, including gaps, whatever ShowGaps is set to.
            get
            {
                return InternalData.VisibleValues.Count;
            }
        }

        /// <summary>
        ///     Gets all of the values.
        /// </summary>
        public SortedList<DateTime, ChartDataPoint> AllValues
        {
            get
            {
                // With gaps shown, indexes and timestamps cover every visible point. Otherwise
                // they cover only points that hold a value, so the same index can mean different
                // points in the two modes.
                if (ShowGaps)
                {
                    return InternalData.VisibleValues;
                }

                return NotNullValues;
            }
        }

        /// <summary>
        ///     Gets a list of positive values.
        /// </summary>
        public SortedList<DateTime, ChartDataPoint> AllPositiveValues {get; private set;}

        /// <summary>
        ///     Gets a list of all not null values.
        /// </summary>
        public SortedList<DateTime, ChartDataPoint> NotNullValues
        {
            get
            {
                return InternalData.NotNullValues;
            }

            private set
            {
                InternalData.NotNullValues = value;
            }
        }

        /// <summary>
        ///     Gets all of items count including gaps in the series.
        /// </summary>
        public int Count
        {
            get
            {
                return AllValues.Count;
            }
        }

        /// <summary>
        ///     Gets count of valid items.
        /// </summary>
        public int ValidCount
        {
            get
            {
                return NotNullValues.Count;
            }
        }

        /// <summary>
        ///     Gets last valid index in the series.
        /// </summary>
        public int LastValidIndex
        {
            get
            {
                // Runs the refresh first, so reading this property can also change
                // LastValidTimeStamp and LastValue.
                this.UpdateLastValidIndex();
                return this._lastValidIndex;
            }
        }

        /// <summary>
        ///     Gets first valid index in the series.
        /// </summary>
        public int FirstValidIndex
        {
            get
            {
                // Returns -1 when there are no valid values. Otherwise it gives the position of
                // the first valid point within AllValues, not within NotNullValues.
                if (NotNullValues.Count > 0)
                {
                    var firstValue = NotNullValues.First();
                    return AllValues.IndexOfKey(firstValue.Key);
                }

                return -1;
            }
        }

        /// <summary>
        /// Gets/sets the ShowGaps property
        /// </summary>
        public bool ShowGaps
        {
            get
            {
                return InternalData.ShowGaps;
            }
            set
            {
                if (InternalData.ShowGaps != value)
                {
                    InternalData.ShowGaps = value;
                    // AllValues changes with ShowGaps, so the cached index is forced to recompute
                    // against the new list.
                    this.UpdateLastValidIndex(true);
                }
            }
        }

        /// <summary>
        ///     Gets a value at specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>
        ///     A data point at the specified index.
        /// </returns>
        public ChartDataPoint this[int index]
        {
            get
            {
                // Out-of-range indexes return the shared NullPoint instead of throwing.
                if (index < 0 || index >= this.Count)
                {
                    return ChartDataPoint.NullPoint;
                }

                return this.AllValues.Values.ElementAt(index);
            }
        }

        /// <summary>
        ///     Gets a value at a specified date.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <returns>
        ///     A data point for the specified date.
        /// </returns>
        public ChartDataPoint this[DateTime date]
        {
            get
            {
                ChartDataPoint point;
                if (this.AllValues.TryGetValue(date, out point))
                {
                    return point;
                }

                return ChartDataPoint.NullPoint;
            }
        }

        /// <summary>
        ///     Gets default trade period identifier for all values of data series.
        /// </summary>
        /// <value>
        ///     The Trade period id.
        /// </value>
        public string TradePeriodsIDs
        {
            get
            {
                return InternalData.TradePeriodIds;
            }
        }

        /// <summary>
        ///     Gets last valid time of the data series.
        /// </summary>
        /// <value>
        ///     The last valid time stamp.
        /// </value>
        public DateTime LastValidTimeStamp
        {
            get
            {
                return InternalData.LastValidTimeStamp;
            }
        }

        /// <summary>
        ///     Gets last point time stamp of the data series.
        /// </summary>
        /// <value>
        ///     The last time stamp.
        /// </value>
        public DateTime LastTimeStamp
        {
            get
            {
                if (AllValues.Count > 0)
                {
                    return AllValues.Keys[AllValues.Keys.Count - 1];
                }

                // An empty series reports the current time rather than a fixed value, so two calls
                // can differ.
                return DateTime.Now;
            }
        }

        /// <summary>
        ///     Gets all of time stamps.
        /// </summary>
        /// <value>
        ///     The time stamps.
        /// </value>
        public List<DateTime> TimeStamps
        {
            get
            {
                // The cache is only checked by count. A change that keeps the count the same
                // leaves it stale unless ClearTemporaryCache ran.
                if (this.AllValues.Count != InternalData.TimeStamps.Count)
                {
                    this.SetTimeStamps();
                }

                return InternalData.TimeStamps;
            }
        }

        /// <summary>
        ///     Gets all of time stamps in an array.
        /// </summary>
        public DateTime[] TimeStampsArray
        {
            get
            {
                // The array and the list are rebuilt together by SetTimeStamps, so either mismatch
                // rebuilds both.
                if (InternalData.TimeStampsArray == null)
                {
                    this.SetTimeStamps();
                }
                else if (this.AllValues.Count != InternalData.TimeStampsArray.Length)
                {
                    this.SetTimeStamps();
                }

                return InternalData.TimeStampsArray;
            }
        }

        /// <summary>
        ///     Gets not null items time stamps list.
        /// </summary>
        public List<DateTime> TimeStampsNotNull
        {
            get
            {
                // Rebuilt whenever the count differs. ClearTemporaryCache empties the list to
                // force this on the next read.
                if (NotNullValues.Count != InternalData.TimeStampsNotNull.Count)
                {
                    InternalData.TimeStampsNotNull = new List<DateTime>(NotNullValues.Keys);
                }

                return InternalData.TimeStampsNotNull;
            }
        }

        /// <summary>
        ///     Gets all of the values.
        /// </summary>
        /// <value>
        ///     The values.
        /// </value>
        public List<ChartDataPoint> Values
        {
            get
            {
                return new List<ChartDataPoint>(this.AllValues.Values);
            }
        }

        /// <summary>
        ///     Gets the last value.
        /// </summary>
        /// <value>
        ///     The last value.
        /// </value>
        public double LastValue
        {
            get
            {
                return InternalData.LastValue;
            }

            private set
            {
                InternalData.LastValue = value;
            }
        }

        /// <summary>
        ///     Gets count of Gaps in the series.
        /// </summary>
        public int GapsCount
        {
            get
            {
                // Values builds a fresh copy of AllValues on each call. With ShowGaps off both
                // counts come from NotNullValues, so this is 0.
                return this.Values.Count - this.ValidCount;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="ValuesCollection" /> class.
        /// </summary>
        public ValuesCollection()
        {
            // Every list is created here. The count-based cache checks and Clear calls assume none
            // of them is null until Dispose.
            InternalData = new SeriesData();
            InternalData.ShowGaps = true;
            InternalData.LastValidTimeStamp = DateTime.MinValue;
            InternalData.TradePeriodIds = string.Empty;
            InternalData.TimeStamps = new List<DateTime>();
            InternalData.TimeStampsNotNull = new List<DateTime>();
            // Forces the first UpdateLastValidIndex to recompute.
            _previousValueCount = int.MinValue;
            InternalData.NonNullDates = new HashSet<DateTime>();
            _updateEnabled = true;
            InternalData.RawValues = new Dictionary<DateTime, ChartDataPoint>();
            InternalData.VisibleValues = new SortedList<DateTime, ChartDataPoint>();
            this.AllPositiveValues = new SortedList<DateTime, ChartDataPoint>();
            this.NotNullValues = new SortedList<DateTime, ChartDataPoint>();
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     Adds a point to the series.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <param name="value">The value.</param>
        /// <param name="periodID">The period ID.</param>
        public ChartDataPoint AddPoint(DateTime date, double value, string periodID)
        {
            var point = this.GetDataPoint(date);
            // The date is new, so the point is created and goes through the visibility and value
            // checks in AddAction.
            if (point == ChartDataPoint.NullPoint)
            {
                point = new ChartDataPoint(date, value);
                point.PeriodID = periodID;
                point.ValidPeriods = InternalData.TradePeriodIds;
                this.AddAction(point);
                return point;
            }

            // The existing point is changed in place. Every list that holds it sees the new value
            // before ReplaceAction re-sorts it into the subsets.
            point.Value = value;
            point.ValidPeriods = InternalData.TradePeriodIds;
            // A missing value turns the existing point into a gap. A new point keeps its default
            // type.
            if (!double.IsFinite(value))
            {
                point.Type = ChartPointType.Gap;
            }

            this.ReplaceAction(point);
            return point;
        }

        /// <summary>
        ///     Adds an extended time point to the data series.
        /// </summary>
        /// <param name="date">The time.</param>
        /// <param name="periodID">The Trade period ID.</param>
        /// <returns>
        ///     ChartDataPoint.
        /// </returns>
        public ChartDataPoint AddExtendedTime(DateTime date, string periodID)
        {
            var item = this.GetDataPoint(date);
            // A visible point that already holds data wins over an extended-time marker. Otherwise
            // the marker takes the date.
            if (item != ChartDataPoint.NullPoint && !item.IsNull && item.IsVisible)
            {
                return item;
            }

            item = new ChartDataPoint(date, double.NaN);
            item.Type = ChartPointType.ExtendedTime;
            item.ValidPeriods = InternalData.TradePeriodIds;
            this.AddAction(item);
            return item;
        }

        /// <summary>
        ///     Inserts a null point with Null value at the specified index.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <param name="periodID">Trade period ID.</param>
        public ChartDataPoint InsertNullPoint(DateTime date, string periodID)
        {
            var point = this.GetDataPoint(date);
            // Any stored point, including a gap, is kept and returned unchanged.
            if (point != ChartDataPoint.NullPoint)
            {
                return point;
            }

            point = new ChartDataPoint(date, double.NaN);
            point.Type = ChartPointType.NullPoint;
            point.PeriodID = periodID;
            point.ValidPeriods = InternalData.TradePeriodIds;
            this.AddAction(point);
            return point;
        }

        /// <summary>
        ///     Clears all values.
        /// </summary>
        public void ClearValues()
        {
            InternalData.RawValues.Clear();
            InternalData.VisibleValues.Clear();
            this.AllPositiveValues.Clear();
            this.NotNullValues.Clear();
            // Resets the index directly, and the count as the constructor does, so the next
            // refresh recomputes even when as many values come back.
            this._lastValidIndex = 0;
            this._previousValueCount = int.MinValue;
            InternalData.LastValidTimeStamp = DateTime.MinValue;
            // Does nothing while updates are suspended.
            this.ClearTemporaryCache();
        }

        /// <summary>
        ///     Gets a time stamp by index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="notNullOnly">notNullOnly.</param>
        /// <returns>
        ///     Time stamp at given index.
        /// </returns>
        public DateTime? GetTimeStampByIndex(int index, bool notNullOnly = false)
        {
            return GetTimeStampByIndexExact(ref index, notNullOnly);
        }

        /// <summary>
        /// index is clamped in place, so the caller learns which index was actually used.
        /// </summary>
        public DateTime? GetTimeStampByIndexExact(ref int index, bool notNullOnly = false)
        {
            DateTime? timeStamp;
            // Clamping means an out-of-range index returns the first or last timestamp. An empty
            // list yields null.
            this.ForceValidIndex(ref index, notNullOnly);
            if (notNullOnly)
            {
                if (TimeStampsNotNull.Count != 0)
                {
                    timeStamp = TimeStampsNotNull[index];
                }
                else
                {
                    timeStamp = null;
                }
            }
            else if (TimeStamps.Count != 0)
            {
                timeStamp = TimeStamps[index];
            }
            else
            {
                timeStamp = null;
            }

            return timeStamp;
        }

        /// <summary>
        ///     Gets a index of a time stamp.
        /// </summary>
        /// <param name="timeStamp">The time stamp.</param>
        /// <param name="notNullOnly">if set to <c>true</c> [not null only].</param>
        /// <returns>
        ///     Index of the p supplied time stamp.
        /// </returns>
        public int GetIndexByTimeStamp(DateTime timeStamp, bool notNullOnly = false)
        {
            if (notNullOnly)
            {
                // Returns -1 when the timestamp is not present, as SortedList.IndexOfKey does.
                return NotNullValues.IndexOfKey(timeStamp);
            }

            return this.AllValues.IndexOfKey(timeStamp);
        }

        /// <summary>
        ///     Gets a value by index.
        /// </summary>
        /// <param name="index">Index of the value.</param>
        /// <param name="notNullOnly">if set to <c>true</c> [not null only].</param>
        /// <returns>
        ///     Value at given index.
        /// </returns>
        public double GetValueByIndex(int index, bool notNullOnly = false)
        {
            double value;
            // The index is clamped to the timestamp count. ElementAt therefore still throws on an
            // empty list.
            this.ForceValidIndex(ref index, notNullOnly);
            if (notNullOnly)
            {
                value = NotNullValues.Values.ElementAt(index).Value;
            }
            else
            {
                value = this.AllValues.Values.ElementAt(index).Value;
            }

            return value;
        }

        /// <summary>
        ///     Gets the value of the supplied date.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <returns>Value at given time stamp.</returns>
        public ChartDataPoint GetDataPoint(DateTime? date)
        {
            // A null date returns null, while an unknown date returns NullPoint. Callers compare
            // against NullPoint only.
            ChartDataPoint value = null;
            if (date != null)
            {
                if (!this.InternalData.RawValues.TryGetValue(date.Value, out value))
                {
                    value = ChartDataPoint.NullPoint;
                }
            }

            return value;
        }

        /// <summary>
        ///     Inserts a Gap at the specified date and period ID.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <param name="periodID">The period ID.</param>
        public ChartDataPoint InsertGap(DateTime date, string periodID)
        {
            var point = this.GetDataPoint(date);
            var newPoint = new ChartDataPoint(date, double.NaN);
            newPoint.Type = ChartPointType.Gap;
            newPoint.PeriodID = periodID;

            // When the stored point is already empty, the new gap is returned without being
            // stored.
            if (point != ChartDataPoint.NullPoint)
            {
                if (point.IsNull)
                {
                    return newPoint;
                }
            }

            this.AddAction(newPoint);
            return newPoint;
        }

        /// <summary>
        ///     Removes the value at the specified date.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <param name="ignoreTime">if set to <c>true</c> [ignore time].</param>
        public void Remove(DateTime date, bool ignoreTime = false)
        {
            List<ChartDataPoint> points;
            // Clears first, so the count-based caches rebuild even if a removal leaves the counts
            // unchanged.
            this.ClearTemporaryCache();
            if (ignoreTime)
            {
                // The matches are copied with ToList because RawValues is modified inside the
                // loop.
                points = this.InternalData.RawValues.Values.Where(q => q.Date.Date == date.Date).ToList();
                foreach (ChartDataPoint v in points)
                {
                    var d = v.Date;
                    this.InternalData.RawValues.Remove(d);
                    this.RemoveValues(d);
                }
            }
            else
            {
                ChartDataPoint point;

                point = this.GetDataPoint(date);
                if (point != ChartDataPoint.NullPoint)
                {
                    // RemoveValues still runs for unknown dates so the derived lists cannot keep a
                    // stray entry.
                    this.InternalData.RawValues.Remove(date);
                }

                this.RemoveValues(date);
            }
        }

        /// <summary>
        ///     Removes values at supplied dates.
        /// </summary>
        /// <param name="dates">The dates.</param>
        /// <param name="ignoreTime">if set to <c>true</c> [ignore time].</param>
        public void Remove(IList<DateTime> dates, bool ignoreTime = false)
        {
            foreach (DateTime d in dates)
            {
                this.Remove(d, ignoreTime);
            }
        }

        /// <summary>
        ///     Sets the trade period ids.
        /// </summary>
        /// <param name="ids">The ids.</param>
        public void SetTradePeriodIDs(string ids)
        {
            InternalData.TradePeriodIds = ids;
            if (InternalData.RawValues.Count > 0)
            {
                // ValidPeriods decides IsVisible, so every point is updated before the visible
                // lists are rebuilt.
                foreach (var v in this.InternalData.RawValues.Values.ToList())
                {
                    v.ValidPeriods = InternalData.TradePeriodIds;
                }

                this.RemoveNotVisibleValues();
            }
        }

        /// <summary>
        ///     Removes leading gaps in the series.
        /// </summary>
        public void RemoveInitialGaps()
        {
            var index = 0;
            var removeList = new List<DateTime>();
            // Walks forward while points are gaps. this[] returns NullPoint past the end, which
            // stops the loop only if NullPoint is not a gap.
            while (this[index].IsGap)
            {
                // ElementAt here uses TimeStamps, which follows AllValues just like this[].
                removeList.Add(this.TimeStamps.ElementAt(index++));
            }

            if (removeList.Count > 0)
            {
                this.Remove(removeList, false);
            }
        }

        /// <summary>
        ///     Updates the last valid index of the data series.
        /// </summary>
        /// <param name="forceUpdate">
        ///     if set to <c>true</c> [force update].
        /// </param>
        public void UpdateLastValidIndex(bool forceUpdate = false)
        {
            // DateTime.MinValue means no new date, so the full recompute path is taken.
            this.UpdateLastValidIndex(DateTime.MinValue, forceUpdate);
        }

        /// <summary>
        ///     Suspends the internal values update.
        /// </summary>
        public void SuspendUpdate()
        {
            this._updateEnabled = false;
        }

        /// <summary>
        ///     Resumes the internal values update.
        /// </summary>
        public void ResumeUpdate()
        {
            // The flag must be set before the rebuild. Otherwise ClearTemporaryCache and
            // UpdateLastValidIndex would return early.
            _updateEnabled = true;
            ClearTemporaryCache();
            this.RemoveNotVisibleValues();
        }

        /// <summary>
        /// Used where a failure while rebuilding must not propagate. The exception is logged and
        /// the lists may be left partly rebuilt.
        /// </summary>
        public void ResumeUpdateOnError()
        {
            try
            {
                ResumeUpdate();
            }
            catch (Exception ex)
            {
                Logger.WriteEntry(ex);
            }
        }

        /// <summary>
        ///     Releases all of the values held by the collection.
        /// </summary>
        public void Dispose()
        {
            // A second call returns early, because ClearValues would otherwise fail on the nulled
            // lists.
            if (_isDisposed)
            {
                return;
            }

            // Clear runs before the references are dropped, so lists shared with other holders are
            // emptied too.
            this.ClearValues();
            InternalData.RawValues = null;
            InternalData.VisibleValues = null;
            this.AllPositiveValues = null;
            this.NotNullValues = null;
            InternalData.NonNullDates = null;
            InternalData.TimeStamps = null;
            InternalData.TimeStampsNotNull = null;
            InternalData.TimeStampsArray = null;
            _isDisposed = true;
        }
        #endregion

        #region Private Methods

        private void SetTimeStamps()
        {
            // Both caches are built from the same snapshot, so their lengths always match after
            // this call.
            InternalData.TimeStamps = new List<DateTime>(this.AllValues.Keys);
            InternalData.TimeStampsArray = InternalData.TimeStamps.ToArray();
        }

        /// <summary>
        ///     Forces to valid index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="notNullOnly">if set to <c>true</c> [not null only].</param>
        private void ForceValidIndex(ref int index, bool notNullOnly = false)
        {
            int min = 0;
            int count = notNullOnly ? TimeStampsNotNull.Count : TimeStamps.Count;
            // An empty list clamps to 0, so callers must check the count before using the index.
            int max = (count == 0) ? 0 : count - 1;
            if (index < min)
            {
                index = min;
            }

            if (index > max)
            {
                index = max;
            }
        }

        /// <summary>
        ///     Clears the temporary cache.
        /// </summary>
        private void ClearTemporaryCache()
        {
            // While updates are suspended the caches are kept, and ResumeUpdate clears them.
            if (_updateEnabled)
            {
                this.InternalData.TimeStamps.Clear();
                this.InternalData.TimeStampsNotNull.Clear();
            }
        }

        /// <summary>
        ///     Updates the last valid index of the data series.
        /// </summary>
        /// <param name="date">The Date.</param>
        /// <param name="forceUpdate">if set to <c>true</c> [force update].</param>
        private void UpdateLastValidIndex(DateTime date, bool forceUpdate = false)
        {
            int notNullCount;
            if (!_updateEnabled)
            {
                return;
            }

            notNullCount = this.NotNullValues.Count;
            // This shortcut applies only when a date is supplied and there are no valid values. It
            // records the date without touching the index or LastValue.
            if (date != DateTime.MinValue && notNullCount <= 0)
            {
                if (date != InternalData.LastValidTimeStamp)
                {
                    InternalData.LastValidTimeStamp = new DateTime(date.Ticks);
                }

                return;
            }

            // Recomputes only when forced or when the valid count changed since the last run.
            // Otherwise LastValidTimeStamp stays as it was.
            if (forceUpdate || this._previousValueCount != notNullCount)
            {
                if (notNullCount > 0)
                {
                    // NotNullValues is sorted by date, so the last entry is the latest valid
                    // point.
                    InternalData.LastValidTimeStamp = this.NotNullValues.Values[notNullCount - 1].Date;
                }
                else
                {
                    this._lastValidIndex = 0;
                    InternalData.LastValidTimeStamp = DateTime.MinValue;
                    this.LastValue = double.NaN;
                }

                this._previousValueCount = notNullCount;
            }

            // With no valid data the index was set to 0 above and is left alone.
            if (InternalData.LastValidTimeStamp == DateTime.MinValue || notNullCount <= 0)
            {
                return;
            }

            // The index is taken in AllValues. With ShowGaps on, this counts gaps before the
            // point, for example valid points at positions 0 and 2 with a gap at 1 give 2.
            this._lastValidIndex = this.AllValues.IndexOfKey(InternalData.LastValidTimeStamp);
            // -1 means the timestamp is not in AllValues, and LastValue keeps its previous value.
            if (this._lastValidIndex < 0)
            {
                return;
            }

            ChartDataPoint item;
            item = this.NotNullValues[InternalData.LastValidTimeStamp];
            if (!item.HasValue)
            {
                return;
            }

            this.LastValue = item.Value;
        }

        /// <summary>
        ///     Adds a point to the data series.
        /// </summary>
        /// <param name="item">The item.</param>
        private void AddAction(ChartDataPoint item)
        {
            // Any add invalidates the timestamp caches, unless updates are suspended.
            this.ClearTemporaryCache();
            this.InternalData.RawValues.AddOrUpdate(item.Date, item);
            // Hidden points, and all points while suspended, are stored in RawValues only.
            // RemoveNotVisibleValues brings them in later.
            if (_updateEnabled && item.IsVisible)
            {
                this.InternalData.VisibleValues.AddOrUpdate(item.Date, item);
                if (item.HasValue)
                {
                    // Add throws if the date is already in NotNullValues. AddAction is reached
                    // only for dates that had no stored point, or for points that replace an empty
                    // one.
                    this.NotNullValues.Add(item.Date, item);
                    // Zero counts as positive here and in RemoveNotVisibleValues.
                    if (item.Value >= 0)
                    {
                        this.AllPositiveValues.Add(item.Date, item);
                    }

                    // Passing the date lets the index refresh record the timestamp even before any
                    // values exist.
                    this.UpdateLastValidIndex(item.Date);
                    return;
                }

                // A visible point without a value goes through the replace path, so it is removed
                // from NotNullValues and NonNullDates.
                this.ReplaceAction(item);
            }
        }

        /// <summary>
        ///     Replaces a point in the data series.
        /// </summary>
        /// <param name="item">The item.</param>
        private void ReplaceAction(ChartDataPoint item)
        {
            this.InternalData.RawValues.AddOrUpdate(item.Date, item);
            // Hidden points stay in RawValues only, and any earlier entry in the visible lists is
            // left as it was.
            if (!item.IsVisible)
            {
                return;
            }

            if (!item.IsNull)
            {
                this.InternalData.NonNullDates.Add(item.Date);
            }
            else
            {
                this.InternalData.NonNullDates.Remove(item.Date);
            }

            this.InternalData.VisibleValues.AddOrUpdate(item.Date, item);

            // This uses strictly greater than zero. A point whose value falls below this is not
            // removed from AllPositiveValues.
            if (item.HasValue && item.Value > 0)
            {
                this.AllPositiveValues.AddOrUpdate(item.Date, item);
            }

            if (this.NotNullValues.ContainsKey(item.Date))
            {
                if (!item.HasValue)
                {
                    this.NotNullValues.Remove(item.Date);
                    // Invalidates the cached count so the index refresh below recomputes even when
                    // the count is unchanged.
                    this._previousValueCount = -1;
                }
                else
                {
                    this.NotNullValues[item.Date] = item;
                }
            }
            else if (item.HasValue)
            {
                this.NotNullValues.Add(item.Date, item);
                this._previousValueCount = -1;
            }

            this.UpdateLastValidIndex();
        }

        /// <summary>
        ///     Removes the non visible values from the data series.
        /// </summary>
        private void RemoveNotVisibleValues()
        {
            // Rebuilds every derived list from RawValues in one pass. This is the only path that
            // applies visibility changes to existing points.
            this.InternalData.VisibleValues.Clear();
            this.AllPositiveValues.Clear();
            this.NotNullValues.Clear();
            // The Add calls cannot collide because RawValues keys are unique and the targets were
            // just cleared.
            foreach (var p in this.InternalData.RawValues)
            {
                if (p.Value.IsVisible)
                {
                    this.InternalData.VisibleValues.Add(p.Key, p.Value);
                    if (p.Value.HasValue)
                    {
                        if (p.Value.Value >= 0)
                        {
                            this.AllPositiveValues.Add(p.Key, p.Value);
                        }

                        this.NotNullValues.Add(p.Key, p.Value);
                    }
                }
            }

            this.UpdateLastValidIndex();
        }

        /// <summary>
        ///     Removes values in all of collections.
        /// </summary>
        /// <param name="date">The date.</param>
        private void RemoveValues(DateTime date)
        {
            // The ContainsKey checks are not required, since SortedList.Remove returns false for a
            // missing key.
            if (this.InternalData.VisibleValues.ContainsKey(date))
            {
                this.InternalData.VisibleValues.Remove(date);
            }

            if (this.NotNullValues.ContainsKey(date))
            {
                this.NotNullValues.Remove(date);
            }

            if (this.AllPositiveValues.ContainsKey(date))
            {
                this.AllPositiveValues.Remove(date);
            }
        }

        #endregion

        /// <summary>
        ///     Holds the internal state of the collection.
        /// </summary>
        private sealed class SeriesData
        {
            public bool ShowGaps;

            public SortedList<DateTime, ChartDataPoint> VisibleValues;

            public SortedList<DateTime, ChartDataPoint> NotNullValues;

            public string TradePeriodIds;

            public DateTime LastValidTimeStamp;

            public List<DateTime> TimeStamps;

            public DateTime[] TimeStampsArray;

            public List<DateTime> TimeStampsNotNull;

            public HashSet<DateTime> NonNullDates;

            public Dictionary<DateTime, ChartDataPoint> RawValues;

            public double LastValue;
        }
    }
}
