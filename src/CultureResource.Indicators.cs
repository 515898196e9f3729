namespace JalvaDor
{
    /// <summary>
    /// The captions the indicators and their commands name that no other part declares.
    /// </summary>
    public partial class CultureResource
    {
        /// <summary>
        /// Each getter uses its own property name as a literal key. Editing the string, not
        /// renaming the property, changes which entry is read.
        /// </summary>
        public static string COLORING
        {
            // GetString returns null when neither the culture nor its fallbacks hold the key, so
            // callers must allow for null.
            get { return ResourceManager.GetString("COLORING", resourceCulture); }
        }

        /// <summary>
        /// COLORING and COLORING_DESC are separate entries. A culture can supply one without the
        /// other, and the missing one falls back through the parent cultures on its own.
        /// </summary>
        public static string COLORING_DESC
        {
            get { return ResourceManager.GetString("COLORING_DESC", resourceCulture); }
        }

        public static string COLOR_RED
        {
            get { return ResourceManager.GetString("COLOR_RED", resourceCulture); }
        }

        public static string COMMAND_IMG_SHOW_HIDE_INDICATORS
        {
            get { return ResourceManager.GetString("COMMAND_IMG_SHOW_HIDE_INDICATORS", resourceCulture); }
        }

        public static string COMMAND_NEXT_PANEL
        {
            get { return ResourceManager.GetString("COMMAND_NEXT_PANEL", resourceCulture); }
        }

        public static string COMMAND_PREV_PANEL
        {
            get { return ResourceManager.GetString("COMMAND_PREV_PANEL", resourceCulture); }
        }

        public static string DESCRIPTION_COLOR_OF_INDICATOR_LINE
        {
            get { return ResourceManager.GetString("DESCRIPTION_COLOR_OF_INDICATOR_LINE", resourceCulture); }
        }

        public static string DESCRIPTION_PARAMETER_TYPE
        {
            get { return ResourceManager.GetString("DESCRIPTION_PARAMETER_TYPE", resourceCulture); }
        }

        public static string INDICATOR_BOTTOM
        {
            get { return ResourceManager.GetString("INDICATOR_BOTTOM", resourceCulture); }
        }

        /// <summary>
        /// The key must match the resource entry character for character, spelling included.
        /// Changing it only here makes the getter return null.
        /// </summary>
        public static string INDICATOR_ERROR_INSUFFICIENT_DATA_COULD_NOT_BE_PROCCESED
        {
            get { return ResourceManager.GetString("INDICATOR_ERROR_INSUFFICIENT_DATA_COULD_NOT_BE_PROCCESED", resourceCulture); }
        }

        /// <summary>
        /// The same rule applies here: the key text stays identical to the entry name as written.
        /// </summary>
        public static string INDICATOR_ERROR_SERIES_UNAVAILABE
        {
            get { return ResourceManager.GetString("INDICATOR_ERROR_SERIES_UNAVAILABE", resourceCulture); }
        }

        public static string INDICATOR_MOMENTUM_CALC_METHOD
        {
            get { return ResourceManager.GetString("INDICATOR_MOMENTUM_CALC_METHOD", resourceCulture); }
        }

        public static string INDICATOR_MOMENTUM_PERIODS
        {
            get { return ResourceManager.GetString("INDICATOR_MOMENTUM_PERIODS", resourceCulture); }
        }

        public static string INDICATOR_NOT_FROM_ANOTHER_SYMBOL
        {
            get { return ResourceManager.GetString("INDICATOR_NOT_FROM_ANOTHER_SYMBOL", resourceCulture); }
        }

        public static string INDICATOR_PARAMETER_APPLY_OVER
        {
            get { return ResourceManager.GetString("INDICATOR_PARAMETER_APPLY_OVER", resourceCulture); }
        }

        public static string INDICATOR_PARAMETER_DECIMAL_PLACES_DMI
        {
            get { return ResourceManager.GetString("INDICATOR_PARAMETER_DECIMAL_PLACES_DMI", resourceCulture); }
        }

        public static string INDICATOR_PARAMETER_FORMULA
        {
            get { return ResourceManager.GetString("INDICATOR_PARAMETER_FORMULA", resourceCulture); }
        }

        public static string INDICATOR_PARAMETER_LABEL
        {
            get { return ResourceManager.GetString("INDICATOR_PARAMETER_LABEL", resourceCulture); }
        }

        public static string INDICATOR_PARAMETER_METHOD_MM_ATR
        {
            get { return ResourceManager.GetString("INDICATOR_PARAMETER_METHOD_MM_ATR", resourceCulture); }
        }

        public static string INDICATOR_PARAMETER_MM_SOURCE_SERIES_DESCRIPTION
        {
            get { return ResourceManager.GetString("INDICATOR_PARAMETER_MM_SOURCE_SERIES_DESCRIPTION", resourceCulture); }
        }

        public static string INDICATOR_PARAMETER_MM_SOURCE_SERIES_LABEL
        {
            get { return ResourceManager.GetString("INDICATOR_PARAMETER_MM_SOURCE_SERIES_LABEL", resourceCulture); }
        }

        public static string INDICATOR_PARAMETER_PERIODS
        {
            get { return ResourceManager.GetString("INDICATOR_PARAMETER_PERIODS", resourceCulture); }
        }

        public static string INDICATOR_PARAMETER_PERIODS_ADX
        {
            get { return ResourceManager.GetString("INDICATOR_PARAMETER_PERIODS_ADX", resourceCulture); }
        }

        public static string INDICATOR_PARAMETER_PERIODS_PLUS_MINUS
        {
            get { return ResourceManager.GetString("INDICATOR_PARAMETER_PERIODS_PLUS_MINUS", resourceCulture); }
        }

        public static string INDICATOR_PARAMETER_PERIOD_MM_ATR
        {
            get { return ResourceManager.GetString("INDICATOR_PARAMETER_PERIOD_MM_ATR", resourceCulture); }
        }

        public static string INDICATOR_PARAMETER_REALTIME
        {
            get { return ResourceManager.GetString("INDICATOR_PARAMETER_REALTIME", resourceCulture); }
        }

        public static string INDICATOR_PARAMETER_SCALE
        {
            get { return ResourceManager.GetString("INDICATOR_PARAMETER_SCALE", resourceCulture); }
        }

        public static string INDICATOR_PARAMETER_VOLATILITY_BANDS_OSCILLATOR_DESCRIPTION
        {
            get { return ResourceManager.GetString("INDICATOR_PARAMETER_VOLATILITY_BANDS_OSCILLATOR_DESCRIPTION", resourceCulture); }
        }

        public static string INDICATOR_PERCENTAGE_PROPERTY
        {
            get { return ResourceManager.GetString("INDICATOR_PERCENTAGE_PROPERTY", resourceCulture); }
        }

        public static string INDICATOR_TOP
        {
            get { return ResourceManager.GetString("INDICATOR_TOP", resourceCulture); }
        }

        public static string LINE_PATTERN
        {
            get { return ResourceManager.GetString("LINE_PATTERN", resourceCulture); }
        }

        public static string LINE_PATTERN_DESC
        {
            get { return ResourceManager.GetString("LINE_PATTERN_DESC", resourceCulture); }
        }

        public static string MENU_STUDIES_BASIC_SERIES
        {
            get { return ResourceManager.GetString("MENU_STUDIES_BASIC_SERIES", resourceCulture); }
        }

        public static string MOVING_AVERAGE_INDICATOR_PRIMARY_NAME
        {
            get { return ResourceManager.GetString("MOVING_AVERAGE_INDICATOR_PRIMARY_NAME", resourceCulture); }
        }

        public static string PROPERTY_PARAMETER_GRAPH_COLOR
        {
            get { return ResourceManager.GetString("PROPERTY_PARAMETER_GRAPH_COLOR", resourceCulture); }
        }

        public static string PROPERTY_PARAMETER_SHIFT
        {
            get { return ResourceManager.GetString("PROPERTY_PARAMETER_SHIFT", resourceCulture); }
        }

        public static string PROPERTY_PARAMETER_TYPE
        {
            get { return ResourceManager.GetString("PROPERTY_PARAMETER_TYPE", resourceCulture); }
        }

        public static string PROPERTY_PARAMETER_VOLUMEINDEX
        {
            get { return ResourceManager.GetString("PROPERTY_PARAMETER_VOLUMEINDEX", resourceCulture); }
        }

        /// <summary>
        /// SIMPLE_MOVING_AVERAGE and SMA_NAME read different keys and can return different text for
        /// the same culture.
        /// </summary>
        public static string SIMPLE_MOVING_AVERAGE
        {
            get { return ResourceManager.GetString("SIMPLE_MOVING_AVERAGE", resourceCulture); }
        }

        public static string SMA_NAME
        {
            get { return ResourceManager.GetString("SMA_NAME", resourceCulture); }
        }

        /// <summary>
        /// The key text is kept exactly as the entry name is spelled; any change must be made in
        /// the resources too.
        /// </summary>
        public static string VOLATILITY_HISTORIC_ADDICTIONAL_LABEL
        {
            get { return ResourceManager.GetString("VOLATILITY_HISTORIC_ADDICTIONAL_LABEL", resourceCulture); }
        }
    }
}
