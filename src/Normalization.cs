/*
 * Normalization choices valued 0 to 7, starting with NoNormalization. Each has a CultureEnum key,
 * and every value except NoNormalization and FixedDate also carries a CultureShortName key for a
 * shorter label.
 */
using System.ComponentModel;
namespace JalvaDor {
    [TypeConverter(typeof(CultureEnumConverter))]
    public enum Normalization {
        [CultureEnum("NORMALIZATION_NO_NORMALIZATION")]
        NoNormalization,
        [CultureEnum("NORMALIZATION_LAST_PERIOD")]
        [CultureShortName("NORMALIZATION_LAST_PERIOD_SHORT")]
        LastPeriod,
        [CultureEnum("NORMALIZATION_END_LAST_DAY")]
        [CultureShortName("NORMALIZATION_END_LAST_DAY_SHORT")]
        EndLastDay,
        [CultureEnum("NORMALIZATION_END_LAST_WEEK")]
        [CultureShortName("NORMALIZATION_END_LAST_WEEK_SHORT")]
        EndLastWeek,
        [CultureEnum("NORMALIZATION_END_LAST_MONTH")]
        [CultureShortName("NORMALIZATION_END_LAST_MONTH_SHORT")]
        EndLastMonth,
        [CultureEnum("NORMALIZATION_END_LAST_YEAR")]
        [CultureShortName("NORMALIZATION_END_LAST_YEAR_SHORT")]
        EndLastYear,
        /// <summary>
        /// FixedDate, like NoNormalization, has only the long culture key.
        /// </summary>
        [CultureEnum("NORMALIZATION_FIXED_DATE")]
        FixedDate,
        [CultureEnum("NORMALIZATION_FIXED_VALUE")]
        [CultureShortName("NORMALIZATION_FIXED_VALUE_SHORT")]
        FixedValue
    }
}
