namespace JalvaDor {
    public partial class CultureResource {
        
        public static string MULTIPLIER {
            get {
                return ResourceManager.GetString("MULTIPLIER", resourceCulture);
            }
        }
        
        public static string MULTIPLIER_DESCRIPTION {
            get {
                return ResourceManager.GetString("MULTIPLIER_DESCRIPTION", resourceCulture);
            }
        }

        public static string NEGATIVE_VOLUME_INDEX_LABEL {
            get {
                return ResourceManager.GetString("NEGATIVE_VOLUME_INDEX_LABEL", resourceCulture);
            }
        }

        public static string NONE {
            get {
                return ResourceManager.GetString("NONE", resourceCulture);
            }
        }
        
        public static string NORMALIZATION_END_LAST_DAY {
            get {
                return ResourceManager.GetString("NORMALIZATION_END_LAST_DAY", resourceCulture);
            }
        }
        
        public static string NORMALIZATION_END_LAST_DAY_SHORT {
            get {
                return ResourceManager.GetString("NORMALIZATION_END_LAST_DAY_SHORT", resourceCulture);
            }
        }
        
        public static string NORMALIZATION_END_LAST_MONTH {
            get {
                return ResourceManager.GetString("NORMALIZATION_END_LAST_MONTH", resourceCulture);
            }
        }
        
        public static string NORMALIZATION_END_LAST_MONTH_SHORT {
            get {
                return ResourceManager.GetString("NORMALIZATION_END_LAST_MONTH_SHORT", resourceCulture);
            }
        }
        
        public static string NORMALIZATION_END_LAST_WEEK {
            get {
                return ResourceManager.GetString("NORMALIZATION_END_LAST_WEEK", resourceCulture);
            }
        }
        
        public static string NORMALIZATION_END_LAST_WEEK_SHORT {
            get {
                return ResourceManager.GetString("NORMALIZATION_END_LAST_WEEK_SHORT", resourceCulture);
            }
        }

        public static string NORMALIZATION_END_LAST_YEAR {
            get {
                return ResourceManager.GetString("NORMALIZATION_END_LAST_YEAR", resourceCulture);
            }
        }
        
        public static string NORMALIZATION_END_LAST_YEAR_SHORT {
            get {
                return ResourceManager.GetString("NORMALIZATION_END_LAST_YEAR_SHORT", resourceCulture);
            }
        }
        
        public static string NORMALIZATION_FIXED_DATE {
            get {
                return ResourceManager.GetString("NORMALIZATION_FIXED_DATE", resourceCulture);
            }
        }
        
        public static string NORMALIZATION_FIXED_VALUE {
            get {
                return ResourceManager.GetString("NORMALIZATION_FIXED_VALUE", resourceCulture);
            }
        }
        
        public static string NORMALIZATION_FIXED_VALUE_SHORT {
            get {
                return ResourceManager.GetString("NORMALIZATION_FIXED_VALUE_SHORT", resourceCulture);
            }
        }
        
        public static string NORMALIZATION_LAST_PERIOD {
            get {
                return ResourceManager.GetString("NORMALIZATION_LAST_PERIOD", resourceCulture);
            }
        }
        
        public static string NORMALIZATION_LAST_PERIOD_SHORT {
            get {
                return ResourceManager.GetString("NORMALIZATION_LAST_PERIOD_SHORT", resourceCulture);
            }
        }
        
        public static string NORMALIZATION_NO_NORMALIZATION {
            get {
                return ResourceManager.GetString("NORMALIZATION_NO_NORMALIZATION", resourceCulture);
            }
        }
        
        public static string OPEN_INTEREST_SHORT {
            get {
                return ResourceManager.GetString("OPEN_INTEREST_SHORT", resourceCulture);
            }
        }
        
        public static string OPEN_SHORT {
            get {
                return ResourceManager.GetString("OPEN_SHORT", resourceCulture);
            }
        }
        
        public static string OPTION_COLOR_SCHEME {
            get {
                return ResourceManager.GetString("OPTION_COLOR_SCHEME", resourceCulture);
            }
        }
        
        public static string OPTION_DIFERENCE {
            get {
                return ResourceManager.GetString("OPTION_DIFERENCE", resourceCulture);
            }
        }
        
        public static string OPTION_EXIBITION {
            get {
                return ResourceManager.GetString("OPTION_EXIBITION", resourceCulture);
            }
        }
        
