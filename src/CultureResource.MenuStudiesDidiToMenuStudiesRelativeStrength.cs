/*
 * Exposes a block of chart-study menu and label texts as static read-only properties on the
 * partial CultureResource class, each resolved from the shared ResourceManager at the moment it is
 * read. Every getter except SYMBOL passes a literal key identical to its own name, along with the
 * shared resourceCulture field. Whatever culture that field holds when a property is read decides
 * the language of the text returned. The properties keep no values of their own, so each read is a
 * fresh lookup. SYMBOL gets its key from RequestContext.DecodeString and hands the lookup to
 * Histogram.GetResource.
 */
namespace JalvaDor {
    public partial class CultureResource {
        
        /// <summary>
        /// ResourceManager matches the key string, not the property name, against the resource
        /// entries. Renaming this property leaves lookups intact, while editing the literal breaks
        /// them.
        /// </summary>
        public static string MENU_STUDIES_DIDI_INDEX {
            get {
                // GetString returns null rather than throwing when no culture in the fallback
                // chain has this key, so callers that concatenate or measure the text should
                // expect null. When resourceCulture is null the lookup uses the calling thread's
                // CultureInfo.CurrentUICulture. With a UI culture of pt-BR, for example, it tries
                // pt-BR, then pt, then the neutral resources.
                return ResourceManager.GetString("MENU_STUDIES_DIDI_INDEX", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is a separate key from MENU_STUDIES_DIDI_INDEX, so the menu entry and the label can
        /// carry different translations. Neither text is derived from the other here.
        /// </summary>
        public static string MENU_STUDIES_DIDI_INDEX_LABEL {
            get {
                return ResourceManager.GetString("MENU_STUDIES_DIDI_INDEX_LABEL", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_DIRECTIONAL_MOVEMENT_SYSTEM {
            get {
                return ResourceManager.GetString("MENU_STUDIES_DIRECTIONAL_MOVEMENT_SYSTEM", resourceCulture);
            }
        }
        
        /// <summary>
        /// The literal must match the resource entry name character for character as written.
        /// ResourceManager compares keys case-sensitively unless its IgnoreCase property is set.
        /// </summary>
        public static string MENU_STUDIES_DIRECTIONAL_MOVIMENT {
            get {
                return ResourceManager.GetString("MENU_STUDIES_DIRECTIONAL_MOVIMENT", resourceCulture);
            }
        }
        
        /// <summary>
        /// A culture that lacks this entry falls back to the neutral resource text, so a partly
        /// translated resource file shows mixed-language menus rather than errors.
        /// </summary>
        public static string MENU_STUDIES_DONCHIAN_CHANNEL {
            get {
                return ResourceManager.GetString("MENU_STUDIES_DONCHIAN_CHANNEL", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_EASE_OF_MOVEMENT {
            get {
                return ResourceManager.GetString("MENU_STUDIES_EASE_OF_MOVEMENT", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_EHLERS_FISHER_TRANSFORM {
            get {
                return ResourceManager.GetString("MENU_STUDIES_EHLERS_FISHER_TRANSFORM", resourceCulture);
            }
        }
        
        /// <summary>
        /// Changing resourceCulture affects this and every other getter at once, because they all
        /// read the same static field.
        /// </summary>
        public static string MENU_STUDIES_ELDER_FORCE_INDEX {
            get {
                return ResourceManager.GetString("MENU_STUDIES_ELDER_FORCE_INDEX", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_ELDER_RAY {
            get {
                return ResourceManager.GetString("MENU_STUDIES_ELDER_RAY", resourceCulture);
            }
        }
        
        /// <summary>
        /// ELDER_RAY and its BEAR_POWER and BULL_POWER variants are independent entries. A culture
        /// may translate one and fall back to neutral text for the others, which gives
        /// mixed-language labels within one study.
        /// </summary>
        public static string MENU_STUDIES_ELDER_RAY_BEAR_POWER {
            get {
                return ResourceManager.GetString("MENU_STUDIES_ELDER_RAY_BEAR_POWER", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_ELDER_RAY_BULL_POWER {
            get {
                return ResourceManager.GetString("MENU_STUDIES_ELDER_RAY_BULL_POWER", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_ELDER_THERM {
            get {
                return ResourceManager.GetString("MENU_STUDIES_ELDER_THERM", resourceCulture);
            }
        }
        
        /// <summary>
        /// ELDER_THERM and ELDER_THERMOMETER are separate keys, and this code never falls back from
        /// one to the other when an entry is missing.
        /// </summary>
        public static string MENU_STUDIES_ELDER_THERMOMETER {
            get {
                return ResourceManager.GetString("MENU_STUDIES_ELDER_THERMOMETER", resourceCulture);
            }
        }
        
        /// <summary>
        /// Because the lookup runs on every read, a caller that stores this string at startup will
        /// not follow a later change of resourceCulture. Reading the property again picks up the
        /// new culture.
        /// </summary>
        public static string MENU_STUDIES_EXPONENTIAL_MOVING_AVERAGE {
            get {
                return ResourceManager.GetString("MENU_STUDIES_EXPONENTIAL_MOVING_AVERAGE", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_FRACTAL_CHAOS_BANDS {
            get {
                return ResourceManager.GetString("MENU_STUDIES_FRACTAL_CHAOS_BANDS", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_FRACTAL_CHAOS_OSCILLATOR {
            get {
                return ResourceManager.GetString("MENU_STUDIES_FRACTAL_CHAOS_OSCILLATOR", resourceCulture);
            }
        }
        
        /// <summary>
        /// Adding a study here takes both a new property and a matching entry in the neutral
        /// resource file; without that entry the getter yields null in every culture.
        /// </summary>
        public static string MENU_STUDIES_GOPALAKRISHNAN_RANGE_INDEX {
            get {
                return ResourceManager.GetString("MENU_STUDIES_GOPALAKRISHNAN_RANGE_INDEX", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_HI_LO_ACTIVATOR {
            get {
                return ResourceManager.GetString("MENU_STUDIES_HI_LO_ACTIVATOR", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_HIGH_LOW_BANDS {
            get {
                return ResourceManager.GetString("MENU_STUDIES_HIGH_LOW_BANDS", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_HIGH_MINUS_LOW {
            get {
                return ResourceManager.GetString("MENU_STUDIES_HIGH_MINUS_LOW", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_HISTORICAL_VOLATILITY {
            get {
                return ResourceManager.GetString("MENU_STUDIES_HISTORICAL_VOLATILITY", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each getter costs one dictionary lookup in the resource set for the active culture, so
        /// tight rendering loops may prefer to read it once per culture change.
        /// </summary>
        public static string MENU_STUDIES_ICHIMOKU {
            get {
                return ResourceManager.GetString("MENU_STUDIES_ICHIMOKU", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_INTRADAY_MOMENTUM_INDEX {
            get {
                return ResourceManager.GetString("MENU_STUDIES_INTRADAY_MOMENTUM_INDEX", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_KELTNER_CHANNEL {
            get {
                return ResourceManager.GetString("MENU_STUDIES_KELTNER_CHANNEL", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_KLINGER_VOLUME_OSCILLATOR {
            get {
                return ResourceManager.GetString("MENU_STUDIES_KLINGER_VOLUME_OSCILLATOR", resourceCulture);
            }
        }
        
        /// <summary>
        /// The four LINEAR_REGRESSION keys that follow share a prefix but are looked up
        /// independently. Their texts are never composed from a common stem.
        /// </summary>
        public static string MENU_STUDIES_LINEAR_REGRESSION_FORECAST {
            get {
                return ResourceManager.GetString("MENU_STUDIES_LINEAR_REGRESSION_FORECAST", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_LINEAR_REGRESSION_INTERCEPT {
            get {
                return ResourceManager.GetString("MENU_STUDIES_LINEAR_REGRESSION_INTERCEPT", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_LINEAR_REGRESSION_RSQUARED {
            get {
                return ResourceManager.GetString("MENU_STUDIES_LINEAR_REGRESSION_RSQUARED", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_LINEAR_REGRESSION_SLOPE {
            get {
                return ResourceManager.GetString("MENU_STUDIES_LINEAR_REGRESSION_SLOPE", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_LONG_AVERAGE {
            get {
                return ResourceManager.GetString("MENU_STUDIES_LONG_AVERAGE", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is kept apart from MENU_STUDIES_LONG_AVERAGE, so the table-values text has its own
        /// translation.
        /// </summary>
        public static string MENU_STUDIES_LONG_AVERAGE_TABLE_VALUES {
            get {
                return ResourceManager.GetString("MENU_STUDIES_LONG_AVERAGE_TABLE_VALUES", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_MACD {
            get {
                return ResourceManager.GetString("MENU_STUDIES_MACD", resourceCulture);
            }
        }
        
        /// <summary>
        /// The histogram text is a separate entry, not built by appending anything to the MACD
        /// text.
        /// </summary>
        public static string MENU_STUDIES_MACD_HISTOGRAM {
            get {
                return ResourceManager.GetString("MENU_STUDIES_MACD_HISTOGRAM", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_MARKET_FACILITATION_INDEX {
            get {
                return ResourceManager.GetString("MENU_STUDIES_MARKET_FACILITATION_INDEX", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_MASS_INDEX {
            get {
                return ResourceManager.GetString("MENU_STUDIES_MASS_INDEX", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_MEDIAN {
            get {
                return ResourceManager.GetString("MENU_STUDIES_MEDIAN", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_MEDIUM_AVERAGE {
            get {
                return ResourceManager.GetString("MENU_STUDIES_MEDIUM_AVERAGE", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is passed exactly as written, and no formatting is applied to the returned text.
        /// Any placeholders in a translation are left for the caller to fill.
        /// </summary>
        public static string MENU_STUDIES_MFE {
            get {
                return ResourceManager.GetString("MENU_STUDIES_MFE", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_MOMENTUM {
            get {
                return ResourceManager.GetString("MENU_STUDIES_MOMENTUM", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_MOMENTUM_OSCILLATOR {
            get {
                return ResourceManager.GetString("MENU_STUDIES_MOMENTUM_OSCILLATOR", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_MONEY_FLOW_INDEX {
            get {
                return ResourceManager.GetString("MENU_STUDIES_MONEY_FLOW_INDEX", resourceCulture);
            }
        }
        
        /// <summary>
        /// MOVING_AVERAGE and its ENVELOPE and PANEL forms are three lookups that share nothing
        /// beyond ResourceManager and resourceCulture.
        /// </summary>
        public static string MENU_STUDIES_MOVING_AVERAGE {
            get {
                return ResourceManager.GetString("MENU_STUDIES_MOVING_AVERAGE", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_MOVING_AVERAGE_ENVELOPE {
            get {
                return ResourceManager.GetString("MENU_STUDIES_MOVING_AVERAGE_ENVELOPE", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_MOVING_AVERAGE_PANEL {
            get {
                return ResourceManager.GetString("MENU_STUDIES_MOVING_AVERAGE_PANEL", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_NEGATIVE_VOLUME_INDEX {
            get {
                return ResourceManager.GetString("MENU_STUDIES_NEGATIVE_VOLUME_INDEX", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_ON_BALANCE_VOLUME {
            get {
                return ResourceManager.GetString("MENU_STUDIES_ON_BALANCE_VOLUME", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like the other _LABEL keys, this entry resolves separately from its menu counterpart. A
        /// missing label translation falls back to neutral text even when the menu text is
        /// translated.
        /// </summary>
        public static string MENU_STUDIES_ON_BALANCE_VOLUME_LABEL {
            get {
                return ResourceManager.GetString("MENU_STUDIES_ON_BALANCE_VOLUME_LABEL", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_PARABOLIC_SAR {
            get {
                return ResourceManager.GetString("MENU_STUDIES_PARABOLIC_SAR", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_PARABOLIC_SAR_LABEL {
            get {
                return ResourceManager.GetString("MENU_STUDIES_PARABOLIC_SAR_LABEL", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_PERFORMANCE {
            get {
                return ResourceManager.GetString("MENU_STUDIES_PERFORMANCE", resourceCulture);
            }
        }
        
        /// <summary>
        /// PERFORMANCE, PERFORMANCE_INDEX and PERFORMANCE_SHORT are three entries; the short form
        /// is not produced by trimming the longer ones.
        /// </summary>
        public static string MENU_STUDIES_PERFORMANCE_INDEX {
            get {
                return ResourceManager.GetString("MENU_STUDIES_PERFORMANCE_INDEX", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_PERFORMANCE_SHORT {
            get {
                return ResourceManager.GetString("MENU_STUDIES_PERFORMANCE_SHORT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Resource text is returned as stored, including its case and spacing, so any display
        /// normalization belongs to the caller.
        /// </summary>
        public static string MENU_STUDIES_PIVOT {
            get {
                return ResourceManager.GetString("MENU_STUDIES_PIVOT", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_POSITIVE_VOLUME_INDEX {
            get {
                return ResourceManager.GetString("MENU_STUDIES_POSITIVE_VOLUME_INDEX", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_PRETTY_GOOD_OSCILLATOR {
            get {
                return ResourceManager.GetString("MENU_STUDIES_PRETTY_GOOD_OSCILLATOR", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_PRICE_OSCILLATOR {
            get {
                return ResourceManager.GetString("MENU_STUDIES_PRICE_OSCILLATOR", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_PRICE_ROC {
            get {
                return ResourceManager.GetString("MENU_STUDIES_PRICE_ROC", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_PRICE_VOLUME_TREND {
            get {
                return ResourceManager.GetString("MENU_STUDIES_PRICE_VOLUME_TREND", resourceCulture);
            }
        }
        
        /// <summary>
        /// The BANDS and OSCILLATOR keys for prime numbers are distinct, so each needs its own
        /// entry in every localized resource file.
        /// </summary>
        public static string MENU_STUDIES_PRIME_NUMBER_BANDS {
            get {
                return ResourceManager.GetString("MENU_STUDIES_PRIME_NUMBER_BANDS", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_PRIME_NUMBER_OSCILLATOR {
            get {
                return ResourceManager.GetString("MENU_STUDIES_PRIME_NUMBER_OSCILLATOR", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_QSTICK {
            get {
                return ResourceManager.GetString("MENU_STUDIES_QSTICK", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_RAINBOW_OSCILLATOR {
            get {
                return ResourceManager.GetString("MENU_STUDIES_RAINBOW_OSCILLATOR", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_RANDOM_WALK_INDEX {
            get {
                return ResourceManager.GetString("MENU_STUDIES_RANDOM_WALK_INDEX", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key appears twice per property, in the name and in the literal, and only the literal
        /// has to match the resource entry.
        /// </summary>
        public static string MENU_STUDIES_RAVI {
            get {
                return ResourceManager.GetString("MENU_STUDIES_RAVI", resourceCulture);
            }
        }
        
        public static string MENU_STUDIES_RELATIVE_STRENGTH_INDEX {
            get {
                return ResourceManager.GetString("MENU_STUDIES_RELATIVE_STRENGTH_INDEX", resourceCulture);
            }
        }
        
        /// <summary>
        /// This label is resolved independently of MENU_STUDIES_RELATIVE_STRENGTH_INDEX, so
        /// changing one translation leaves the other untouched.
        /// </summary>
        public static string MENU_STUDIES_RELATIVE_STRENGTH_LABEL {
            get {
                return ResourceManager.GetString("MENU_STUDIES_RELATIVE_STRENGTH_LABEL", resourceCulture);
            }
        }

        /// <summary>
        /// Unlike the getters above, SYMBOL names no literal key. The key, the manager and the
        /// culture go to Histogram.GetResource with type arguments ResourceManager, string and
        /// CultureInfo, so the result is typed as string.
        /// </summary>
        public static string SYMBOL {
            get {
                // RequestContext.DecodeString(1, 9, 2060753182) produces the key on each read, and
                // the trailing 158 and 'ì' pass to GetResource unchanged. How these values are
                // used is decided inside RequestContext and GetResource, so any edit to them must
                // be checked against those methods.
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RequestContext.DecodeString(1, 9, 2060753182), resourceCulture, 158, 'ì');
            }
        }
    }
}
