// Stands in for DevExpress.Utils (DevExpress WinForms, not served by the package registries here):
// the format settings and the three-state flag that IndicatorPropertiesXtraForm sets.
namespace DevExpress.Utils
{
    public enum FormatType
    {
        None,
        Numeric
    }

    public enum DefaultBoolean
    {
        Default,
        True
    }

    /// <summary>
    /// How an editor writes its value: numeric with the format string "D" is a whole number.
    /// </summary>
    public class FormatInfo
    {
        public string FormatString { get; set; }

        public FormatType FormatType { get; set; }

        internal bool IsWholeNumber
        {
            get { return FormatType == FormatType.Numeric && FormatString == "D"; }
        }
    }
}
