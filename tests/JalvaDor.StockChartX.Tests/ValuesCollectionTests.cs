/*
 * Checks how ValuesCollection stores a series' points and gaps and finds them by index or time
 * stamp. Each test builds its own collection through ThreeDays, then changes one thing: hiding
 * gaps, turning a point into a gap, filtering by trade period, or clearing and refilling. The
 * assertions pin the counts and last valid point after each change.
 */
using System;
using Xunit;

namespace JalvaDor.Tests
{
    // A series' value store: 10 on Mar 1, a gap on Mar 4, 30 on Mar 5.
    public class ValuesCollectionTests
    {
        private static readonly DateTime D1 = new DateTime(2024, 3, 1), D2 = new DateTime(2024, 3, 4), D3 = new DateTime(2024, 3, 5);

        /// <summary>
        /// A fresh collection per call, so one test's ShowGaps or NaN change never reaches another.
        /// </summary>
        private static ValuesCollection ThreeDays()
        {
            var values = new ValuesCollection();
            values.AddPoint(D1, 10, "");
            values.InsertGap(D2, "");
            values.AddPoint(D3, 30, "");
            return values;
        }

        [Fact]
        public void PointsAndGaps_AreFoundByIndexAndTimeStamp()
        {
            var values = ThreeDays();

            Assert.Equal((3, 2, 1), (values.Count, values.ValidCount, values.GapsCount));
            Assert.True(values[1].IsGap);
            Assert.Equal(30, values[D3].Value);
            Assert.Equal(D2, values.GetTimeStampByIndex(1));
            // With true the index counts valued points only: index 1 skips the Mar 4 gap and lands
            // on Mar 5.
            Assert.Equal(D3, values.GetTimeStampByIndex(1, true));
            Assert.Equal(2, values.GetIndexByTimeStamp(D3));
            Assert.Equal(1, values.GetIndexByTimeStamp(D3, true));
            Assert.Equal((2, 30d), (values.LastValidIndex, values.LastValue));
        }

        [Fact]
        public void WithGapsHidden_IndexesCountOnlyValuedPoints()
        {
            var values = ThreeDays();

            // Hiding gaps re-indexes the store: Mar 5 moves from index 2 to 1, and the gap's time
            // stamp is no longer found (-1).
            values.ShowGaps = false;

            Assert.Equal(2, values.Count);
            Assert.Equal(30, values[1].Value);
            Assert.Equal((D3, 30d), (values.TimeStamps[1], values.GetValueByIndex(1)));
            Assert.Equal(-1, values.GetIndexByTimeStamp(D2));
            Assert.Equal(1, values.LastValidIndex);
        }

        [Fact]
        public void PointLosingItsValue_BecomesAGap()
        {
            var values = ThreeDays();

            // A NaN at an existing time stamp makes that point a gap, so the last valid point
            // falls back to Mar 1 with 10.
            values.AddPoint(D3, double.NaN, "");

            Assert.True(values[D3].IsGap);
            Assert.Equal((1, 0, 10d), (values.ValidCount, values.LastValidIndex, values.LastValue));
        }

        [Theory]
        [InlineData("B", "A")]
        [InlineData("1", "12")]         // a period whose id is part of a checked one's
        public void PointOutsideTheTradePeriods_IsHidden(string period, string checkedPeriods)
        {
            var values = ThreeDays();
            values.AddPoint(new DateTime(2024, 3, 6), 40, period);

            // The Mar 6 point falls outside the checked periods, so Count stays 3 and the last
            // valid time stamp stays Mar 5.
            values.SetTradePeriodIDs(checkedPeriods);

            Assert.Equal(3, values.Count);
            Assert.Equal(D3, values.LastValidTimeStamp);
        }

        [Fact]
        public void ClearedAndRefilled_FindsTheNewLastValue()
        {
            var values = new ValuesCollection();
            values.AddPoint(D1, 10, "");

            // After clearing, the last value must come from the refilled point, not the earlier
            // 10.
            values.ClearValues();
            values.AddPoint(D3, 30, "");

            Assert.Equal((D3, 30d), (values.LastValidTimeStamp, values.LastValue));
        }

        [Fact]
        public void IndexOutOfRange_GivesTheNullPoint_AndClampsTheTimeStamp()
        {
            var values = ThreeDays();

            // Past the end, the indexer returns the shared NullPoint and the time stamp lookup
            // clamps to the last entry; an empty collection gives null.
            Assert.Same(ChartDataPoint.NullPoint, values[3]);
            Assert.Equal(D3, values.GetTimeStampByIndex(99));
            Assert.Null(new ValuesCollection().GetTimeStampByIndex(0));
        }
    }
}
