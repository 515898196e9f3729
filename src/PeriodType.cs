/*
 * Chart periodicities with fixed integer values from 0 to 10. PeriodIntervalAttribute gives the
 * minute length for intraday periods, from OneMinute (1) to TwoHours (120), and is given without a
 * number for Undefined, Daily, Weekly, Monthly and IntradayCustom.
 */
using System.ComponentModel;
namespace JalvaDor {
    [TypeConverter(typeof(CultureEnumConverter))]
	public enum PeriodType {
        
        /// <summary>
        /// Undefined is -1 and has no culture key. default(PeriodType) is therefore OneMinute (0),
        /// not Undefined.
        /// </summary>
        [PeriodIntervalAttribute]
		Undefined = -1,

		[CultureEnum("MENU_PERIOD_1_MIN")]
        [PeriodIntervalAttribute(1)]
        OneMinute = 0,
        
        [CultureEnum("MENU_PERIOD_5_MIN")]
        [PeriodIntervalAttribute(5)]
        FiveMinutes = 1,
        
        [CultureEnum("MENU_PERIOD_10_MIN")]
        [PeriodIntervalAttribute(10)]
        TenMinutes = 2,
        
        [CultureEnum("MENU_PERIOD_15_MIN")]
        [PeriodIntervalAttribute(15)]
        FifteenMinutes = 3,
        
        [CultureEnum("MENU_PERIOD_20_MIN")]
        [PeriodIntervalAttribute(20)]
        TwentyMinutes = 4,
        
        [CultureEnum("MENU_PERIOD_30_MIN")]
        [PeriodIntervalAttribute(30)]
        ThirtyMinutes = 5,
        
        [CultureEnum("MENU_PERIOD_1_HOUR")]
        [PeriodIntervalAttribute(60)]
        OneHour = 6,
        
        [CultureEnum("MENU_PERIOD_2_HOURS")]
        [PeriodIntervalAttribute(120)]
		TwoHours = 7,
        
        [CultureEnum("MENU_PERIOD_DAY")]
        [PeriodIntervalAttribute]
		Daily = 8,
        
        [CultureEnum("MENU_PERIOD_WEEK")]
        [PeriodIntervalAttribute]
        Weekly = 9,
        
        [CultureEnum("MENU_PERIOD_MONTH")]
        [PeriodIntervalAttribute]
        Monthly = 10,
        
        /// <summary>
        /// IntradayCustom sits at 999, apart from the 0 to 10 run, and its interval attribute gives
        /// no minute count.
        /// </summary>
        [CultureEnum("MENU_PERIOD_INTRADAY_CUSTOM")]
        [PeriodIntervalAttribute]
        IntradayCustom = 999
	}
}
