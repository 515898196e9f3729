using System;
using System.Collections.Generic;
using JalvaDor.Markers;
using Xunit;

namespace JalvaDor.Tests
{
    // The series managers read the host's rows and live values with SeriesManagerBase.CreateTick.
    // The Daily, Weekly, Monthly and IntraDay managers cannot be built here (their constructor
    // reads the chart, a WPF control); SeriesManagerEmpty shares the base's CreateTick.
    public class BarBuildingTests
    {
        /// <summary>
        /// A later pair with the same key overwrites an earlier one. intraday selects the intraday
        /// reading of Date and Time.
        /// </summary>
        private static ITick CreateTick(bool intraday, params (ChartValues Key, string Value)[] values)
        {
            var data = new Dictionary<ChartValues, string>();
            foreach (var value in values)
            {
                data[value.Key] = value.Value;
            }

            return new SeriesManagerEmpty().CreateTick(data, intraday);
        }

        [Fact]
        public void ReplyRow_BecomesABarWithItsPrices()
        {
            // Every value is text, as in the host's rows, so the numbers and the date are parsed
            // from strings.
            var tick = CreateTick(false, (ChartValues.Date, "3/1/2024"), (ChartValues.Open, "10"), (ChartValues.High, "14"),
                (ChartValues.Low, "8"), (ChartValues.Last, "12"), (ChartValues.Volume, "1500"), (ChartValues.TradeCount, "8"),
                (ChartValues.TradeIntervalID, "2"));
            var bar = new SeriesBar(tick);

            Assert.Equal(new DateTime(2024, 3, 1), bar.Date);
            Assert.Equal(new[] { 10d, 14, 8, 12, 1500 }, new[] { bar.Open, bar.High, bar.Low, bar.Close, bar.Volume });
            Assert.Equal(8, bar.TradeCount);
            Assert.Equal("2", bar.TradePeriodID);
            Assert.Equal(34 / 3d, bar.TypicalPrice);        // (14 + 8 + 12) / 3
            Assert.Equal(11.5, bar.WeightedClose);          // (14 + 8 + 2 * 12) / 4
        }

        [Theory]
        [InlineData("3/1/2024", 2024, 3, 1)]                 // M/d/yyyy
        [InlineData("05032024", 2024, 3, 5)]                 // the ddMMyyyy fallback
        public void DailyDate_IsReadWithoutTime(string date, int year, int month, int day)
        {
            Assert.Equal(new DateTime(year, month, day), CreateTick(false, (ChartValues.Date, date)).Date);
        }

        [Fact]
        public void IntradayValue_TakesDateAndTimeFromOneField_AndPrefersTheRealDate()
        {
            // Time is present but empty, so date and time both come from Date alone. When RealDate
            // is given, Date is read from RealDate and ReferenceDate keeps the Date field.
            var plain = CreateTick(true, (ChartValues.Date, "3/1/2024 15:42:00"), (ChartValues.Time, ""));
            var real = CreateTick(true, (ChartValues.Date, "3/1/2024 09:00:00"), (ChartValues.Time, ""),
                (ChartValues.RealDate, "3/1/2024 15:42:00"), (ChartValues.RealTime, ""));

            Assert.Equal(new DateTime(2024, 3, 1, 15, 42, 0), plain.Date);
            Assert.Equal(plain.Date, plain.ReferenceDate);
            Assert.Equal(new DateTime(2024, 3, 1, 15, 42, 0), real.Date);
            Assert.Equal(new DateTime(2024, 3, 1, 9, 0, 0), real.ReferenceDate);
        }

        [Fact]
        public void IntradayValue_WithoutTime_IsEmpty()
        {
            // There is no Time entry at all, so the tick is empty even though Date holds a time.
            Assert.True(CreateTick(true, (ChartValues.Date, "3/1/2024 15:42:00")).IsEmpty);
        }

        public static IEnumerable<object[]> EventTypes()
        {
            // The feed's event type is compared with the hidden texts SeriesManagerBase reads.
            yield return new object[] { MarkerCollection.Ⴍ(null, 1943354163, 4, 3), SeriesDataType.Trade };
            yield return new object[] { UneditableConverter.Ⴍ('9', 9, 241194873, 8), SeriesDataType.Refresh };
            // Any other text gives Unknown.
            yield return new object[] { "other", SeriesDataType.Unknown };
        }

        [Theory]
        [MemberData(nameof(EventTypes))]
        public void LiveValue_EventType_DecidesTheTickKind(string eventType, SeriesDataType expected)
        {
            // Date is the same in every case, so only the event type differs.
            Assert.Equal(expected, CreateTick(false, (ChartValues.Date, "3/1/2024"), (ChartValues.EventType, eventType)).DataType);
        }
    }
}
