namespace JalvaDor {
    public partial class CultureResource {

        public static string MENU_STUDIES_RELATIVE_VOLATILITY_INDEX {
            get {
                return ResourceManager.GetString("MENU_STUDIES_RELATIVE_VOLATILITY_INDEX", resourceCulture);
            }
        }

        public static string MENU_STUDIES_RELATIVE_VOLATILITY_INDEX_LABEL {
            get {
                return ResourceManager.GetString("MENU_STUDIES_RELATIVE_VOLATILITY_INDEX_LABEL", resourceCulture);
            }
        }

        public static string MENU_STUDIES_SCHAFF_TREND_CYCLE {
            get {
                return ResourceManager.GetString("MENU_STUDIES_SCHAFF_TREND_CYCLE", resourceCulture);
            }
        }

        public static string MENU_STUDIES_SHORT_AVERAGE {
            get {
                return ResourceManager.GetString("MENU_STUDIES_SHORT_AVERAGE", resourceCulture);
            }
        }

        public static string MENU_STUDIES_SHORT_AVERAGE_TABLE_VALUES {
            get {
                return ResourceManager.GetString("MENU_STUDIES_SHORT_AVERAGE_TABLE_VALUES", resourceCulture);
            }
        }

        public static string MENU_STUDIES_SIMPLE_MOVING_AVERAGE {
            get {
                return ResourceManager.GetString("MENU_STUDIES_SIMPLE_MOVING_AVERAGE", resourceCulture);
            }
        }

        public static string MENU_STUDIES_SIMPLE_MOVING_AVERAGE_LABEL {
            get {
                return ResourceManager.GetString("MENU_STUDIES_SIMPLE_MOVING_AVERAGE_LABEL", resourceCulture);
            }
        }

        public static string MENU_STUDIES_SPREAD {
            get {
                return ResourceManager.GetString("MENU_STUDIES_SPREAD", resourceCulture);
            }
        }

        public static string MENU_STUDIES_STANDARD_DEVIATION {
            get {
                return ResourceManager.GetString("MENU_STUDIES_STANDARD_DEVIATION", resourceCulture);
            }
        }

        public static string MENU_STUDIES_STANDARD_DEVIATION_ABREV {
            get {
                return ResourceManager.GetString("MENU_STUDIES_STANDARD_DEVIATION_ABREV", resourceCulture);
            }
        }

        public static string MENU_STUDIES_STARC_BANDS {
            get {
                return ResourceManager.GetString("MENU_STUDIES_STARC_BANDS", resourceCulture);
            }
        }

        public static string MENU_STUDIES_STOCHASTIC {
            get {
                return ResourceManager.GetString("MENU_STUDIES_STOCHASTIC", resourceCulture);
            }
        }

        public static string MENU_STUDIES_STOCHASTIC_MOMENTUM_INDEX {
            get {
                return ResourceManager.GetString("MENU_STUDIES_STOCHASTIC_MOMENTUM_INDEX", resourceCulture);
            }
        }

        public static string MENU_STUDIES_STOCHASTIC_OSCILLATOR {
            get {
                return ResourceManager.GetString("MENU_STUDIES_STOCHASTIC_OSCILLATOR", resourceCulture);
            }
        }

        public static string MENU_STUDIES_STOLLER_AVERAGE_RANGE_CHANNELS {
            get {
                return ResourceManager.GetString("MENU_STUDIES_STOLLER_AVERAGE_RANGE_CHANNELS", resourceCulture);
            }
        }

        public static string MENU_STUDIES_SWING_INDEX {
            get {
                return ResourceManager.GetString("MENU_STUDIES_SWING_INDEX", resourceCulture);
            }
        }

        public static string MENU_STUDIES_T3_MOVING_AVERAGE {
            get {
                return ResourceManager.GetString("MENU_STUDIES_T3_MOVING_AVERAGE", resourceCulture);
            }
        }

        public static string MENU_STUDIES_TIME_SERIES_MOVING_AVERAGE {
            get {
                return ResourceManager.GetString("MENU_STUDIES_TIME_SERIES_MOVING_AVERAGE", resourceCulture);
            }
        }

        public static string MENU_STUDIES_TRADE_VOLUME_INDEX {
            get {
                return ResourceManager.GetString("MENU_STUDIES_TRADE_VOLUME_INDEX", resourceCulture);
            }
        }

        public static string MENU_STUDIES_TRIANGULAR_MOVING_AVERAGE {
            get {
                return ResourceManager.GetString("MENU_STUDIES_TRIANGULAR_MOVING_AVERAGE", resourceCulture);
            }
        }

        public static string MENU_STUDIES_TRIX {
            get {
                return ResourceManager.GetString("MENU_STUDIES_TRIX", resourceCulture);
            }
        }

