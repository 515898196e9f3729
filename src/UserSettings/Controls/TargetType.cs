/*
 * Whether a setting targets an indicator or a line study, each with a culture key.
 */
using System.ComponentModel;
namespace JalvaDor.UserSettings.Controls {
    [TypeConverter(typeof(CultureEnumConverter))]
    public enum TargetType {
        [CultureEnum("TARGET_TYPE_INDICATOR")]
        Indicator,
        [CultureEnum("TARGET_TYPE_LINE_STUDY")]
        LineStudy
    }
}
