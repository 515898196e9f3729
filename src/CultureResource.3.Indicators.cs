namespace JalvaDor
{
    using System.Globalization;
    using System.Resources;
    using JalvaDor.Commands;
    using JalvaDor.Indicators;
    using JalvaDor.Markers;

    /// <summary>
    /// The captions of the indicator parameters, moved unchanged from the parts that wait on other
    /// areas (CultureResource.3.cs, CultureResource.4.cs, CultureResource.7.Designer.cs).
    /// </summary>
    public partial class CultureResource
    {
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

        public static string REQUIRED_FIELD_VALIDATION_MESSAGE {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RowDefinitions.DecodeString(null, 0, null, 1703827118), resourceCulture, 233, '\u009B');
            }
        }

        public static string MAX_MIN_LINE
        {
            get
            {
                string text = JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, InternalUtils.Ⴃ('þ', null, 8, 1637814030), resourceCulture, 865, '̓');
                // Copies one element across classes on every read of this property, with no
                // masking.
                JalvaDor.Indicators.ElderThermometer.ႤႥ[208] = JalvaDor.Commands.ResetZoomCommand.Ⴄ[44];
                return text;
            }
        }
    }
}
