/*
 * Levels run from Infinite (0) through One to Five (1 to 5), and each of these has a culture key.
 */
using System.ComponentModel;
namespace JalvaDor {
    [TypeConverter(typeof(CultureEnumConverter))]
    public enum Level {
        [CultureEnum("ENUM_LEVEL_INFINITE")]
        Infinite,
        [CultureEnum("ENUM_LEVEL_ONE")]
        One,
        [CultureEnum("ENUM_LEVEL_TWO")]
        Two,
        [CultureEnum("ENUM_LEVEL_THREE")]
        Three,
        [CultureEnum("ENUM_LEVEL_FOUR")]
        Four,
        [CultureEnum("ENUM_LEVEL_FIVE")]
        Five,
        /// <summary>
        /// Unknown, valued 6, is the only level without a CultureEnum key.
        /// </summary>
        Unknown
    }
}
