namespace JalvaDor
{
    using System.Globalization;
    using System.Resources;
    using JalvaDor.Commands;
    using JalvaDor.Extensions;
    using JalvaDor.Indicators;
    using JalvaDor.PriceStyles;

    /// <summary>
    /// The captions of the studies on another symbol and of the volume: moved unchanged from the
    /// parts that wait on other areas (CultureResource.IndicatorParameterToLineStudy.cs,
    /// CultureResource.RemoveIndicatorToSymbolPalette.cs), and those no part declares.
    /// </summary>
    public partial class CultureResource
    {
        public static string INDICATOR_PARAMETER_SPREAD_FACTOR1
        {
            get
            {
                int[] ascii = FormatPriceConverter.Ⴀ;
                // Every read builds the key again and passes the current resourceCulture to the
                // lookup. Nothing is cached here, so each call queries the resource manager anew.
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    Candles.Ⴐ(841158498, 3, 4L),
                    resourceCulture,
                    560,
                    'ɂ');
            }
        }

        /// <summary>
        /// Returns the localized caption for the second spread factor.
        /// </summary>
        public static string INDICATOR_PARAMETER_SPREAD_FACTOR2
        {
            get
            {
                char[] ascii = TabFibonacci.ႨႷ;
                string resource = JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    ShowHideTableValuesCommand.Ⴍ(2, null, 208744131),
                    resourceCulture,
                    435,
                    'ǁ');

                // Each read rewrites element 19 of ResetZoomCommand.Ⴄ. Because the masking
                // constant is 172, bits outside that mask are always cleared in the stored byte.
                ResetZoomCommand.Ⴄ[19] = (byte)((ResetZoomCommand.Ⴄ[19] | ResetZoomCommand.Ⴄ[199]) & 172);
                return resource;
            }
        }

        public static string INDICATOR_PARAMETER_SPREAD_INVERT
        {
            get
            {
                byte[] ascii = NumericValuesExtensions.ႥႰ;
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    RelatedNewsMenuCommand.Ⴀ(7846376, 27, 15L, 8),
                    resourceCulture,
                    727,
                    'ʥ');
            }
        }

        /// <summary>
        /// Returns the localized caption for the spread operation parameter.
        /// </summary>
        public static string INDICATOR_PARAMETER_SPREAD_OPERATION
        {
            get
            {
                byte[] ascii = ElderThermometer.ႤႥ;
                string resource = JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    UneditableConverter.Ⴍ('k', 31, 241196441, 2),
                    resourceCulture,
                    662,
                    'ˤ');
                // The update runs only after the lookup has returned. If the lookup throws,
                // element 94 of NumericValuesExtensions.ႥႰ stays unchanged.
                NumericValuesExtensions.ႥႰ[94] = (byte)((NumericValuesExtensions.ႥႰ[94] ^ NumericValuesExtensions.ႥႰ[168]) & 205);
                return resource;
            }
        }

        /// <summary>
        /// The Type argument the code gives the key helper is CustomZoomCommand, which waits outside
        /// the build; CultureResource stands for it. The other accessors pass different types.
        /// </summary>
        public static string INDICATOR_PARAMETER_SPREAD_SYMBOL_EDIT
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    JalvaDor.Commands.LineStudyLockUnlockAllCommand.Ⴍ(1268037766, typeof(CultureResource), 2),
                    resourceCulture,
                    230,
                    '\u0094');
            }
        }

        public static string INDICATOR_PARAMETER_SYMBOL_EDIT
        {
            get
            {
                byte[] ascii = NumericValuesExtensions.ႥႰ;
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    ColorExtensions.Ⴈ(null, 724111039, 3, 4),
                    resourceCulture,
                    171,
                    'Ù');
            }
        }

        public static string SERIES_NORMALIZE {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, ColorExtensions.DecodeString(null, 724112404, 2, 24), resourceCulture, 154, 'è');
            }
        }

        public static string SPREAD_INVALID_SYMBOL_ERROR {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.PriceStyles.Candles.DecodeString(841154613, 0, 7L), resourceCulture, 370, 'Ā');
            }
        }

        public static string SPREAD_NOSERIES_ERROR {
            get {
                string b = JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.ShowHideTableValuesCommand.DecodeString(4, null, 208745840), resourceCulture, 563, 'Ɂ');
                // Each read rewrites element 163 of RequestErrorArgs.CharTable. The product is
                // taken as uint, and the mask 228 clears every other bit before the cast to char.
                // The write follows the lookup, so a lookup that throws leaves the table
                // unchanged.
                RequestErrorArgs.CharTable[163] = (char)((uint)RequestErrorArgs.CharTable[163] * (uint)JalvaDor.PriceStyles.Linear.CharTable[18] & 228u);
                return b;
            }
        }

        /// <summary>
        /// These captions pass their key as a literal, so the literal must match the resource name
        /// exactly; renaming a property does not rename its key. A null resourceCulture makes
        /// GetString use the current UI culture. GetString returns null when neither that culture
        /// nor any of its parents holds the key.
        /// </summary>
        public static string INDICATOR_INVALID_SOURCE_VOLUME_SERIES
        {
            get { return ResourceManager.GetString("INDICATOR_INVALID_SOURCE_VOLUME_SERIES", resourceCulture); }
        }

        /// <summary>
        /// The EOD and INTRADAY captions are separate keys, so each has to be added to the resource
        /// files on its own. A culture that holds only one of them falls back to its parent
        /// cultures for the other.
        /// </summary>
        public static string INDICATOR_PARAMETER_NORMALIZATION_DATE_EOD
        {
            get { return ResourceManager.GetString("INDICATOR_PARAMETER_NORMALIZATION_DATE_EOD", resourceCulture); }
        }

        public static string INDICATOR_PARAMETER_NORMALIZATION_DATE_INTRADAY
        {
            get { return ResourceManager.GetString("INDICATOR_PARAMETER_NORMALIZATION_DATE_INTRADAY", resourceCulture); }
        }

        public static string INDICATOR_PARAMETER_NORMALIZATION_OPTIONS_EOD
        {
            get { return ResourceManager.GetString("INDICATOR_PARAMETER_NORMALIZATION_OPTIONS_EOD", resourceCulture); }
        }

        public static string INDICATOR_PARAMETER_NORMALIZATION_OPTIONS_INTRADAY
        {
            get { return ResourceManager.GetString("INDICATOR_PARAMETER_NORMALIZATION_OPTIONS_INTRADAY", resourceCulture); }
        }

        public static string INDICATOR_PERFORMANCE_LABEL
        {
            get { return ResourceManager.GetString("INDICATOR_PERFORMANCE_LABEL", resourceCulture); }
        }

        public static string INDICATOR_PERFORMANCE_NAME
        {
            get { return ResourceManager.GetString("INDICATOR_PERFORMANCE_NAME", resourceCulture); }
        }

        public static string PROPERTY_PERFORMANCE_FIXED_DATE
        {
            get { return ResourceManager.GetString("PROPERTY_PERFORMANCE_FIXED_DATE", resourceCulture); }
        }

        public static string PROPERTY_PERFORMANCE_FIXED_VALUE
        {
            get { return ResourceManager.GetString("PROPERTY_PERFORMANCE_FIXED_VALUE", resourceCulture); }
        }
    }
}
