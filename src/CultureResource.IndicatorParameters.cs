namespace JalvaDor
{
    using System.Globalization;
    using System.Resources;
    using JalvaDor.Commands;
    using JalvaDor.Indicators;
    using JalvaDor.Markers;
    using JalvaDor.PriceStyles;

    /// <summary>
    /// The captions of the indicator parameters, moved unchanged from the parts that wait on other
    /// areas (CultureResource.IndicatorParameterToLineStudy.cs, CultureResource.LineStudyToMenuDrawing.cs,
    /// CultureResource.RemoveIndicatorToSymbolPalette.cs).
    /// </summary>
    public partial class CultureResource
    {
        /// <summary>
        /// Getters in this part call Histogram.Ⴍ, passing ResourceManager, a key, resourceCulture,
        /// an integer and a char. Each getter has its own argument set.
        /// </summary>
        public static string INDICATOR_PARAMETER_SOURCE_SERIES
        {
            get
            {
                byte[] ascii = TemplateMenuCommand.Ⴐ;
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    RowDefinitions.Ⴅ(null, 7, null, 1703825591),
                    resourceCulture,
                    568,
                    'Ɋ');
            }
        }

        /// <summary>
        /// Returns the localized caption for the symmetrize parameter.
        /// </summary>
        public static string INDICATOR_PARAMETER_SYMMETRIZE
        {
            get
            {
                int[] ascii = FormatPriceConverter.Ⴀ;
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    MarkerCollection.Ⴍ(null, 1943351940, 2, 10),
                    resourceCulture,
                    393,
                    'ǻ');
            }
        }

        /// <summary>
        /// Returns the localized symmetrize description.
        /// </summary>
        public static string INDICATOR_PARAMETER_SYMMETRIZE_DESCRIPTION
        {
            get
            {
                char[] ascii = RequestErrorArgs.ႤႣ;
                // The lookup finishes before the table write below, so an exception from it leaves
                // StandardDeviation.ႥႠ unchanged. OR can set bits, but mask 44 keeps the byte in
                // 0..44.
                string resource = JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    RowDefinitions.Ⴅ(null, 4, null, 1703825616),
                    resourceCulture,
                    359,
                    'ĕ');
                // This line mixes two shared tables: it combines the StandardDeviation.ႥႠ element
                // with a DetrendedPriceOscillator.ႭႨ element and writes the result back into
                // StandardDeviation.ႥႠ.
                StandardDeviation.ႥႠ[164] = (byte)((StandardDeviation.ႥႠ[164] | DetrendedPriceOscillator.ႭႨ[202]) & 44);
                return resource;
            }
        }

        public static string INDICATOR_PARAMETER_VOLUME_FOR_EQUITY
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    UneditableConverter.Ⴍ('i', 8, 241196478, 2),
                    resourceCulture,
                    218,
                    '¨');
            }
        }

        public static string INDICATOR_PARAMETER_VOLUME_FOR_COMMODITY
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    RelatedNewsMenuCommand.Ⴀ(7846157, 3, 4L, 1),
                    resourceCulture,
                    338,
                    'Ġ');
            }
        }

        public static string INDICATOR_PARAMETER_VOLATILITY
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    ShowHideTableValuesCommand.Ⴍ(5, null, 208744161),
                    resourceCulture,
                    902,
                    'ϴ');
            }
        }

        /// <summary>
        /// The captions for the T3 indicator parameters start here.
        /// </summary>
        public static string INDICATOR_T3_METHOD_PARAMETER
        {
            // The key here comes from the only builder in this part that takes a Type, so
            // typeof(BarReference) is one of the inputs that determine the key.
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    JalvaDor.Commands.LineStudyLockUnlockAllCommand.Ⴍ(
                        1268037720,
                        typeof(BarReference),
                        3),
                    resourceCulture,
                    809,
                    '͛');
            }
        }

        public static string INDICATOR_T3_SIGNAL_LINE_LINE_PARAMETER_DESCRIPTION
        {
            get
            {
                byte[] ascii = DetrendedPriceOscillator.ႭႨ;
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    InternalUtils.Ⴃ('³', null, 5, 1637813277),
                    resourceCulture,
                    62,
                    'L');
            }
        }

        public static string INDICATOR_T3_SIGNAL_LINE_PARAMETER_DESCRIPTION
        {
            get
            {
                byte[] ascii = DetrendedPriceOscillator.ႭႨ;
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    ColorExtensions.Ⴈ(null, 724110938, 4, 30),
                    resourceCulture,
                    581,
                    'ȷ');
            }
        }

        public static string INDICATOR_T3_SIGNAL_LINE_PERIODS_PARAMETER
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    MarkerCollection.Ⴍ(null, 1943351973, 4, 5),
                    resourceCulture,
                    188,
                    'Î');
            }
        }

        /// <summary>
        /// Returns the localized description for the T3 signal line periods parameter.
        /// </summary>
        public static string INDICATOR_T3_SIGNAL_LINE_PERIODS_PARAMETER_DESCRIPTION
        {
            get
            {
                string resource = JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    RowDefinitions.Ⴅ(null, 1, null, 1703826176),
                    resourceCulture,
                    74,
                    '8');

                // Each read rewrites element 167 of NormalizationDateEditor.ႨႭ. Index 355 must
                // stay within that table's length, or the getter throws IndexOutOfRangeException
                // after the lookup has already succeeded.
                NormalizationDateEditor.ႨႭ[167] = (char)(NormalizationDateEditor.ႨႭ[167] * NormalizationDateEditor.ႨႭ[355] & 223);
                // By this return, element 167 has been rewritten. The product is masked into
                // 0..223; for example, 10 × 30 = 300, and 300 & 223 = 12.
                return resource;
            }
        }

        public static string INDICATOR_T3_V_FACTOR_PARAMETER
        {
            get
            {
                int[] ascii = FormatPriceConverter.Ⴀ;
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    RequestContext.Ⴓ(3, 5, 2060747609),
                    resourceCulture,
                    2,
                    'p');
            }
        }

        public static string INDICATOR_T3_V_FACTOR_PARAMETER_DESCRIPTION
        {
            get
            {
                char[] ascii = Linear.ႤႼ;
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    Candles.Ⴐ(841158556, 0, 2L),
                    resourceCulture,
                    99,
                    '\u0011');
            }
        }

		public static string MASS_INDEX_MOVING_AVERAGE_DESCRIPTION
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RequestContext.Ⴓ(0, 9, 2060747276), resourceCulture, 603, 'ȩ');
			}
		}

        /// <summary>
        /// These three getters call Histogram.GetResource with DecodeString keys instead of Ⴍ, with
        /// the same argument order: manager, key, culture, integer, char.
        /// </summary>
        public static string SIGNAL {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Markers.MarkerCollection.DecodeString(null, 1943349496, 8, 5), resourceCulture, 343, 'ĥ');
            }
        }

        public static string SIGNAL_LINE {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RowDefinitions.DecodeString(null, 5, null, 1703823619), resourceCulture, 319, 'ō');
            }
        }

        public static string REQUIRED_FIELD_VALIDATION_MESSAGE {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RowDefinitions.DecodeString(null, 0, null, 1703827118), resourceCulture, 233, '\u009B');
            }
        }

        public static string MAX_MIN_LINE
        {
            get
            {
                // The lookup runs before the copy, so a lookup that throws leaves
                // ElderThermometer.ႤႥ[208] as it was.
                string text = JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, InternalUtils.Ⴃ('þ', null, 8, 1637814030), resourceCulture, 865, '̓');
                // Copies one element across classes on every read of this property, with no
                // masking.
                JalvaDor.Indicators.ElderThermometer.ႤႥ[208] = JalvaDor.Commands.ResetZoomCommand.Ⴄ[44];
                return text;
            }
        }
    }
}
