/*
 * No is 0 and Yes is 1, so default(YesNoOption) is No.
 */
using System.ComponentModel;
namespace JalvaDor {
    [TypeConverter(typeof(CultureEnumConverter))]
    public enum YesNoOption {
        [CultureEnum("OPTION_NO")]
        No,
        [CultureEnum("OPTION_YES")]
        Yes,
    }
}
