namespace JalvaDor
{
    /// <summary>
    /// holds static help definition constants.
    /// </summary>
    public static class HelpDefinition
    {
        /// <summary>
        /// help book containing help for the chart.
        /// </summary>
        public const string BOOK_CHART_GERAL = "GERAL";

        /// <summary>
        /// help book containing help for the indicators.
        /// </summary>
        public const string BOOK_INDICATOR = "INDICATOR";

        /// <summary>
        /// holds indicator book section mask.
        /// </summary>
        public const string BOOK_INDICATOR_SECTION = "INDICATOR_{0}";

        /// <summary>
        /// help book containing help for the linestudies.
        /// </summary>
        public const string BOOK_LINESTUDY = "LINESTUDY";

        /// <summary>
        /// holds linestudy book section mask.
        /// </summary>
        public const string BOOK_LINESTUDY_SECTION = "LINESTUDY_{0}";

        /// <summary>
        /// help book containing help about chart scale formular.
        /// </summary>
        public const string BOOK_CHART_FORMULA = "FORMULA";

        /// <summary>
        /// help book containing help about marking bad tick.
        /// </summary>
        public const string BOOK_BADTICK = "BADTICK";

        /// <summary>
        /// help book containing help about set <see cref="StockChartX"/> control to its default state.
        /// </summary>
        public const string BOOK_RESTORE_DEFAULT = "RESTORE_DEFAULT";

        /// <summary>
        /// help book containing help about TableValues window.
        /// </summary>
        public const string TABLEVALUES = "TABLEVALUES";

        /// <summary>
        /// help book containing help about ScleEditor window.
        /// </summary>
        public const string SCALEEDITOR = "SCALEEDITOR";

        /// <summary>
        ///  help book containing help about setting the <see cref="StockChartX"/> control using a pre-configured template.
        /// </summary>
        public const string BOOK_TEMPLATE = "TEMPLATE";

        /// <summary>
        ///  help book containing help about the color scheme available.
        /// </summary>
        public const string BOOK_COLOR_SCHEME = "BOOK_COLOR_SCHEME";

        /// <summary>
        /// help book containing help about IntradayPeriods window.
        /// </summary>
        public const string INTRADAYPERIOD = "INTRADAYPERIOD";

        /// <summary>
        /// help book containing help about variometer.
        /// </summary>
        public const string VARIOMETER = "VARIOMETER";

        /// <summary>
        /// help book containing help about ruler.
        /// </summary>
        public const string Ruler = "RULER";
    }
}
