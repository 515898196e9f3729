namespace JalvaDor {
    public partial class CultureResource {

        /// <summary>
        /// As in the rest of the class, each getter passes a key expression, ResourceManager,
        /// resourceCulture, and then an int and a char, where the char is the int XOR 114. Here 959
        /// ^ 114 = 973, the code of 'ύ'. Change the two values together.
        /// </summary>
        public static string REMOVE_INDICATOR_CONFIRM_TITLE {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, UneditableConverter.DecodeString('¥', 2, 241190816, 2), resourceCulture, 959, 'ύ');
            }
        }

        public static string REMOVE_INDICATOR_DESCRIPTION {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.LineStudyLockUnlockAllCommand.DecodeString(1268033271, typeof(ColorUtils), 7), resourceCulture, 121, '\u000B');
            }
        }

        public static string REMOVE_INDICATOR_LINE_STUDY_DESCRIPTION {
            get {
                // The lookup runs before the table write. If it throws, CharTable is left
                // untouched and no text is returned.
                string b = JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, InternalUtils.DecodeString('Ð', null, 1, 1637815168), resourceCulture, 514, 'ɰ');
                // Both operands are widened to uint, so the sum is at most 65535 + 65535 = 131070
                // and cannot wrap, even in a checked build. The mask 188 keeps the result within
                // 0..188, so the char cast drops nothing. Element 171 is also an operand, so each
                // read feeds the previous result back in.
                JalvaDor.PriceStyles.Linear.CharTable[171] = (char)((uint)JalvaDor.PriceStyles.Linear.CharTable[171] + (uint)JalvaDor.PriceStyles.Linear.CharTable[188] & 188u);
                return b;
            }
        }

        public static string REMOVE_INDICATOR_MAIN_PANEL_DESCRIPTION {
            get {
                string b = JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, ColorExtensions.DecodeString(null, 724112457, 5, 14), resourceCulture, 262, 'Ŵ');
                // This int subtraction is outside any unchecked block. In the default unchecked
                // context an overflow wraps, while a build with checked arithmetic turns it into
                // an OverflowException after the text was fetched. The single-bit mask 16 leaves
                // only 0 or 16, even for a negative difference: -1 & 16 = 16.
                FormatPriceConverter.IntTable[106] = FormatPriceConverter.IntTable[106] - JalvaDor.Extensions.NumericValuesExtensions.IntTable[524] & 16;
                return b;
            }
        }

        public static string REMOVE_INDICATOR_PANELS_DESCRIPTION {
            get {
                string b = JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Markers.MarkerCollection.DecodeString(null, 1943349369, 7, 12), resourceCulture, 421, 'Ǘ');
                // A plain copy from another type's table. Repeating it changes nothing while
                // TemplateMenuCommand.ByteTable[29] keeps its value, so the number of reads does
                // not matter.
                JalvaDor.LineStudies.ChartVirtualPoint.ByteTable[69] = JalvaDor.Commands.TemplateMenuCommand.ByteTable[29];
                return b;
            }
        }

        public static string RESTORE_DEFAULT {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, ColorExtensions.DecodeString(null, 724109280, 8, 22), resourceCulture, 243, '\u0081');
            }
        }

        public static string RESTORE_DEFAULT_OPTION_FACTORY {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.PriceStyles.Candles.DecodeString(841154885, 6, 8L), resourceCulture, 171, 'Ù');
            }
        }

        public static string RESTORE_DEFAULT_OPTION_USER {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.ShowHideTableValuesCommand.DecodeString(8, null, 208745716), resourceCulture, 571, 'ɉ');
            }
        }

        public static string RESTORE_DEFAULT_WINDOW_DESCRIPTION {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.RelatedNewsMenuCommand.DecodeString(7840603, 29, 12L, 5), resourceCulture, 716, 'ʾ');
            }
        }

        public static string RESTORE_DEFAULT_WINDOW_TITLE {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, UneditableConverter.DecodeString('¯', 8, 241189959, 6), resourceCulture, 774, 'ʹ');
            }
        }

        public static string SEARCH_ALL_NEWS_INSTRUCTIONS {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.LineStudyLockUnlockAllCommand.DecodeString(1268033168, typeof(StrokeTypeVisibilityConverter), 1), resourceCulture, 404, 'Ǧ');
            }
        }

        public static string SERIES_ADJUST {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, InternalUtils.DecodeString(']', null, 4, 1637814875), resourceCulture, 688, '˂');
            }
        }

        public static string SERIES_TYPE_OHLC_CLOSE {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Markers.MarkerCollection.DecodeString(null, 1943349376, 4, 14), resourceCulture, 22, 'd');
            }
        }

        public static string SERIES_TYPE_OHLC_CUTLER {
            get {
                string c = JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RowDefinitions.DecodeString(null, 5, null, 1703827143), resourceCulture, 269, 'ſ');
                // The XOR of two bytes stays within 0..255, and the mask 39 brings it within
                // 0..39, so the byte cast drops nothing. While element 126 keeps its value y,
                // repeated reads alternate element 197 between (x ^ y) & 39 and x & 39. For x = 7
                // and y = 1 the reads store 6, 7, 6, 7.
                JalvaDor.Indicators.DetrendedPriceOscillator.ByteTable[197] = (byte)(((uint)JalvaDor.Indicators.DetrendedPriceOscillator.ByteTable[197] ^ (uint)JalvaDor.Indicators.DetrendedPriceOscillator.ByteTable[126]) & 39u);
                return c;
            }
        }

        public static string SERIES_TYPE_OHLC_DAMPED {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RequestContext.DecodeString(6, 0, 2060748416), resourceCulture, 678, '˔');
            }
        }

        public static string SERIES_TYPE_OHLC_HIGH {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.PriceStyles.Candles.DecodeString(841154982, 4, 11L), resourceCulture, 877, '̟');
            }
        }

        public static string SERIES_TYPE_OHLC_LOW {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.ShowHideTableValuesCommand.DecodeString(4, null, 208745754), resourceCulture, 408, 'Ǫ');
            }
        }

        public static string SERIES_TYPE_OHLC_MAX {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.RelatedNewsMenuCommand.DecodeString(7840627, 12, 15L, 8), resourceCulture, 1014, '΄');
            }
        }

        public static string SERIES_TYPE_OHLC_MIN {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, UneditableConverter.DecodeString('¤', 15, 241189994, 8), resourceCulture, 730, 'ʨ');
            }
        }

        public static string SERIES_TYPE_OHLC_OPEN {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.LineStudyLockUnlockAllCommand.DecodeString(1268033206, typeof(CultureResource), 4), resourceCulture, 939, 'ϙ');
            }
        }

        public static string SERIES_TYPE_OHLC_OPEN_INTEREST {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, InternalUtils.DecodeString('\u0010', null, 2, 1637814861), resourceCulture, 212, '¦');
            }
        }

        public static string SERIES_TYPE_OHLC_QUANTITY {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, ColorExtensions.DecodeString(null, 724112387, 8, 6), resourceCulture, 258, 'Ű');
            }
        }

        public static string SERIES_TYPE_OHLC_SETTLEMENT {
            get {
                string b = JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Markers.MarkerCollection.DecodeString(null, 1943349439, 0, 14), resourceCulture, 833, '̳');
                // This write has the same XOR shape with the mask 205. The result stays within
                // 0..205 and alternates between two values on repeated reads while element 153
                // keeps its value.
                JalvaDor.LineStudies.ChartVirtualPoint.ByteTable[105] = (byte)(((uint)JalvaDor.LineStudies.ChartVirtualPoint.ByteTable[105] ^ (uint)JalvaDor.LineStudies.ChartVirtualPoint.ByteTable[153]) & 205u);
                return b;
            }
        }

        public static string SERIES_TYPE_OHLC_TRADE_COUNT {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RowDefinitions.DecodeString(null, 1, null, 1703827181), resourceCulture, 831, '͍');
            }
        }

        public static string SERIES_TYPE_OHLC_TRADED_CONTRACS {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RequestContext.DecodeString(7, 3, 2060748475), resourceCulture, 68, '6');
            }
        }

        public static string SERIES_TYPE_OHLC_TYPICAL_PRICE {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.PriceStyles.Candles.DecodeString(841154952, 2, 9L), resourceCulture, 956, 'ώ');
            }
        }

        public static string SERIES_TYPE_OHLC_UNKNOWN {
            get {
                string b = JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.ShowHideTableValuesCommand.DecodeString(3, null, 208745732), resourceCulture, 855, '̥');
                // Another plain copy. The stored value does not depend on how often the property
                // is read while the source element keeps its value.
                JalvaDor.Commands.ResetZoomCommand.ByteTable[117] = JalvaDor.Indicators.DetrendedPriceOscillator.ByteTable[92];
                return b;
            }
        }

        public static string SERIES_TYPE_OHLC_VOLUME {
            get {
                string b = JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.RelatedNewsMenuCommand.DecodeString(7839898, 26, 7L, 8), resourceCulture, 766, 'ʌ');
                // The byte sum reaches at most 510, and the mask 247 folds it back into byte
                // range. For example, 255 + 255 = 510, and 510 & 247 = 246.
                JalvaDor.Indicators.ElderThermometer.ByteTable[65] = (byte)((uint)JalvaDor.Indicators.ElderThermometer.ByteTable[65] + (uint)JalvaDor.Indicators.ElderThermometer.ByteTable[159] & 247u);
                return b;
            }
        }

        public static string SERIES_TYPE_OHLC_WEIGHTED_CLOSE {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, UneditableConverter.DecodeString('\u0087', 26, 241190012, 7), resourceCulture, 518, 'ɴ');
            }
        }

        public static string SETTLEMENT_APPLY_CHECK_TEXT {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.LineStudyLockUnlockAllCommand.DecodeString(1268033106, typeof(CultureResource), 8), resourceCulture, 843, '̹');
            }
        }

        public static string SETTLEMENT_GROUP_HEADER {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, InternalUtils.DecodeString('c', null, 0, 1637814828), resourceCulture, 139, 'ù');
            }
        }

        public static string SETTLEMENT_SHORT {
            get {
                string c = JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, ColorExtensions.DecodeString(null, 724112431, 8, 6), resourceCulture, 226, '\u0090');
                // The XOR of two chars masked with 89 stays within 0..89, so the char cast keeps
                // the value.
                JalvaDor.Commands.NoGapsViewModeCommand.CharTable[62] = (char)(((uint)JalvaDor.Commands.NoGapsViewModeCommand.CharTable[62] ^ (uint)JalvaDor.Commands.NoGapsViewModeCommand.CharTable[172]) & 89u);
                return c;
            }
        }

        public static string SETTLEMENT_SHOW_CHECK_TEXT {
            get {
                string c = JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Markers.MarkerCollection.DecodeString(null, 1943349469, 0, 15), resourceCulture, 440, 'Ǌ');
                // Widened to uint, the largest product is 65535 * 65535 = 4294836225, just below
                // 2^32 = 4294967296. The multiplication therefore never wraps, even in a checked
                // build. The mask 53 keeps the stored value within 0..53.
                TabFibonacci.CharTable[73] = (char)((uint)TabFibonacci.CharTable[73] * (uint)TabFibonacci.CharTable[546] & 53u);
                return c;
            }
        }

        public static string SHORTCUT {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RowDefinitions.DecodeString(null, 0, null, 1703823627), resourceCulture, 442, 'ǈ');
            }
        }

        public static string SHOW_CHANNELS_DESCRIPTION {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RequestContext.DecodeString(1, 31, 2060748482), resourceCulture, 922, 'Ϩ');
            }
        }

        public static string SHOW_CHANNELS_LABEL {
            get {
                string c = JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.PriceStyles.Candles.DecodeString(841155054, 7, 2L), resourceCulture, 117, '\u0007');
                // This uint subtraction wraps whenever element 187 is larger than element 243.
                // Unchecked, 0 - 1 gives 4294967295, and 4294967295 & 74 = 74. A build with
                // checked arithmetic throws OverflowException in that case instead, after the text
                // was fetched.
                JalvaDor.Indicators.StandardDeviation.ByteTable[243] = (byte)((uint)JalvaDor.Indicators.StandardDeviation.ByteTable[243] - (uint)JalvaDor.Indicators.StandardDeviation.ByteTable[187] & 74u);
                return c;
            }
        }

        public static string SHOW_DONCHIAN_CHANNEL_AVERAGE_LINE_DESCRIPTION {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.ShowHideTableValuesCommand.DecodeString(1, null, 208745773), resourceCulture, 157, 'ï');
            }
        }

        public static string SHOW_DONCHIAN_CHANNEL_AVERAGE_LINE_LABEL {
            get {
                string b = JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.RelatedNewsMenuCommand.DecodeString(7839886, 6, 10L, 6), resourceCulture, 351, 'ĭ');
                // This is the same uint product as in SETTLEMENT_SHOW_CHECK_TEXT, so it never
                // wraps. The mask 222 keeps the result within 0..222.
                NormalizationDateEditor.CharTable[150] = (char)((uint)NormalizationDateEditor.CharTable[150] * (uint)NormalizationDateEditor.CharTable[439] & 222u);
                return b;
            }
        }

        public static string SHOW_MACD_SIGNAL {
            get {
                string b = JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, UneditableConverter.DecodeString('_', 2, 241189914, 3), resourceCulture, 700, 'ˎ');
                // As uint, the sum is at most 131070, and the mask 195 keeps the char result
                // within 0..195.
                TabFibonacci.CharTable[494] = (char)((uint)TabFibonacci.CharTable[494] + (uint)TabFibonacci.CharTable[74] & 195u);
                return b;
            }
        }

        public static string SHOW_MACD_SIGNAL_DESCRIPTION {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.LineStudyLockUnlockAllCommand.DecodeString(1268033146, typeof(CultureResource), 6), resourceCulture, 778, '\u0378');
            }
        }

        public static string SHOW_SATURDAY_TRADES_DESCRIPTION {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, InternalUtils.DecodeString('Ð', null, 6, 1637814796), resourceCulture, 755, 'ʁ');
            }
        }

        public static string SHOW_SUNDAY_TRADES_DESCRIPTION {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, ColorExtensions.DecodeString(null, 724112861, 5, 22), resourceCulture, 300, 'Ş');
            }
        }

        public static string SIMPLE {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RequestContext.DecodeString(0, 29, 2060748543), resourceCulture, 526, 'ɼ');
            }
        }

        public static string SLOW {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.ShowHideTableValuesCommand.DecodeString(7, null, 208745844), resourceCulture, 716, 'ʾ');
            }
        }

        public static string SLOW_K_ALGORITHM_SELECTION {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.RelatedNewsMenuCommand.DecodeString(7839963, 18, 14L, 4), resourceCulture, 788, 'ͦ');
            }
        }

        public static string SLOW_K_PERIODS {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, UneditableConverter.DecodeString('\u001D', 25, 241189926, 8), resourceCulture, 244, '\u0086');
            }
        }

        public static string SMOOTHENING_DAMPED {
            get {
                string c = JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.LineStudyLockUnlockAllCommand.DecodeString(1268033052, typeof(IChartEditableObject), 1), resourceCulture, 750, 'ʜ');
                // The same wrap rule as in SHOW_CHANNELS_LABEL applies. When element 68 exceeds
                // element 410, the difference wraps, and 0 - 1 then stores 72. A checked build
                // throws at that point instead.
                JalvaDor.Indicators.ElderThermometer.ByteTable[410] = (byte)((uint)JalvaDor.Indicators.ElderThermometer.ByteTable[410] - (uint)JalvaDor.Indicators.ElderThermometer.ByteTable[68] & 72u);
                return c;
            }
        }

        public static string SMOOTHENING_EXPONENTIAL {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, InternalUtils.DecodeString('\u0004', null, 8, 1637815009), resourceCulture, 1023, '\u038D');
            }
        }

        public static string SMOOTHENING_NO {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, ColorExtensions.DecodeString(null, 724112892, 7, 9), resourceCulture, 634, 'Ȉ');
            }
        }

        public static string SMOOTHENING_SIMPLE {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Markers.MarkerCollection.DecodeString(null, 1943349498, 1, 6), resourceCulture, 144, 'â');
            }
        }

        public static string SMOOTHENING_TRIANGULAR {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RowDefinitions.DecodeString(null, 6, null, 1703823634), resourceCulture, 902, 'ϴ');
            }
        }

        public static string SMOOTHENING_WEIGHTED {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RequestContext.DecodeString(6, 5, 2060748514), resourceCulture, 791, 'ͥ');
            }
        }

        public static string SPREAD_OPERATION_DIFF {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.RelatedNewsMenuCommand.DecodeString(7839985, 12, 4L, 1), resourceCulture, 760, 'ʊ');
            }
        }

        public static string SPREAD_OPERATION_PERCENT {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, UneditableConverter.DecodeString('Í', 7, 241189951, 2), resourceCulture, 23, 'e');
            }
        }

        public static string SPREAD_OPERATION_PROPORTION {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.LineStudyLockUnlockAllCommand.DecodeString(1268033034, typeof(JalvaDor.CalculatingAlgorithms.MovingAverages.MovingAverageFactory), 2), resourceCulture, 192, '²');
            }
        }

        public static string STARC_BANDS_SHORT_LABEL {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, InternalUtils.DecodeString('ò', null, 3, 1637814996), resourceCulture, 454, 'ƴ');
            }
        }

        public static string String1 {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, ColorExtensions.DecodeString(null, 724112872, 2, 26), resourceCulture, 975, 'ν');
            }
        }

        public static string STROKE_THICKNESS_MULTIPLE {
            get {
                string c = JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Markers.MarkerCollection.DecodeString(null, 1943350037, 3, 5), resourceCulture, 56, 'J');
                // The XOR of two chars masked with 159 keeps the result within 0..159.
                NormalizationDateEditor.CharTable[362] = (char)(((uint)NormalizationDateEditor.CharTable[362] ^ (uint)NormalizationDateEditor.CharTable[384]) & 159u);
                return c;
            }
        }

        public static string STROKE_THICKNESS_SINGLE {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RowDefinitions.DecodeString(null, 6, null, 1703823675), resourceCulture, 72, ':');
            }
        }

        public static string SYMBOL_PALETTE_ADVANCED_MODE {
            get {
                string b = JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.PriceStyles.Candles.DecodeString(841154577, 6, 4L), resourceCulture, 579, 'ȱ');
                // A char element is XORed into a byte table, and the XOR can reach 65535. The mask
                // 117 cuts the result to 0..117, so the byte cast keeps every remaining bit.
                // Without the mask, the cast would drop the high bits of the char.
                JalvaDor.PaintObjects.ExtendableCanvas.ByteTable[57] = (byte)(((uint)JalvaDor.PaintObjects.ExtendableCanvas.ByteTable[57] ^ (uint)NormalizationDateEditor.CharTable[128]) & 117u);
                return b;
            }
        }
    }
}
