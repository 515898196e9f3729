/*
 * Exposes a run of read-only static string properties on CultureResource. Each one fetches a
 * single localized text on every read by passing ResourceManager, a key from a helper call,
 * resourceCulture, an integer and a character to Histogram.Ⴍ, with type arguments ResourceManager,
 * string and CultureInfo. Nothing is cached, so each read repeats the lookup. Several getters also
 * rewrite one element of a static array owned by another type after the lookup. Some of those
 * arrays are touched by more than one getter, so their contents depend on which properties have
 * been read and in what order.
 */
namespace JalvaDor
{
    using System.Globalization;
    using System.Resources;
    using JalvaDor.Commands;
    using JalvaDor.Extensions;
    using JalvaDor.Framework.Extensions;
    using JalvaDor.Indicators;
    using JalvaDor.Indicators.Parameters;
    using JalvaDor.LineStudies;
    using JalvaDor.Markers;
    using JalvaDor.PaintObjects;
    using JalvaDor.PriceStyles;

    public partial class CultureResource
    {
        /// <summary>
        /// Reads the text and then rewrites TabFibonacci.ႨႷ[16]. The lookup runs first, so its
        /// result is fixed before the array changes.
        /// </summary>
        public static string INDICATOR_PARAMETER_SERIES_VISUALIZATION_TYPE
        {
            get
            {
                string resource = JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    JalvaDor.Commands.RelatedNewsMenuCommand.Ⴀ(7846354, 4, 4L, 2),
                    resourceCulture,
                    323,
                    'ı');

                // Multiplies elements 16 and 247 as ints, masks the product with 57 (bits 0, 3, 4
                // and 5) and stores it as a char, so the stored value never exceeds 57; for
                // example 3 * 3 = 9 and 9 & 57 = 9. The array needs at least 248 elements,
                // otherwise this throws IndexOutOfRangeException after the lookup has run and the
                // text is never returned.
                TabFibonacci.ႨႷ[16] = (char)(TabFibonacci.ႨႷ[16] * TabFibonacci.ႨႷ[247] & 57);
                return resource;
            }
        }