        public static string OPTION_LOG {
            get {
                return ResourceManager.GetString("OPTION_LOG", resourceCulture);
            }
        }
        
        public static string OPTION_NO {
            get {
                return ResourceManager.GetString("OPTION_NO", resourceCulture);
            }
        }
        
        public static string OPTION_PERCENTAGE {
            get {
                return ResourceManager.GetString("OPTION_PERCENTAGE", resourceCulture);
            }
        }
        
        public static string OPTION_ROC {
            get {
                return ResourceManager.GetString("OPTION_ROC", resourceCulture);
            }
        }
        
        public static string OPTION_SCALES {
            get {
                return ResourceManager.GetString("OPTION_SCALES", resourceCulture);
            }
        }
        
        public static string OPTION_SERIES_ADJUST_HEADER {
            get {
                return ResourceManager.GetString("OPTION_SERIES_ADJUST_HEADER", resourceCulture);
            }
        }
        
        public static string OPTION_SHOW_BAR_COLORS {
            get {
                return ResourceManager.GetString("OPTION_SHOW_BAR_COLORS", resourceCulture);
            }
        }
        
        public static string OPTION_STYLE {
            get {
                return ResourceManager.GetString("OPTION_STYLE", resourceCulture);
            }
        }
        
        public static string OPTION_TRADE_HOURS {
            get {
                return ResourceManager.GetString("OPTION_TRADE_HOURS", resourceCulture);
            }
        }
        
        public static string OPTION_YES {
            get {
                return ResourceManager.GetString("OPTION_YES", resourceCulture);
            }
        }
        
        public static string OVIMENT_ADX {
            get {
                return ResourceManager.GetString("OVIMENT_ADX", resourceCulture);
            }
        }
        
        public static string OVIMENT_MINUS_DI {
            get {
                return ResourceManager.GetString("OVIMENT_MINUS_DI", resourceCulture);
            }
        }

        public static string PERFORMANCE_INDICATOR_HISTORIC_DATA_ERROR {
            get {
                return ResourceManager.GetString("PERFORMANCE_INDICATOR_HISTORIC_DATA_ERROR", resourceCulture);
            }
        }
        
        public static string PERFORMANCE_LABEL {
            get {
                return ResourceManager.GetString("PERFORMANCE_LABEL", resourceCulture);
            }
        }
        
        public static string PERIOD {
            get {
                return ResourceManager.GetString("PERIOD", resourceCulture);
            }
        }
        
        public static string PERIODS_MM_1 {
            get {
                return ResourceManager.GetString("PERIODS_MM_1", resourceCulture);
            }
        }
        
        public static string PERIODS_MM_2 {
            get {
                return ResourceManager.GetString("PERIODS_MM_2", resourceCulture);
            }
        }
        
        public static string PERIODS_MM_3 {
            get {
                return ResourceManager.GetString("PERIODS_MM_3", resourceCulture);
            }
        }
        
        public static string PERIODS_MM_4 {
            get {
                return ResourceManager.GetString("PERIODS_MM_4", resourceCulture);
            }
        }
        
        public static string PIVOT_R1_LINE {
            get {
                return ResourceManager.GetString("PIVOT_R1_LINE", resourceCulture);
            }
        }
        
        public static string PIVOT_R2_LINE {
            get {
                return ResourceManager.GetString("PIVOT_R2_LINE", resourceCulture);
            }
        }
        
        public static string PIVOT_R3_LINE {
            get {
                return ResourceManager.GetString("PIVOT_R3_LINE", resourceCulture);
            }
        }
        
        public static string PIVOT_S1_LINE {
            get {
                return ResourceManager.GetString("PIVOT_S1_LINE", resourceCulture);
            }
        }
        
        public static string PIVOT_S2_LINE {
            get {
                return ResourceManager.GetString("PIVOT_S2_LINE", resourceCulture);
            }
        }
        
        public static string PIVOT_S3_LINE {
            get {
                return ResourceManager.GetString("PIVOT_S3_LINE", resourceCulture);
            }
        }
        
        public static string POSITIVE_VOLUME_INDEX_LABEL {
            get {
                return ResourceManager.GetString("POSITIVE_VOLUME_INDEX_LABEL", resourceCulture);
            }
        }
        
        public static string PRODUCT {
            get {
                return ResourceManager.GetString("PRODUCT", resourceCulture);
            }
        }

        public static string PROPERTY_CATEGORY_DRAWING {
            get {
                return ResourceManager.GetString("PROPERTY_CATEGORY_DRAWING", resourceCulture);
            }
        }
        
