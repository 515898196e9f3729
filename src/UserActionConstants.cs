/*
 * Gathers built-in user action names and setting keys as string constants, giving one shared
 * spelling for each. Being const, each value is copied into calling assemblies at build time, so
 * changing one needs those callers rebuilt.
 */
using System.Windows;

namespace JalvaDor
{
    /// <summary>
    /// Contains various built-in user action constants
    /// </summary>
    public static class UserActionConstants
    {
        /// <summary>
        /// Unlike most keys below, this value does not follow the constant's name, so search by
        /// value rather than by name.
        /// </summary>
        public const string USER_ACTION_CHART_TOOL_NAME = "Grafico";
        public const string USER_ACTION_CHANGE_SETTINGS = "ChangeSettings";
        public const string USER_ACTION_EXPORT = "Export";
        public const string USER_ACTION_REPORTBADTICK = "ReportBadTick";
        public const string USER_ACTION_OPENTOOL = "OpenTool";
        public const string USER_ACTION_CLOSETOOL = "CloseTool";
        public const string USER_ACTION_PROFILE_NAME = "ProfileName";
        public const string USER_ACTION_SCALETYPE = "ScaleType";
        public const string USER_ACTION_SERIESTYPE = "SeriesType";
        public const string USER_ACTION_PERIODTYPE = "PeriodType";
        public const string USER_ACTION_PERIOD_INTERVAL = "PeriodInterval";
        public const string USER_ACTION_ISNOMINAL = "IsNominal";
        public const string USER_ACTION_BADTICKMODE = "BadTickMode";
        public const string USER_ACTION_PANELSANDDRAWINGSHIDDEN = "PanelsAndDrawingsHidden";
        public const string USER_ACTION_LINESTUDIES = "LineStudies";
        public const string USER_ACTION_INDICATORS = "Indicators";
        public const string USER_ACTION_LAYOUT = "Layout";
        public const string USER_ACTION_SYMBOL_WATERMARK = "SymbolWatermark";
        public const string USER_ACTION_SHOW_CORPORATE_EVENTS = "ShowCorporateEvents";
        /// <summary>
        /// The value leaves out the Show prefix that the constant's name carries.
        /// </summary>
        public const string USER_ACTION_SHOW_FILL_AREA = "FillArea";
        public const string USER_ACTION_STRIPED_BACKGROUND = "StripedBackground";
    }
}