        public static string MENU_STUDIES_TRUE_RANGE {
            get {
                return ResourceManager.GetString("MENU_STUDIES_TRUE_RANGE", resourceCulture);
            }
        }

        public static string MENU_STUDIES_TRUE_STRENGTH_INDEX {
            get {
                return ResourceManager.GetString("MENU_STUDIES_TRUE_STRENGTH_INDEX", resourceCulture);
            }
        }

        public static string MENU_STUDIES_TWIGGS_MONEY_FLOW {
            get {
                return ResourceManager.GetString("MENU_STUDIES_TWIGGS_MONEY_FLOW", resourceCulture);
            }
        }

        public static string MENU_STUDIES_TYPICAL_PRICE {
            get {
                return ResourceManager.GetString("MENU_STUDIES_TYPICAL_PRICE", resourceCulture);
            }
        }

        public static string MENU_STUDIES_ULTIMATE_OSCILLATOR {
            get {
                return ResourceManager.GetString("MENU_STUDIES_ULTIMATE_OSCILLATOR", resourceCulture);
            }
        }

        public static string MENU_STUDIES_VARIABLE_MOVING_AVERAGE {
            get {
                return ResourceManager.GetString("MENU_STUDIES_VARIABLE_MOVING_AVERAGE", resourceCulture);
            }
        }

        public static string MENU_STUDIES_VERTICAL_HORIZONTAL_FILTER {
            get {
                return ResourceManager.GetString("MENU_STUDIES_VERTICAL_HORIZONTAL_FILTER", resourceCulture);
            }
        }

        public static string MENU_STUDIES_VIDYA {
            get {
                return ResourceManager.GetString("MENU_STUDIES_VIDYA", resourceCulture);
            }
        }

        public static string MENU_STUDIES_VOLATILITY_BANDS {
            get {
                return ResourceManager.GetString("MENU_STUDIES_VOLATILITY_BANDS", resourceCulture);
            }
        }

        public static string MENU_STUDIES_VOLATILITY_HISTORIC {
            get {
                return ResourceManager.GetString("MENU_STUDIES_VOLATILITY_HISTORIC", resourceCulture);
            }
        }

        public static string MENU_STUDIES_VOLATILITYSTOPS {
            get {
                return ResourceManager.GetString("MENU_STUDIES_VOLATILITYSTOPS", resourceCulture);
            }
        }

        public static string MENU_STUDIES_VOLUME {
            get {
                return ResourceManager.GetString("MENU_STUDIES_VOLUME", resourceCulture);
            }
        }

        public static string MENU_STUDIES_VOLUME_OSCILLATOR {
            get {
                return ResourceManager.GetString("MENU_STUDIES_VOLUME_OSCILLATOR", resourceCulture);
            }
        }

        public static string MENU_STUDIES_VOLUME_ROC {
            get {
                return ResourceManager.GetString("MENU_STUDIES_VOLUME_ROC", resourceCulture);
            }
        }

        public static string MENU_STUDIES_VOLUME_ROC_LABEL {
            get {
                return ResourceManager.GetString("MENU_STUDIES_VOLUME_ROC_LABEL", resourceCulture);
            }
        }

        public static string MENU_STUDIES_WEIGHTED_CLOSE {
            get {
                return ResourceManager.GetString("MENU_STUDIES_WEIGHTED_CLOSE", resourceCulture);
            }
        }

        public static string MENU_STUDIES_WEIGHTED_MOVING_AVERAGE {
            get {
                return ResourceManager.GetString("MENU_STUDIES_WEIGHTED_MOVING_AVERAGE", resourceCulture);
            }
        }

        public static string MENU_STUDIES_WELLES_WILDER_SMOOTHING {
            get {
                return ResourceManager.GetString("MENU_STUDIES_WELLES_WILDER_SMOOTHING", resourceCulture);
            }
        }

        public static string MENU_STUDIES_WILLIAMS_ACCUMULATION_DISTRIBUTION {
            get {
                return ResourceManager.GetString("MENU_STUDIES_WILLIAMS_ACCUMULATION_DISTRIBUTION", resourceCulture);
            }
        }

        public static string MENU_STUDIES_WILLIAMS_PCTR {
            get {
                return ResourceManager.GetString("MENU_STUDIES_WILLIAMS_PCTR", resourceCulture);
            }
        }

        public static string MENU_STUDIES_WILLIAMS_PRICE_ACCUMULATION_DISTRIBUTION {
            get {
                return ResourceManager.GetString("MENU_STUDIES_WILLIAMS_PRICE_ACCUMULATION_DISTRIBUTION", resourceCulture);
            }
        }

        public static string MENU_STUDIES_WILLIANS_PRICE_ACCUMULATION_LABEL {
            get {
                return ResourceManager.GetString("MENU_STUDIES_WILLIANS_PRICE_ACCUMULATION_LABEL", resourceCulture);
            }
        }

