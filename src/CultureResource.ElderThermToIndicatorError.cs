/*
 * Exposes a block of localized strings as static read-only properties of the partial
 * CultureResource class. Each getter passes a key that matches its own property name to
 * ResourceManager.GetString, along with the class's resourceCulture member, so lookup and culture
 * choice stay in those two shared members. Nothing is cached in this code: every read repeats the
 * lookup, so a change to resourceCulture shows up on the next read of any property here. The
 * properties share no other state, and they can be read in any order.
 */
namespace JalvaDor {
    public partial class CultureResource {
        
        /// <summary>
        /// Read-only, with no setter, so callers can only fetch the text for the active culture;
        /// the entry itself lives in the resource data under the same key.
        /// </summary>
        public static string ELDER_THERM_OUTPUT_LEVEL_LABEL {
            get {
                // The key is a string literal, not nameof, so renaming the property leaves the
                // lookup unchanged, while renaming the key without renaming its resource entry
                // makes the lookup miss.
                return ResourceManager.GetString("ELDER_THERM_OUTPUT_LEVEL_LABEL", resourceCulture);
            }
        }
        
        /// <summary>
        /// Same pattern as the property above; only the key differs. Adding a string means adding
        /// an entry with this exact key to the resource data and a getter shaped like this one.
        /// </summary>
        public static string ELDER_THERM_SHORT_LABEL {
            get {
                return ResourceManager.GetString("ELDER_THERM_SHORT_LABEL", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three ELDER_THERM_STATE_* keys, ending HIBERNATE, IN and OUT, are separate lookups.
        /// A caller that picks one of them by state must pick the property itself, because no
        /// mapping from a state value to a key exists in this code.
        /// </summary>
        public static string ELDER_THERM_STATE_HIBERNATE {
            get {
                return ResourceManager.GetString("ELDER_THERM_STATE_HIBERNATE", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each access makes a new call to GetString rather than reading a stored field, so a loop
        /// that reads this property many times repeats the lookup on every pass.
        /// </summary>
        public static string ELDER_THERM_STATE_IN {
            get {
                return ResourceManager.GetString("ELDER_THERM_STATE_IN", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns whatever GetString yields for this key and the current resourceCulture value;
        /// the getter adds no check or fallback of its own.
        /// </summary>
        public static string ELDER_THERM_STATE_OUT {
            get {
                return ResourceManager.GetString("ELDER_THERM_STATE_OUT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Starts the ENUM_* group, whose keys are looked up one by one, like every other key in
        /// this class.
        /// </summary>
        public static string ENUM_ABSOLUTE {
            get {
                return ResourceManager.GetString("ENUM_ABSOLUTE", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ENUM_LEVEL_* getters run FIVE, FOUR, INFINITE, ONE, THREE, TWO because the members
        /// are kept in alphabetical order of key, not in level order. Code that needs the levels in
        /// sequence must list the properties in that order itself.
        /// </summary>
        public static string ENUM_LEVEL_FIVE {
            get {
                return ResourceManager.GetString("ENUM_LEVEL_FIVE", resourceCulture);
            }
        }
        
        public static string ENUM_LEVEL_FOUR {
            get {
                return ResourceManager.GetString("ENUM_LEVEL_FOUR", resourceCulture);
            }
        }
        
        /// <summary>
        /// INFINITE sits between FOUR and ONE only because of that alphabetical ordering, so its
        /// position implies no numeric rank.
        /// </summary>
        public static string ENUM_LEVEL_INFINITE {
            get {
                return ResourceManager.GetString("ENUM_LEVEL_INFINITE", resourceCulture);
            }
        }
        
        public static string ENUM_LEVEL_ONE {
            get {
                return ResourceManager.GetString("ENUM_LEVEL_ONE", resourceCulture);
            }
        }
        
        public static string ENUM_LEVEL_THREE {
            get {
                return ResourceManager.GetString("ENUM_LEVEL_THREE", resourceCulture);
            }
        }
        
        public static string ENUM_LEVEL_TWO {
            get {
                return ResourceManager.GetString("ENUM_LEVEL_TWO", resourceCulture);
            }
        }
        
        /// <summary>
        /// ENUM_PERCENTAGE comes after all the ENUM_LEVEL_* keys because L sorts before P.
        /// </summary>
        public static string ENUM_PERCENTAGE {
            get {
                return ResourceManager.GetString("ENUM_PERCENTAGE", resourceCulture);
            }
        }
        
        /// <summary>
        /// The NARROW and WIDE variants are two independent keys, so a culture can translate one
        /// without the other.
        /// </summary>
        public static string ENUM_RESISTANCE_AND_SUPPORT_NARROW {
            get {
                return ResourceManager.GetString("ENUM_RESISTANCE_AND_SUPPORT_NARROW", resourceCulture);
            }
        }
        
        public static string ENUM_RESISTANCE_AND_SUPPORT_WIDE {
            get {
                return ResourceManager.GetString("ENUM_RESISTANCE_AND_SUPPORT_WIDE", resourceCulture);
            }
        }
        
        /// <summary>
        /// ENVELOPE comes before ENVELOPE_PARAMETER_SHIFT_PERCENTAGE because a key that is a prefix
        /// of another sorts first.
        /// </summary>
        public static string ENVELOPE {
            get {
                return ResourceManager.GetString("ENVELOPE", resourceCulture);
            }
        }
        
        public static string ENVELOPE_PARAMETER_SHIFT_PERCENTAGE {
            get {
                return ResourceManager.GetString("ENVELOPE_PARAMETER_SHIFT_PERCENTAGE", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lookup is the same as for every other key: only the resource data for the culture
        /// decides the returned text.
        /// </summary>
        public static string ERROR_INVALID_CHART {
            get {
                return ResourceManager.GetString("ERROR_INVALID_CHART", resourceCulture);
            }
        }
        
        /// <summary>
        /// The result is returned as stored, so any placeholders in the resource text are left for
        /// the caller to fill.
        /// </summary>
        public static string EXCEPTION_NUMERICAL_RANGE {
            get {
                return ResourceManager.GetString("EXCEPTION_NUMERICAL_RANGE", resourceCulture);
            }
        }
        
        /// <summary>
        /// EXPONENTIAL and EXPONENTIAL_MOVING_AVERAGE_LABEL are distinct entries, so changing one
        /// has no effect on the other.
        /// </summary>
        public static string EXPONENTIAL {
            get {
                return ResourceManager.GetString("EXPONENTIAL", resourceCulture);
            }
        }
        
        public static string EXPONENTIAL_MOVING_AVERAGE_LABEL {
            get {
                return ResourceManager.GetString("EXPONENTIAL_MOVING_AVERAGE_LABEL", resourceCulture);
            }
        }
        
        public static string FIND_FIRST_RECORD {
            get {
                return ResourceManager.GetString("FIND_FIRST_RECORD", resourceCulture);
            }
        }
        
        /// <summary>
        /// The *_TOOLTIP keys below each extend a key directly before them by name. MINUTE is
        /// followed by MINUTE_TOOLTIP, and TICK by TICK_TOOLTIP, so each pair stays side by side in
        /// the listing.
        /// </summary>
        public static string FORMULA_DEFLATOR_UPDATE_MINUTE {
            get {
                return ResourceManager.GetString("FORMULA_DEFLATOR_UPDATE_MINUTE", resourceCulture);
            }
        }
        
        /// <summary>
        /// This pairing holds only by name: the getter looks up its own key and does not call the
        /// MINUTE property.
        /// </summary>
        public static string FORMULA_DEFLATOR_UPDATE_MINUTE_TOOLTIP {
            get {
                return ResourceManager.GetString("FORMULA_DEFLATOR_UPDATE_MINUTE_TOOLTIP", resourceCulture);
            }
        }
        
        public static string FORMULA_DEFLATOR_UPDATE_TICK {
            get {
                return ResourceManager.GetString("FORMULA_DEFLATOR_UPDATE_TICK", resourceCulture);
            }
        }
        
        public static string FORMULA_DEFLATOR_UPDATE_TICK_TOOLTIP {
            get {
                return ResourceManager.GetString("FORMULA_DEFLATOR_UPDATE_TICK_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        /// The FORMULA_ERROR_MSG_* keys INVALID_FACTOR, INVALID_PARAMETERS and INVALID_SYMBOL run
        /// in alphabetical order, like the rest.
        /// </summary>
        public static string FORMULA_ERROR_MSG_INVALID_FACTOR {
            get {
                return ResourceManager.GetString("FORMULA_ERROR_MSG_INVALID_FACTOR", resourceCulture);
            }
        }
        
        public static string FORMULA_ERROR_MSG_INVALID_PARAMETERS {
            get {
                return ResourceManager.GetString("FORMULA_ERROR_MSG_INVALID_PARAMETERS", resourceCulture);
            }
        }
        
        public static string FORMULA_ERROR_MSG_INVALID_SYMBOL {
            get {
                return ResourceManager.GetString("FORMULA_ERROR_MSG_INVALID_SYMBOL", resourceCulture);
            }
        }
        
        /// <summary>
        /// FORMULA_FACTOR1 and FORMULA_FACTOR2 differ only in their final digit, which orders them
        /// 1 then 2.
        /// </summary>
        public static string FORMULA_FACTOR1 {
            get {
                return ResourceManager.GetString("FORMULA_FACTOR1", resourceCulture);
            }
        }
        
        public static string FORMULA_FACTOR2 {
            get {
                return ResourceManager.GetString("FORMULA_FACTOR2", resourceCulture);
            }
        }
        
        public static string FORMULA_INVALID_TITLE {
            get {
                return ResourceManager.GetString("FORMULA_INVALID_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        /// Seven FORMULA_OPERATION_* keys follow, from DEFLATION to SUM in alphabetical order.
        /// DESCRIPTION falls among them because of its name, and it is still fetched by its own key
        /// like the others.
        /// </summary>
        public static string FORMULA_OPERATION_DEFLATION {
            get {
                return ResourceManager.GetString("FORMULA_OPERATION_DEFLATION", resourceCulture);
            }
        }
        
        public static string FORMULA_OPERATION_DESCRIPTION {
            get {
                return ResourceManager.GetString("FORMULA_OPERATION_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string FORMULA_OPERATION_DIVISION {
            get {
                return ResourceManager.GetString("FORMULA_OPERATION_DIVISION", resourceCulture);
            }
        }
        
        public static string FORMULA_OPERATION_MULTIPLICATION {
            get {
                return ResourceManager.GetString("FORMULA_OPERATION_MULTIPLICATION", resourceCulture);
            }
        }
        
        public static string FORMULA_OPERATION_NONE {
            get {
                return ResourceManager.GetString("FORMULA_OPERATION_NONE", resourceCulture);
            }
        }
        
        public static string FORMULA_OPERATION_PERCENT {
            get {
                return ResourceManager.GetString("FORMULA_OPERATION_PERCENT", resourceCulture);
            }
        }
        
        public static string FORMULA_OPERATION_SUBTRACTION {
            get {
                return ResourceManager.GetString("FORMULA_OPERATION_SUBTRACTION", resourceCulture);
            }
        }
        
        public static string FORMULA_OPERATION_SUM {
            get {
                return ResourceManager.GetString("FORMULA_OPERATION_SUM", resourceCulture);
            }
        }
        
        /// <summary>
        /// FORMULA_RECALCULATE_INDICATORS and its _TOOLTIP partner follow the same paired layout as
        /// the DEFLATOR_UPDATE keys above.
        /// </summary>
        public static string FORMULA_RECALCULATE_INDICATORS {
            get {
                return ResourceManager.GetString("FORMULA_RECALCULATE_INDICATORS", resourceCulture);
            }
        }
        
        public static string FORMULA_RECALCULATE_INDICATORS_TOOLTIP {
            get {
                return ResourceManager.GetString("FORMULA_RECALCULATE_INDICATORS_TOOLTIP", resourceCulture);
            }
        }
        
        public static string FORMULA_SECOND_INSTRUMENT {
            get {
                return ResourceManager.GetString("FORMULA_SECOND_INSTRUMENT", resourceCulture);
            }
        }
        
        /// <summary>
        /// GAPS_TEXT comes after the FORMULA_* group and before GENERAL_OPTION_* because A sorts
        /// before E.
        /// </summary>
        public static string GAPS_TEXT {
            get {
                return ResourceManager.GetString("GAPS_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// The GENERAL_OPTION_SHOW_* keys come in TEXT/TITLE pairs for CONFIRM_EXCLUSION and
        /// TOOLBAR_LABELS. CROSSHAIR_ON_DRAWING falls between the two pairs by alphabetical order
        /// and has no partner key.
        /// </summary>
        public static string GENERAL_OPTION_SHOW_CONFIRM_EXCLUSION_TEXT {
            get {
                return ResourceManager.GetString("GENERAL_OPTION_SHOW_CONFIRM_EXCLUSION_TEXT", resourceCulture);
            }
        }
        
        public static string GENERAL_OPTION_SHOW_CONFIRM_EXCLUSION_TITLE {
            get {
                return ResourceManager.GetString("GENERAL_OPTION_SHOW_CONFIRM_EXCLUSION_TITLE", resourceCulture);
            }
        }
        
        public static string GENERAL_OPTION_SHOW_CROSSHAIR_ON_DRAWING {
            get {
                return ResourceManager.GetString("GENERAL_OPTION_SHOW_CROSSHAIR_ON_DRAWING", resourceCulture);
            }
        }
        
        public static string GENERAL_OPTION_SHOW_TOOLBAR_LABELS_TEXT {
            get {
                return ResourceManager.GetString("GENERAL_OPTION_SHOW_TOOLBAR_LABELS_TEXT", resourceCulture);
            }
        }
        
        public static string GENERAL_OPTION_SHOW_TOOLBAR_LABELS_TITLE {
            get {
                return ResourceManager.GetString("GENERAL_OPTION_SHOW_TOOLBAR_LABELS_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        /// A single lookup like the rest, placed between GENERAL_OPTION_* and HORIZONTAL_POSITION_*
        /// by alphabetical order.
        /// </summary>
        public static string HIGH_SHORT {
            get {
                return ResourceManager.GetString("HIGH_SHORT", resourceCulture);
            }
        }
        
        /// <summary>
        /// BOTTOM and TOP are looked up separately, so a caller choosing a position reads one of
        /// the two properties directly.
        /// </summary>
        public static string HORIZONTAL_POSITION_BOTTOM {
            get {
                return ResourceManager.GetString("HORIZONTAL_POSITION_BOTTOM", resourceCulture);
            }
        }
        
        public static string HORIZONTAL_POSITION_TOP {
            get {
                return ResourceManager.GetString("HORIZONTAL_POSITION_TOP", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lookup runs against whatever culture resourceCulture holds at the moment of the
        /// call.
        /// </summary>
        public static string IGNORE_TRADEPERIODS_DESCRIPTION {
            get {
                return ResourceManager.GetString("IGNORE_TRADEPERIODS_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three INDICATOR_ADDITIONAL_SYMBOL_LABEL_* keys end in ERROR, NOM and NOMINAL. NOM
        /// comes before NOMINAL because it is a prefix of it, and the two are separate entries.
        /// </summary>
        public static string INDICATOR_ADDITIONAL_SYMBOL_LABEL_ERROR {
            get {
                return ResourceManager.GetString("INDICATOR_ADDITIONAL_SYMBOL_LABEL_ERROR", resourceCulture);
            }
        }
        
        public static string INDICATOR_ADDITIONAL_SYMBOL_LABEL_NOM {
            get {
                return ResourceManager.GetString("INDICATOR_ADDITIONAL_SYMBOL_LABEL_NOM", resourceCulture);
            }
        }
        
        public static string INDICATOR_ADDITIONAL_SYMBOL_LABEL_NOMINAL {
            get {
                return ResourceManager.GetString("INDICATOR_ADDITIONAL_SYMBOL_LABEL_NOMINAL", resourceCulture);
            }
        }
        
        /// <summary>
        /// The INDICATOR_DIRECTIONAL_MOVIMENT_* names are used exactly as the resource keys spell
        /// them. Changing the spelling in the property but not in the literal, or the reverse,
        /// breaks the link between name and entry.
        /// </summary>
        public static string INDICATOR_DIRECTIONAL_MOVIMENT_ADX {
            get {
                return ResourceManager.GetString("INDICATOR_DIRECTIONAL_MOVIMENT_ADX", resourceCulture);
            }
        }
        
        public static string INDICATOR_DIRECTIONAL_MOVIMENT_DECIMAL_PLACES_DESCRIPTION {
            get {
                return ResourceManager.GetString("INDICATOR_DIRECTIONAL_MOVIMENT_DECIMAL_PLACES_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string INDICATOR_DIRECTIONAL_MOVIMENT_MINUS_DI {
            get {
                return ResourceManager.GetString("INDICATOR_DIRECTIONAL_MOVIMENT_MINUS_DI", resourceCulture);
            }
        }
        
        public static string INDICATOR_DIRECTIONAL_MOVIMENT_PERIOD_ADX_DESCRIPTION {
            get {
                return ResourceManager.GetString("INDICATOR_DIRECTIONAL_MOVIMENT_PERIOD_ADX_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string INDICATOR_DIRECTIONAL_MOVIMENT_PERIOD_DESCRIPTION {
            get {
                return ResourceManager.GetString("INDICATOR_DIRECTIONAL_MOVIMENT_PERIOD_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string INDICATOR_DIRECTIONAL_MOVIMENT_PLUS_DI {
            get {
                return ResourceManager.GetString("INDICATOR_DIRECTIONAL_MOVIMENT_PLUS_DI", resourceCulture);
            }
        }
        
        /// <summary>
        /// Underscore sorts before letters in this ordering, so INDEX_SMOOTH_PERIODS comes before
        /// INDEX_SMOOTHEN.
        /// </summary>
        public static string INDICATOR_ELDER_FORCE_INDEX_SMOOTH_PERIODS {
            get {
                return ResourceManager.GetString("INDICATOR_ELDER_FORCE_INDEX_SMOOTH_PERIODS", resourceCulture);
            }
        }
        
        public static string INDICATOR_ELDER_FORCE_INDEX_SMOOTHEN {
            get {
                return ResourceManager.GetString("INDICATOR_ELDER_FORCE_INDEX_SMOOTHEN", resourceCulture);
            }
        }
        
        public static string INDICATOR_ELDER_FORCE_SHORT_NAME {
            get {
                return ResourceManager.GetString("INDICATOR_ELDER_FORCE_SHORT_NAME", resourceCulture);
            }
        }
        
        public static string INDICATOR_ELDER_FORCE_SMOOTHEN {
            get {
                return ResourceManager.GetString("INDICATOR_ELDER_FORCE_SMOOTHEN", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key extends INDICATOR_ELDER_FORCE_SMOOTHEN, so it follows that key directly in the
        /// listing.
        /// </summary>
        public static string INDICATOR_ELDER_FORCE_SMOOTHEN_PERIODS_DESC {
            get {
                return ResourceManager.GetString("INDICATOR_ELDER_FORCE_SMOOTHEN_PERIODS_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        /// The last key in this block; INDICATOR_ERROR_* sorts after INDICATOR_ELDER_* because L
        /// comes before R. The key is used exactly as spelled, so any caller or resource entry must
        /// match it character for character.
        /// </summary>
        public static string INDICATOR_ERROR_INSUFICCIENT_DATA {
            get {
                return ResourceManager.GetString("INDICATOR_ERROR_INSUFICCIENT_DATA", resourceCulture);
            }
        }
    }
}
