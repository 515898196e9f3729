namespace JalvaDor
{
    /// <summary>
    /// Names of drawing properties that the configuration pages bind and read their defaults by.
    /// </summary>
    public static class ChartPropertyName
    {
        public const string EXTEND_LEFT = "ExtendLeft";
        public const string EXTEND_RIGHT = "ExtendRight";
        public const string EXTEND_TOP = "ExtendTop";
        public const string EXTEND_BOTTOM = "ExtendBottom";
        public const string VISIBLE_PRICE = "VisiblePrice";
        public const string VISIBLE_PERCENTAGE = "VisiblePercentage";
        public const string CROSS_POSITION = "CrossPosition";
        public const string BAR_REFERENCE = "BarReference";
    }
}