        public static string MENU_STUDIES_ZIGZAG {
            get {
                return ResourceManager.GetString("MENU_STUDIES_ZIGZAG", resourceCulture);
            }
        }

        public static string MENU_STYLE {
            get {
                return ResourceManager.GetString("MENU_STYLE", resourceCulture);
            }
        }

        public static string MENU_STYLE_BAR {
            get {
                return ResourceManager.GetString("MENU_STYLE_BAR", resourceCulture);
            }
        }

        public static string MENU_STYLE_BAR_HLC {
            get {
                return ResourceManager.GetString("MENU_STYLE_BAR_HLC", resourceCulture);
            }
        }

        public static string MENU_STYLE_BAR_HLC_WPF {
            get {
                return ResourceManager.GetString("MENU_STYLE_BAR_HLC_WPF", resourceCulture);
            }
        }

        public static string MENU_STYLE_BAR_WPF {
            get {
                return ResourceManager.GetString("MENU_STYLE_BAR_WPF", resourceCulture);
            }
        }

        public static string MENU_STYLE_CANDLE {
            get {
                return ResourceManager.GetString("MENU_STYLE_CANDLE", resourceCulture);
            }
        }

        public static string MENU_STYLE_CANDLE_WPF {
            get {
                return ResourceManager.GetString("MENU_STYLE_CANDLE_WPF", resourceCulture);
            }
        }

        public static string MENU_STYLE_CROSS {
            get {
                return ResourceManager.GetString("MENU_STYLE_CROSS", resourceCulture);
            }
        }

        public static string MENU_STYLE_DASH {
            get {
                return ResourceManager.GetString("MENU_STYLE_DASH", resourceCulture);
            }
        }

        public static string MENU_STYLE_FILL_AREA {
            get {
                return ResourceManager.GetString("MENU_STYLE_FILL_AREA", resourceCulture);
            }
        }

        public static string MENU_STYLE_HIG {
            get {
                return ResourceManager.GetString("MENU_STYLE_HIG", resourceCulture);
            }
        }

        public static string MENU_STYLE_HISTOGRAM {
            get {
                return ResourceManager.GetString("MENU_STYLE_HISTOGRAM", resourceCulture);
            }
        }

        public static string MENU_STYLE_HISTOGRAM_UP_DOWN {
            get {
                return ResourceManager.GetString("MENU_STYLE_HISTOGRAM_UP_DOWN", resourceCulture);
            }
        }

        public static string MENU_STYLE_HISTOGRAM_WPF {
            get {
                return ResourceManager.GetString("MENU_STYLE_HISTOGRAM_WPF", resourceCulture);
            }
        }

        public static string MENU_STYLE_HOLLOW_CANDLE {
            get {
                return ResourceManager.GetString("MENU_STYLE_HOLLOW_CANDLE", resourceCulture);
            }
        }

        public static string MENU_STYLE_HOLLOW_CANDLE_WPF {
            get {
                return ResourceManager.GetString("MENU_STYLE_HOLLOW_CANDLE_WPF", resourceCulture);
            }
        }

        public static string MENU_STYLE_INDICATOR {
            get {
                return ResourceManager.GetString("MENU_STYLE_INDICATOR", resourceCulture);
            }
        }

        public static string MENU_STYLE_LINE {
            get {
                return ResourceManager.GetString("MENU_STYLE_LINE", resourceCulture);
            }
        }

        public static string MENU_STYLE_LINE_WPF {
            get {
                return ResourceManager.GetString("MENU_STYLE_LINE_WPF", resourceCulture);
            }
        }

        public static string MENU_STYLE_LOW {
            get {
                return ResourceManager.GetString("MENU_STYLE_LOW", resourceCulture);
            }
        }

        public static string MENU_STYLE_LST {
            get {
                return ResourceManager.GetString("MENU_STYLE_LST", resourceCulture);
            }
        }

        public static string MENU_STYLE_OPE {
            get {
                return ResourceManager.GetString("MENU_STYLE_OPE", resourceCulture);
            }
        }

        public static string MENU_STYLE_STAIRS_LOWER_UPPER {
            get {
                return ResourceManager.GetString("MENU_STYLE_STAIRS_LOWER_UPPER", resourceCulture);
            }
        }

        public static string MENU_STYLE_STRIPED_BACKGROUND {
            get {
                return ResourceManager.GetString("MENU_STYLE_STRIPED_BACKGROUND", resourceCulture);
            }
        }

        public static string MENU_STYLE_SYMBOL_WATERMARK {
            get {
                return ResourceManager.GetString("MENU_STYLE_SYMBOL_WATERMARK", resourceCulture);
            }
        }
    }
}