        /// <summary>
        /// This is a plain lookup with the key from UneditableConverter.Ⴍ, and each read calls
        /// Histogram.Ⴍ again.
        /// </summary>
        public static string INDICATOR_PARAMETER_SHIFT_PERCENTAGE
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    UneditableConverter.Ⴍ('|', 12, 241196534, 4),
                    resourceCulture,
                    430,
                    'ǜ');
            }
        }

        /// <summary>
        /// This key helper receives typeof(CultureResource) along with two integers, unlike the
        /// purely numeric key calls in most neighbouring properties.
        /// </summary>
        public static string INDICATOR_PARAMETER_SHORT_CYCLE
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    JalvaDor.Commands.LineStudyLockUnlockAllCommand.Ⴍ(
                        1268037861,
                        typeof(CultureResource),
                        3),
                    resourceCulture,
                    780,
                    ';');
            }
        }

        /// <summary>
        /// The key comes from InternalUtils.Ⴃ, and reading this property writes to no shared array.
        /// </summary>
        public static string INDICATOR_PARAMETER_SHORT_CYCLE_DESCRIPTION
        {
            get
            {
                char[] ascii = TabFibonacci.ႨႷ;
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    InternalUtils.Ⴃ('Ê', null, 6, 1637813355),
                    resourceCulture,
                    219,
                    '©');
            }
        }

        /// <summary>
        /// ColorExtensions.Ⴈ builds the key from null and three integers, and its result is used
        /// only as the second argument of the lookup.
        /// </summary>
        public static string INDICATOR_PARAMETER_SIGNAL_LINE
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    ColorExtensions.Ⴈ(null, 724111002, 0, 2),
                    resourceCulture,
                    359,
                    'ĕ');
            }
        }

        /// <summary>
        /// The last two arguments, 679 and '˕', are the same pair that
        /// KELTNER_CHANNEL_MOVING_AVERAGE_PRICE_RANGE_DESCRIPTION passes; only the key call differs
        /// between the two.
        /// </summary>
        public static string INDICATOR_PARAMETER_SIGNAL_PERIODS
        {
            get
            {
                byte[] ascii = NumericValuesExtensions.ႥႰ;
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    MarkerCollection.Ⴍ(null, 1943351923, 8, 10),
                    resourceCulture,
                    679,
                    '˕');
            }
        }

        /// <summary>
        /// This is a plain lookup keyed by RequestContext.Ⴓ. The same helper serves
        /// INDICATOR_PARAMETER_TYPE_CALC, INSPECTOR_INSPECT, K_PERIOD, LABEL_MODE_FIXED and
        /// LINE_STUDY_BTN_REVER_ORIENTATION with other constants.
        /// </summary>
        public static string INDICATOR_PARAMETER_SOURCE_SERIES_VOLUME
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    RequestContext.Ⴓ(8, 25, 2060746983),
                    resourceCulture,
                    1022,
                    'Ό');
            }
        }

        /// <summary>
        /// Returns whatever Histogram.Ⴍ yields for this key and culture, with no null or empty
        /// check, so that result reaches callers unchanged.
        /// </summary>
        public static string INDICATOR_PARAMETER_SYMBOL
        {
            get
            {
                char[] ascii = JalvaDor.Commands.NoGapsViewModeCommand.ႭႭ;
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    InternalUtils.Ⴃ('B', null, 0, 1637813311),
                    resourceCulture,
                    79,
                    '=');
            }
        }

        /// <summary>
        /// Each read performs a fresh lookup, and no value is stored on CultureResource between
        /// reads.
        /// </summary>
        public static string INDICATOR_PARAMETER_TYPE_CALC
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    RequestContext.Ⴓ(5, 0, 2060747583),
                    resourceCulture,
                    188,
                    'Î');
            }
        }

        /// <summary>
        /// The key comes from Candles.Ⴐ, whose third argument is a long literal rather than an int.
        /// </summary>
        public static string INDICATOR_PARAMETER_VALUE_ATR
        {
            get
            {
                byte[] ascii = TemplateMenuCommand.Ⴐ;
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    Candles.Ⴐ(841158584, 4, 1L),
                    resourceCulture,
                    888,
                    '̊');
            }
        }

        /// <summary>
        /// The key comes from ShowHideTableValuesCommand.Ⴍ, which INSPECTOR_LOW,
        /// KELTNER_CALCULATION_METHOD_ORIGINAL and LINE_HORIZONTAL_TEXT_VISIBLE also call with
        /// other constants.
        /// </summary>
        public static string INDICATOR_ULTIMATE_OSCILLATOR_SHORT_NAME
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    ShowHideTableValuesCommand.Ⴍ(4, null, 208744255),
                    resourceCulture,
                    648,
                    '˺');
            }
        }

        /// <summary>
        /// This is a plain lookup through RelatedNewsMenuCommand.Ⴀ, the key helper
        /// INDICATOR_PARAMETER_SERIES_VISUALIZATION_TYPE also uses.
        /// </summary>
        public static string INDICATORS_AVAIBLE
        {
            get
            {
                char[] ascii = JalvaDor.Commands.NoGapsViewModeCommand.ႭႭ;
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    RelatedNewsMenuCommand.Ⴀ(7846227, 1, 12L, 0),
                    resourceCulture,
                    870,
                    '̔');
            }
        }

        /// <summary>
        /// Returns the text and then rewrites TemplateMenuCommand.Ⴐ[307].
        /// KELTNER_CHANNEL_MULTIPLIER_DESCRIPTION also rewrites that array, but neither getter
        /// reads the element the other writes.
        /// </summary>
        public static string INDICATORS_INSERTED
        {
            get
            {
                string resource = JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    UneditableConverter.Ⴍ('t', 28, 241195623, 3),
                    resourceCulture,
                    198,
                    '´');

                // ANDing elements 307 and 157 with 128 stores 128 only when both already have
                // their top bit set, and 0 otherwise: 200 & 130 & 128 = 128, but 100 & 200 & 128 =
                // 0. The array must hold at least 308 elements.
                TemplateMenuCommand.Ⴐ[307] = (byte)(TemplateMenuCommand.Ⴐ[307] & TemplateMenuCommand.Ⴐ[157] & 128);
                return resource;
            }
        }

        /// <summary>
        /// The key helper is given typeof(NoGapsViewModeCommand) here, not typeof(CultureResource).
        /// </summary>
        public static string INPUT_TEXT_BOLD
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    JalvaDor.Commands.LineStudyLockUnlockAllCommand.Ⴍ(
                        1268037756,
                        typeof(NoGapsViewModeCommand),
                        7),
                    resourceCulture,
                    386,
                    'ǰ');
            }
        }

        /// <summary>
        /// This is a plain lookup. Every InternalUtils.Ⴃ call in this class passes a literal null
        /// as its second argument.
        /// </summary>
        public static string INPUT_TEXT_ITALIC
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    InternalUtils.Ⴃ('P', null, 1, 1637813475),
                    resourceCulture,
                    436,
                    'ǆ');
            }
        }

        /// <summary>
        /// The culture is resourceCulture as read at call time, so a change to it takes effect on
        /// the next read of this property.
        /// </summary>
        public static string INPUT_TEXT_UNDERLINE
        {
            get
            {
                byte[] ascii = ChartVirtualPoint.ႤႳ;
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    ColorExtensions.Ⴈ(null, 724110873, 8, 8),
                    resourceCulture,
                    683,
                    '˙');
            }
        }

        /// <summary>
        /// MarkerCollection.Ⴍ builds the key here. INDICATOR_PARAMETER_SIGNAL_PERIODS, ITERATION,
        /// KELTNER_CHANNEL_SHORT_NAME and LINE_STUDY_BTN_PARALLEL_LINE use the same helper.
        /// </summary>
        public static string INSPECTOR_DATE
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    MarkerCollection.Ⴍ(null, 1943352054, 2, 11),
                    resourceCulture,
                    367,
                    'ĝ');
            }
        }

        /// <summary>
        /// The key comes from RowDefinitions.Ⴅ with null in its first and third positions, the same
        /// shape K_LINE, LABEL_MODE_AUTO and LINE_STUDY_BTN_RESTORE_DEFAULT use.
        /// </summary>
        public static string INSPECTOR_HIGH
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    RowDefinitions.Ⴅ(null, 0, null, 1703826250),
                    resourceCulture,
                    617,
                    'ț');
            }
        }

        /// <summary>
        /// Looks up the text, then copies one byte between two arrays owned by other types.
        /// </summary>
        public static string INSPECTOR_INSPECT
        {
            get
            {
                string resource = JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    RequestContext.Ⴓ(7, 19, 2060747647),
                    resourceCulture,
                    805,
                    '͗');

                // Both arrays hold bytes, so the value moves without conversion.
                // ExtendableCanvas.ႥႤ needs at least 274 elements and DetrendedPriceOscillator.ႭႨ
                // at least 253. LINE_PATTERN_SOLID writes element 105, so it does not change the
                // byte copied here.
                DetrendedPriceOscillator.ႭႨ[252] = ExtendableCanvas.ႥႤ[273];
                return resource;
            }
        }

        /// <summary>
        /// Reads the text, then narrows one element of LinqExtensions.ႨႨ, an array that
        /// KELTNER_CHANNEL_MOVING_AVERAGE_TRUE_RANGE_DESCRIPTION also writes at index 213.
        /// </summary>
        public static string INSPECTOR_LAST
        {
            get
            {
                string resource = JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    Candles.Ⴐ(841158635, 5, 13L),
                    resourceCulture,
                    868,
                    '̖');

                // The result keeps only the bits set in element 245, element 96 and the mask 226
                // (bits 1, 5, 6 and 7), so the element can only lose bits. With both elements at
                // 255 it becomes 226, and with element 96 at 0 it becomes 0.
                LinqExtensions.ႨႨ[245] = (byte)(LinqExtensions.ႨႨ[245] & LinqExtensions.ႨႨ[96] & 226);
                return resource;
            }
        }

        /// <summary>
        /// Returns the lookup result directly. Nothing runs after the lookup, so no later step can
        /// throw and discard the fetched text.
        /// </summary>
        public static string INSPECTOR_LOW
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    ShowHideTableValuesCommand.Ⴍ(1, null, 208744273),
                    resourceCulture,
                    603,
                    'ȩ');
            }
        }

        /// <summary>
        /// This is a plain lookup through RelatedNewsMenuCommand.Ⴀ, whose third argument is a long
        /// literal.
        /// </summary>
        public static string INSPECTOR_OPEN
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    RelatedNewsMenuCommand.Ⴀ(7846217, 15, 10L, 5),
                    resourceCulture,
                    597,
                    'ȧ');
            }
        }

        /// <summary>
        /// Like every property here, it has only a getter, so callers cannot replace the text
        /// through it.
        /// </summary>
        public static string INSPECTOR_POSITION_LABEL
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    UneditableConverter.Ⴍ('¶', 12, 241195645, 3),
                    resourceCulture,
                    215,
                    '¥');
            }
        }

        /// <summary>
        /// The type handed to the key helper here is Fibonacci, and the helper's result serves only
        /// as the key argument.
        /// </summary>
        public static string INSPECTOR_SETTLEMENT
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    JalvaDor.Commands.LineStudyLockUnlockAllCommand.Ⴍ(1268037743, typeof(Fibonacci), 6),
                    resourceCulture,
                    345,
                    'ī');
            }
        }

        /// <summary>
        /// Looks up the text, then copies NumericValuesExtensions.ႥႰ[181] into
        /// ChartVirtualPoint.ႤႳ[42]. KELTNER_CHANNEL_MOVING_AVERAGE_TRUE_RANGE_DESCRIPTION copies
        /// the same source element elsewhere.
        /// </summary>
        public static string INSPECTOR_SHOW_DATA
        {
            get
            {
                char[] ascii = JalvaDor.Commands.NoGapsViewModeCommand.ႭႭ;
                string resource = JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    InternalUtils.Ⴃ('\u0005', null, 4, 1637813458),
                    resourceCulture,
                    400,
                    'Ǣ');

                // Both arrays hold bytes, so the value moves unchanged. NumericValuesExtensions.ႥႰ
                // must have at least 182 elements and ChartVirtualPoint.ႤႳ at least 43.
                ChartVirtualPoint.ႤႳ[42] = NumericValuesExtensions.ႥႰ[181];
                return resource;
            }
        }

        /// <summary>
        /// This is a plain lookup keyed by ColorExtensions.Ⴈ, with null first and three integers
        /// after it.
        /// </summary>
        public static string INVALID_INDICATORS_CONFIGURATION_MESSAGE_CAPTION
        {
            get
            {
                char[] ascii = TabFibonacci.ႨႷ;
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    ColorExtensions.Ⴈ(null, 724110853, 3, 0),
                    resourceCulture,
                    1018,
                    'Έ');
            }
        }

        /// <summary>
        /// This is a plain lookup through MarkerCollection.Ⴍ, repeated on every read.
        /// </summary>
        public static string ITERATION
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    MarkerCollection.Ⴍ(null, 1943352036, 3, 9),
                    resourceCulture,
                    87,
                    '%');
            }
        }

        /// <summary>
        /// This is a plain lookup; the key comes from RowDefinitions.Ⴅ.
        /// </summary>
        public static string K_LINE
        {
            get
            {
                byte[] ascii = LinqExtensions.ႨႨ;
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    RowDefinitions.Ⴅ(null, 4, null, 1703826271),
                    resourceCulture,
                    298,
                    'Ř');
            }
        }

        /// <summary>
        /// This is a plain lookup keyed by RequestContext.Ⴓ with three integer constants.
        /// </summary>
        public static string K_PERIOD
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    RequestContext.Ⴓ(1, 11, 2060747629),
                    resourceCulture,
                    782,
                    'ͼ');
            }
        }

        /// <summary>
        /// The key comes from Candles.Ⴐ, the helper LABEL_MODE_MAX_MIN, INSPECTOR_LAST and
        /// INDICATOR_PARAMETER_VALUE_ATR also use.
        /// </summary>
        public static string KELTNER_CALCULATION_METHOD_MODIFIED
        {
            get
            {
                byte[] ascii = ResetZoomCommand.Ⴄ;
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    Candles.Ⴐ(841158618, 7, 13L),
                    resourceCulture,
                    897,
                    'ϳ');
            }
        }

        /// <summary>
        /// This is a plain lookup through ShowHideTableValuesCommand.Ⴍ.
        /// </summary>
        public static string KELTNER_CALCULATION_METHOD_ORIGINAL
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    ShowHideTableValuesCommand.Ⴍ(4, null, 208744260),
                    resourceCulture,
                    690,
                    'ˀ');
            }
        }

        /// <summary>
        /// Shares its last two arguments, 679 and '˕', with INDICATOR_PARAMETER_SIGNAL_PERIODS; the
        /// key comes from RelatedNewsMenuCommand.Ⴀ instead.
        /// </summary>
        public static string KELTNER_CHANNEL_MOVING_AVERAGE_PRICE_RANGE_DESCRIPTION
        {
            get
            {
                byte[] ascii = LinqExtensions.ႨႨ;
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    RelatedNewsMenuCommand.Ⴀ(7846265, 0, 9L, 4),
                    resourceCulture,
                    679,
                    '˕');
            }
        }

        /// <summary>
        /// This is a plain lookup whose key UneditableConverter.Ⴍ builds from a character and three
        /// integers.
        /// </summary>
        public static string KELTNER_CHANNEL_MOVING_AVERAGE_PRICE_RANGE_NAME
        {
            get
            {
                byte[] ascii = ElderThermometer.ႤႥ;
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    UneditableConverter.Ⴍ('Â', 9, 241195545, 2),
                    resourceCulture,
                    443,
                    'ǉ');
            }
        }

        /// <summary>
        /// Looks up the text, then copies a byte into LinqExtensions.ႨႨ.
        /// </summary>
        public static string KELTNER_CHANNEL_MOVING_AVERAGE_TRUE_RANGE_DESCRIPTION
        {
            get
            {
                byte[] ascii = DetrendedPriceOscillator.ႭႨ;
                string resource = JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    JalvaDor.Commands.LineStudyLockUnlockAllCommand.Ⴍ(
                        1268037655,
                        typeof(IndicatorConfig.df),
                        5),
                    resourceCulture,
                    59,
                    'I');

                // Copies the same source byte as INSPECTOR_SHOW_DATA, but into
                // LinqExtensions.ႨႨ[213]. INSPECTOR_LAST masks element 245 of that array, not 213,
                // so the two writes do not overlap.
                LinqExtensions.ႨႨ[213] = NumericValuesExtensions.ႥႰ[181];
                return resource;
            }
        }

        /// <summary>
        /// This is a plain lookup with the key from InternalUtils.Ⴃ.
        /// </summary>
        public static string KELTNER_CHANNEL_MOVING_AVERAGE_TRUE_RANGE_NAME
        {
            get
            {
                byte[] ascii = ExtendableCanvas.ႥႤ;
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    InternalUtils.Ⴃ('Q', null, 2, 1637813434),
                    resourceCulture,
                    564,
                    'Ɇ');
            }
        }

        /// <summary>
        /// Looks up the text, then narrows TemplateMenuCommand.Ⴐ[168], an array INDICATORS_INSERTED
        /// also writes at index 307.
        /// </summary>
        public static string KELTNER_CHANNEL_MULTIPLIER_DESCRIPTION
        {
            get
            {
                string resource = JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    ColorExtensions.Ⴈ(null, 724111324, 7, 16),
                    resourceCulture,
                    383,
                    'č');

                // The mask 217 keeps bits 0, 3, 4, 6 and 7 that elements 168 and 221 share: 255 &
                // 255 & 217 = 217, while 255 & 36 & 217 = 0. The array needs at least 222
                // elements.
                TemplateMenuCommand.Ⴐ[168] = (byte)(TemplateMenuCommand.Ⴐ[168] & TemplateMenuCommand.Ⴐ[221] & 217);
                return resource;
            }
        }

        /// <summary>
        /// This is a plain lookup keyed by MarkerCollection.Ⴍ.
        /// </summary>
        public static string KELTNER_CHANNEL_SHORT_NAME
        {
            get
            {
                char[] ascii = Linear.ႤႼ;
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    MarkerCollection.Ⴍ(null, 1943352042, 1, 15),
                    resourceCulture,
                    250,
                    '\u0088');
            }
        }

        /// <summary>
        /// This is a plain lookup through RowDefinitions.Ⴅ, with null in both reference positions.
        /// </summary>
        public static string LABEL_MODE_AUTO
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    RowDefinitions.Ⴅ(null, 8, null, 1703826268),
                    resourceCulture,
                    754,
                    'ʀ');
            }
        }

        /// <summary>
        /// This is a plain lookup keyed by RequestContext.Ⴓ.
        /// </summary>
        public static string LABEL_MODE_FIXED
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    RequestContext.Ⴓ(5, 11, 2060747678),
                    resourceCulture,
                    832,
                    '̲');
            }
        }

        /// <summary>
        /// This is a plain lookup with the key from Candles.Ⴐ and a long literal as its third
        /// argument.
        /// </summary>
        public static string LABEL_MODE_MAX_MIN
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    Candles.Ⴐ(841158196, 3, 11L),
                    resourceCulture,
                    515,
                    'ɱ');
            }
        }

        /// <summary>
        /// This is a plain lookup through ShowHideTableValuesCommand.Ⴍ.
        /// </summary>
        public static string LINE_HORIZONTAL_TEXT_VISIBLE
        {
            get
            {
                byte[] ascii = ResetZoomCommand.Ⴄ;
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    ShowHideTableValuesCommand.Ⴍ(0, null, 208744346),
                    resourceCulture,
                    53,
                    'G');
            }
        }

        /// <summary>
        /// This is a plain lookup keyed by RelatedNewsMenuCommand.Ⴀ.
        /// </summary>
        public static string LINE_PATTERN_DASH
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    RelatedNewsMenuCommand.Ⴀ(7847603, 28, 13L, 1),
                    resourceCulture,
                    750,
                    'ʜ');
            }
        }

        /// <summary>
        /// This is a plain lookup whose key comes from UneditableConverter.Ⴍ.
        /// </summary>
        public static string LINE_PATTERN_DASHDOT
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    UneditableConverter.Ⴍ('í', 29, 241195720, 1),
                    resourceCulture,
                    427,
                    'Ǚ');
            }
        }

        /// <summary>
        /// Passes typeof(CultureResource) to the key helper, as INDICATOR_PARAMETER_SHORT_CYCLE
        /// does, but with different integer arguments.
        /// </summary>
        public static string LINE_PATTERN_DOT
        {
            get
            {
                byte[] ascii = ElderThermometer.ႤႥ;
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    JalvaDor.Commands.LineStudyLockUnlockAllCommand.Ⴍ(
                        1268038109,
                        typeof(CultureResource),
                        7),
                    resourceCulture,
                    776,
                    'ͺ');
            }
        }

        /// <summary>
        /// This is a plain lookup keyed by InternalUtils.Ⴃ.
        /// </summary>
        public static string LINE_PATTERN_NONE
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    InternalUtils.Ⴃ('á', null, 1, 1637813384),
                    resourceCulture,
                    826,
                    '͈');
            }
        }

        /// <summary>
        /// Looks up the text, then rewrites ExtendableCanvas.ႥႤ[105].
        /// </summary>
        public static string LINE_PATTERN_SOLID
        {
            get
            {
                string resource = JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    ColorExtensions.Ⴈ(null, 724111334, 4, 24),
                    resourceCulture,
                    735,
                    'ʭ');

                // Multiplies elements 105 and 404 as ints and masks with 135 (bits 0, 1, 2 and 7),
                // so higher bits of the product are dropped before the byte cast. For example, 12
                // * 11 = 132 keeps 132, while 20 * 13 = 260 becomes 4. The array needs at least
                // 405 elements.
                ExtendableCanvas.ႥႤ[105] = (byte)(ExtendableCanvas.ႥႤ[105] * ExtendableCanvas.ႥႤ[404] & 135);
                return resource;
            }
        }

        /// <summary>
        /// This is a plain lookup keyed by MarkerCollection.Ⴍ.
        /// </summary>
        public static string LINE_STUDY_BTN_PARALLEL_LINE
        {
            get
            {
                byte[] ascii = DetrendedPriceOscillator.ႭႨ;
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    MarkerCollection.Ⴍ(null, 1943352585, 7, 5),
                    resourceCulture,
                    387,
                    'Ǳ');
            }
        }

        /// <summary>
        /// This is a plain lookup through RowDefinitions.Ⴅ.
        /// </summary>
        public static string LINE_STUDY_BTN_RESTORE_DEFAULT
        {
            get
            {
                char[] ascii = RequestErrorArgs.ႤႣ;
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    RowDefinitions.Ⴅ(null, 6, null, 1703826272),
                    resourceCulture,
                    129,
                    'ó');
            }
        }

        /// <summary>
        /// This is a plain lookup keyed by RequestContext.Ⴓ, with no write to any shared array.
        /// </summary>
        public static string LINE_STUDY_BTN_REVER_ORIENTATION
        {
            get
            {
                return JalvaDor.PriceStyles.Histogram.Ⴍ<ResourceManager, string, CultureInfo>(
                    ResourceManager,
                    RequestContext.Ⴓ(5, 27, 2060747659),
                    resourceCulture,
                    703,
                    'ˍ');
            }
        }
    }
}
