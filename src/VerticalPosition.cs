/*
 * Left or right placement, valued 0 and 1, each tied to a culture key.
 */
using System.ComponentModel;
namespace JalvaDor {
    [TypeConverter(typeof(CultureEnumConverter))]
    public enum VerticalPosition {
        [CultureEnum("VERTICAL_POSITION_LEFT")]
        Left,
        [CultureEnum("VERTICAL_POSITION_RIGHT")]
        Right
    }
}