        public static string PROPERTY_CATEGORY_PARAMETER {
            get {
                return ResourceManager.GetString("PROPERTY_CATEGORY_PARAMETER", resourceCulture);
            }
        }
        
        public static string PROPERTY_LINE_COLOR {
            get {
                return ResourceManager.GetString("PROPERTY_LINE_COLOR", resourceCulture);
            }
        }
        
        public static string PROPERTY_LINE_COLOR_DOWN {
            get {
                return ResourceManager.GetString("PROPERTY_LINE_COLOR_DOWN", resourceCulture);
            }
        }
        
        public static string PROPERTY_LINE_COLOR_UP {
            get {
                return ResourceManager.GetString("PROPERTY_LINE_COLOR_UP", resourceCulture);
            }
        }
        
        public static string PROPERTY_LINE_DRAWING {
            get {
                return ResourceManager.GetString("PROPERTY_LINE_DRAWING", resourceCulture);
            }
        }
        
        public static string PROPERTY_LINE_FIXED_SCHEME_COLOR {
            get {
                return ResourceManager.GetString("PROPERTY_LINE_FIXED_SCHEME_COLOR", resourceCulture);
            }
        }
        
        public static string PROPERTY_LINE_STYLE {
            get {
                return ResourceManager.GetString("PROPERTY_LINE_STYLE", resourceCulture);
            }
        }
        
        public static string PROPERTY_LINE_WIDTH {
            get {
                return ResourceManager.GetString("PROPERTY_LINE_WIDTH", resourceCulture);
            }
        }
        
        public static string PROPERTY_SCALE_CONFIG_VALUES {
            get {
                return ResourceManager.GetString("PROPERTY_SCALE_CONFIG_VALUES", resourceCulture);
            }
        }
        
        public static string PROPERTY_SCALE_GRID_VISIBLE {
            get {
                return ResourceManager.GetString("PROPERTY_SCALE_GRID_VISIBLE", resourceCulture);
            }
        }
        
        public static string PROPERTY_SCALE_LABEL_MODE {
            get {
                return ResourceManager.GetString("PROPERTY_SCALE_LABEL_MODE", resourceCulture);
            }
        }
        
        public static string PROPERTY_SHOW_SCALE_MARKER {
            get {
                return ResourceManager.GetString("PROPERTY_SHOW_SCALE_MARKER", resourceCulture);
            }
        }
        
        public static string PROPERTY_SHOW_SCALE_MARKER_HIDE {
            get {
                return ResourceManager.GetString("PROPERTY_SHOW_SCALE_MARKER_HIDE", resourceCulture);
            }
        }
        
        public static string PROPERTY_SHOW_SCALE_MARKER_SHOW {
            get {
                return ResourceManager.GetString("PROPERTY_SHOW_SCALE_MARKER_SHOW", resourceCulture);
            }
        }
        
        public static string PROPERTY_SHOW_SCALE_MARKER_SHOW_REAL_VALUE {
            get {
                return ResourceManager.GetString("PROPERTY_SHOW_SCALE_MARKER_SHOW_REAL_VALUE", resourceCulture);
            }
        }
        
        public static string PROPERTY_SHOW_SCALE_MARKER_SHOW_VALUE {
            get {
                return ResourceManager.GetString("PROPERTY_SHOW_SCALE_MARKER_SHOW_VALUE", resourceCulture);
            }
        }
        
        public static string PROPERTY_STAIR_LOWER {
            get {
                return ResourceManager.GetString("PROPERTY_STAIR_LOWER", resourceCulture);
            }
        }
        
        public static string PROPERTY_STAIR_UPPER {
            get {
                return ResourceManager.GetString("PROPERTY_STAIR_UPPER", resourceCulture);
            }
        }
        
        public static string QUANTITY_SHORT {
            get {
                return ResourceManager.GetString("QUANTITY_SHORT", resourceCulture);
            }
        }
        
        public static string RELATED_NEWS_INSTRUCTIONS {
            get {
                return ResourceManager.GetString("RELATED_NEWS_INSTRUCTIONS", resourceCulture);
            }
        }
        
        public static string REMOVE_INDICATOR_CONFIRM_DESCRIPTION {
            get {
                return ResourceManager.GetString("REMOVE_INDICATOR_CONFIRM_DESCRIPTION", resourceCulture);
            }
        }
    }
}
