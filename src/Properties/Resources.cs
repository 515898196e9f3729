using System.Globalization;
using System.Resources;

namespace JalvaDor.Properties
{
    /// <summary>
    /// The library's own texts (Properties/Resources.resx).
    /// </summary>
    internal partial class Resources
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager
        {
            // Built on first use. The getter does no locking, so two threads can each build one.
            get { return _resourceManager ?? (_resourceManager = new ResourceManager("JalvaDor.Properties.Resources", typeof(Resources).Assembly)); }
        }

        /// <summary>
        /// Null means ResourceManager looks strings up in the current UI culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Every property below reads its own key on each call and gives null if the key is missing
        /// in every culture. Each period has a full text and a "Shortcut" text.
        /// </summary>
        internal static string PeriodOneMinute
        {
            get { return ResourceManager.GetString("PeriodOneMinute", Culture); }
        }

        internal static string PeriodOneMinuteShortcut
        {
            get { return ResourceManager.GetString("PeriodOneMinuteShortcut", Culture); }
        }

        internal static string PeriodFiveMinutes
        {
            get { return ResourceManager.GetString("PeriodFiveMinutes", Culture); }
        }

        internal static string PeriodFiveMinutesShortcut
        {
            get { return ResourceManager.GetString("PeriodFiveMinutesShortcut", Culture); }
        }

        internal static string PeriodTenMinutes
        {
            get { return ResourceManager.GetString("PeriodTenMinutes", Culture); }
        }

        internal static string PeriodTenMinutesShortcut
        {
            get { return ResourceManager.GetString("PeriodTenMinutesShortcut", Culture); }
        }

        internal static string PeriodFifteenMinutes
        {
            get { return ResourceManager.GetString("PeriodFifteenMinutes", Culture); }
        }

        internal static string PeriodFifteenMinutesShortcut
        {
            get { return ResourceManager.GetString("PeriodFifteenMinutesShortcut", Culture); }
        }

        internal static string PeriodTwentyMinutes
        {
            get { return ResourceManager.GetString("PeriodTwentyMinutes", Culture); }
        }

        internal static string PeriodTwentyMinutesShortcut
        {
            get { return ResourceManager.GetString("PeriodTwentyMinutesShortcut", Culture); }
        }

        internal static string PeriodThirtyMinutes
        {
            get { return ResourceManager.GetString("PeriodThirtyMinutes", Culture); }
        }

        internal static string PeriodThirtyMinutesShortcut
        {
            get { return ResourceManager.GetString("PeriodThirtyMinutesShortcut", Culture); }
        }

        internal static string PeriodOneHour
        {
            get { return ResourceManager.GetString("PeriodOneHour", Culture); }
        }

        internal static string PeriodOneHourShortcut
        {
            get { return ResourceManager.GetString("PeriodOneHourShortcut", Culture); }
        }

        internal static string PeriodTwoHours
        {
            get { return ResourceManager.GetString("PeriodTwoHours", Culture); }
        }

        internal static string PeriodTwoHoursShortcut
        {
            get { return ResourceManager.GetString("PeriodTwoHoursShortcut", Culture); }
        }

        internal static string PeriodDaily
        {
            get { return ResourceManager.GetString("PeriodDaily", Culture); }
        }

        internal static string PeriodDailyShortcut
        {
            get { return ResourceManager.GetString("PeriodDailyShortcut", Culture); }
        }

        internal static string PeriodWeekly
        {
            get { return ResourceManager.GetString("PeriodWeekly", Culture); }
        }

        internal static string PeriodWeeklyShortcut
        {
            get { return ResourceManager.GetString("PeriodWeeklyShortcut", Culture); }
        }

        internal static string PeriodMonthly
        {
            get { return ResourceManager.GetString("PeriodMonthly", Culture); }
        }

        internal static string PeriodMonthlyShortcut
        {
            get { return ResourceManager.GetString("PeriodMonthlyShortcut", Culture); }
        }

        internal static string PeriodIntradayCustom
        {
            get { return ResourceManager.GetString("PeriodIntradayCustom", Culture); }
        }

        internal static string PeriodIntradayCustomShortcut
        {
            get { return ResourceManager.GetString("PeriodIntradayCustomShortcut", Culture); }
        }

        /// <summary>
        /// Like the period texts, this goes to ResourceManager on every read; none of these values
        /// is cached here.
        /// </summary>
        internal static string StockChart_MoveToLast_IconMove
        {
            get { return ResourceManager.GetString("StockChart_MoveToLast_IconMove", Culture); }
        }

        internal static string StockChartTypes
        {
            get { return ResourceManager.GetString("StockChartTypes", Culture); }
        }
    }
}
