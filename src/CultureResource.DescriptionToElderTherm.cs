namespace JalvaDor {
    public partial class CultureResource {
        
        public static string DESCRIPTION_INDICATOR_SHIFT_PERCENTAGE_MM {
            get {
                return ResourceManager.GetString("DESCRIPTION_INDICATOR_SHIFT_PERCENTAGE_MM", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_INDICATOR_SHORT_CYCLE {
            get {
                return ResourceManager.GetString("DESCRIPTION_INDICATOR_SHORT_CYCLE", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_INDICATOR_SHORT_TERM {
            get {
                return ResourceManager.GetString("DESCRIPTION_INDICATOR_SHORT_TERM", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_INDICATOR_SIGNAL_PERIODS {
            get {
                return ResourceManager.GetString("DESCRIPTION_INDICATOR_SIGNAL_PERIODS", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_INDICATOR_SOURCE_0 {
            get {
                return ResourceManager.GetString("DESCRIPTION_INDICATOR_SOURCE_0", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_INDICATOR_SOURCE_1 {
            get {
                return ResourceManager.GetString("DESCRIPTION_INDICATOR_SOURCE_1", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_INDICATOR_SOURCE_2 {
            get {
                return ResourceManager.GetString("DESCRIPTION_INDICATOR_SOURCE_2", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_INDICATOR_SOURCE_3 {
            get {
                return ResourceManager.GetString("DESCRIPTION_INDICATOR_SOURCE_3", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_INDICATOR_SOURCE_SERIES {
            get {
                return ResourceManager.GetString("DESCRIPTION_INDICATOR_SOURCE_SERIES", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_INDICATOR_SOURCE_SERIES_SHOW_VOLUME {
            get {
                return ResourceManager.GetString("DESCRIPTION_INDICATOR_SOURCE_SERIES_SHOW_VOLUME", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_INDICATOR_SOURCE_SERIES_VOLUME {
            get {
                return ResourceManager.GetString("DESCRIPTION_INDICATOR_SOURCE_SERIES_VOLUME", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_INDICATOR_STANDARD_DEVIATIONS {
            get {
                return ResourceManager.GetString("DESCRIPTION_INDICATOR_STANDARD_DEVIATIONS", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_INDICATOR_SYMBOL {
            get {
                return ResourceManager.GetString("DESCRIPTION_INDICATOR_SYMBOL", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_INDICATOR_TWIN {
            get {
                return ResourceManager.GetString("DESCRIPTION_INDICATOR_TWIN", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_INDICATOR_TYPE_CALC {
            get {
                return ResourceManager.GetString("DESCRIPTION_INDICATOR_TYPE_CALC", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_INDICATOR_VOLUME {
            get {
                return ResourceManager.GetString("DESCRIPTION_INDICATOR_VOLUME", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_K_PERIOD {
            get {
                return ResourceManager.GetString("DESCRIPTION_K_PERIOD", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_LABEL_FORM_GRID_LINE {
            get {
                return ResourceManager.GetString("DESCRIPTION_LABEL_FORM_GRID_LINE", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_LAZY_K_ALGORITHM_SELECTION {
            get {
                return ResourceManager.GetString("DESCRIPTION_LAZY_K_ALGORITHM_SELECTION", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_LINE_COLOR {
            get {
                return ResourceManager.GetString("DESCRIPTION_LINE_COLOR", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_LINE_COLOR_DOWN {
            get {
                return ResourceManager.GetString("DESCRIPTION_LINE_COLOR_DOWN", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_LINE_COLOR_UP {
            get {
                return ResourceManager.GetString("DESCRIPTION_LINE_COLOR_UP", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_LINE_DRAWING {
            get {
                return ResourceManager.GetString("DESCRIPTION_LINE_DRAWING", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_LINE_FIXED_SCHEME_COLOR {
            get {
                return ResourceManager.GetString("DESCRIPTION_LINE_FIXED_SCHEME_COLOR", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_LINE_STYLE {
            get {
                return ResourceManager.GetString("DESCRIPTION_LINE_STYLE", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_LINE_WIDTH {
            get {
                return ResourceManager.GetString("DESCRIPTION_LINE_WIDTH", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_METHOD_MM_ATR {
            get {
                return ResourceManager.GetString("DESCRIPTION_METHOD_MM_ATR", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_MOVING_AVERAGE_PERIOD {
            get {
                return ResourceManager.GetString("DESCRIPTION_MOVING_AVERAGE_PERIOD", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_PARAMETER_BETA_CORRELATION_CALC_TYPE {
            get {
                return ResourceManager.GetString("DESCRIPTION_PARAMETER_BETA_CORRELATION_CALC_TYPE", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_SCALE_CONFIG_VALUES {
            get {
                return ResourceManager.GetString("DESCRIPTION_SCALE_CONFIG_VALUES", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_SCALE_GRID_VISIBLE {
            get {
                return ResourceManager.GetString("DESCRIPTION_SCALE_GRID_VISIBLE", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_SCALE_LABEL_MODE {
            get {
                return ResourceManager.GetString("DESCRIPTION_SCALE_LABEL_MODE", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_SHOW_SCALE_MARKER {
            get {
                return ResourceManager.GetString("DESCRIPTION_SHOW_SCALE_MARKER", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_SLOW_K_PERIODS {
            get {
                return ResourceManager.GetString("DESCRIPTION_SLOW_K_PERIODS", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_SPREAD_FACTOR1 {
            get {
                return ResourceManager.GetString("DESCRIPTION_SPREAD_FACTOR1", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_SPREAD_FACTOR2 {
            get {
                return ResourceManager.GetString("DESCRIPTION_SPREAD_FACTOR2", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_SPREAD_INVERT {
            get {
                return ResourceManager.GetString("DESCRIPTION_SPREAD_INVERT", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_SPREAD_OPERATION {
            get {
                return ResourceManager.GetString("DESCRIPTION_SPREAD_OPERATION", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_SPREAD_SYMBOL {
            get {
                return ResourceManager.GetString("DESCRIPTION_SPREAD_SYMBOL", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_STAIR_LOWER {
            get {
                return ResourceManager.GetString("DESCRIPTION_STAIR_LOWER", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_STAIR_UPPER {
            get {
                return ResourceManager.GetString("DESCRIPTION_STAIR_UPPER", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_STUDIES_HI {
            get {
                return ResourceManager.GetString("DESCRIPTION_STUDIES_HI", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_STUDIES_HILO_HI {
            get {
                return ResourceManager.GetString("DESCRIPTION_STUDIES_HILO_HI", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_STUDIES_HILO_LO {
            get {
                return ResourceManager.GetString("DESCRIPTION_STUDIES_HILO_LO", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_STUDIES_LO {
            get {
                return ResourceManager.GetString("DESCRIPTION_STUDIES_LO", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_STUDIES_LONG_AVERAGE {
            get {
                return ResourceManager.GetString("DESCRIPTION_STUDIES_LONG_AVERAGE", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_STUDIES_MEDIUM_AVERAGE {
            get {
                return ResourceManager.GetString("DESCRIPTION_STUDIES_MEDIUM_AVERAGE", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_STUDIES_SHORT_AVERAGE {
            get {
                return ResourceManager.GetString("DESCRIPTION_STUDIES_SHORT_AVERAGE", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_VALUE_PERCENTAGE_ABSOLUTE {
            get {
                return ResourceManager.GetString("DESCRIPTION_VALUE_PERCENTAGE_ABSOLUTE", resourceCulture);
            }
        }
        
        public static string DESCRIPTION_WINDOW_GRID_LINE {
            get {
                return ResourceManager.GetString("DESCRIPTION_WINDOW_GRID_LINE", resourceCulture);
            }
        }
        
        public static string DETRENDED_PRICE_OSCILLATOR_LABEL {
            get {
                return ResourceManager.GetString("DETRENDED_PRICE_OSCILLATOR_LABEL", resourceCulture);
            }
        }
        
        public static string DEVIATION {
            get {
                return ResourceManager.GetString("DEVIATION", resourceCulture);
            }
        }
        
        public static string DIRECTIONAL_MOVIMENT_SHORT_NAME {
            get {
                return ResourceManager.GetString("DIRECTIONAL_MOVIMENT_SHORT_NAME", resourceCulture);
            }
        }
        
        public static string DONCHIAN_CHANNEL_AVERAGE_LINE_LABEL {
            get {
                return ResourceManager.GetString("DONCHIAN_CHANNEL_AVERAGE_LINE_LABEL", resourceCulture);
            }
        }
        
        public static string DONCHIAN_CHANNEL_AVERAGE_LINE_SHORT_LABEL {
            get {
                return ResourceManager.GetString("DONCHIAN_CHANNEL_AVERAGE_LINE_SHORT_LABEL", resourceCulture);
            }
        }
        
        public static string DONCHIAN_CHANNEL_BOTTOM_LINE_SHORT_LABEL {
            get {
                return ResourceManager.GetString("DONCHIAN_CHANNEL_BOTTOM_LINE_SHORT_LABEL", resourceCulture);
            }
        }
        
        public static string DONCHIAN_CHANNEL_PERIOD_DESCRIPTION {
            get {
                return ResourceManager.GetString("DONCHIAN_CHANNEL_PERIOD_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string DONCHIAN_CHANNEL_SHORT_LABEL {
            get {
                return ResourceManager.GetString("DONCHIAN_CHANNEL_SHORT_LABEL", resourceCulture);
            }
        }
        
        public static string DONCHIAN_CHANNEL_TOP_LINE_SHORT_LABEL {
            get {
                return ResourceManager.GetString("DONCHIAN_CHANNEL_TOP_LINE_SHORT_LABEL", resourceCulture);
            }
        }
        
        public static string DONT_SHOW_MESSAGE_AGAIN {
            get {
                return ResourceManager.GetString("DONT_SHOW_MESSAGE_AGAIN", resourceCulture);
            }
        }
        
        public static string ELDER_RAY_BEAR_POWER_SHORT {
            get {
                return ResourceManager.GetString("ELDER_RAY_BEAR_POWER_SHORT", resourceCulture);
            }
        }
        
        public static string ELDER_RAY_BULL_POWER_SHORT {
            get {
                return ResourceManager.GetString("ELDER_RAY_BULL_POWER_SHORT", resourceCulture);
            }
        }
        
        public static string ELDER_THERM_HIBERNATION_PERIODS_DESCRIPTION {
            get {
                return ResourceManager.GetString("ELDER_THERM_HIBERNATION_PERIODS_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ELDER_THERM_HIBERNATION_PERIODS_LABEL {
            get {
                return ResourceManager.GetString("ELDER_THERM_HIBERNATION_PERIODS_LABEL", resourceCulture);
            }
        }
        
        public static string ELDER_THERM_LABEL {
            get {
                return ResourceManager.GetString("ELDER_THERM_LABEL", resourceCulture);
            }
        }
        
        public static string ELDER_THERM_OUTPUT_LEVEL_DESCRIPTION {
            get {
                return ResourceManager.GetString("ELDER_THERM_OUTPUT_LEVEL_DESCRIPTION", resourceCulture);
            }
        }
    }
}
