/*
 * Exposes a run of static string properties on CultureResource. Every getter passes five arguments
 * to Histogram.Ⴍ and returns what comes back: the class's ResourceManager, the result of a helper
 * call on some other class, the class's resourceCulture, an integer literal and a character
 * literal. Nothing is cached, so each read repeats the whole call chain. Several getters also
 * rewrite one element of a static array owned by another class after that call and before
 * returning, so reading them changes shared state. MENU_PERIOD_INTRADAY_CUSTOM and
 * MENU_STUDIES_DEMARKTDI both write ResetZoomCommand.Ⴄ[214], so its value depends on the order in
 * which they are read.
 */
namespace JalvaDor {
    public partial class CultureResource {
        
        /// <summary>
        /// Plain getter with no side effect. Reading it twice makes two identical calls and returns
        /// each result as is, with no caching or further processing.
        /// </summary>
        public static string MENU_PERIOD {
            get {
				// C# evaluates arguments left to right. ResourceManager is read first, then
				// Candles.Ⴐ runs, then resourceCulture is read, and only then is Histogram.Ⴍ
				// entered. If the helper throws, Histogram.Ⴍ is never called.
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.PriceStyles.Candles.Ⴐ(841158075, 1, 11L), resourceCulture, 473, 'ƫ');
            }
        }
        public static string MENU_PERIOD_1_HOUR {
            get {
				// This helper gets null as its middle argument. The helper chosen, its literals
				// and the trailing integer and character are all that tell one plain getter apart
				// from another.
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.ShowHideTableValuesCommand.Ⴍ(5, null, 208742673), resourceCulture, 1022, 'Ό');
            }
        }
        public static string MENU_PERIOD_1_MIN {
            get {
				// The result is held in a local so the array update below runs after Histogram.Ⴍ
				// has returned and before the caller gets the value. If Histogram.Ⴍ throws, the
				// update is skipped.
				string value = JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.RelatedNewsMenuCommand.Ⴀ(7847718, 6, 5L, 5), resourceCulture, 931, 'ϑ');
				// XORs FormatPriceConverter.Ⴀ[48] with ResetZoomCommand.Ⴄ[227] and masks with 16,
				// so the stored value can only be 0 or 16. For example, 21 ^ 4 = 17 and 17 & 16 =
				// 16, while 5 ^ 4 = 1 stores 0. No cast is written, so Ⴀ's element type takes the
				// int result directly.
				JalvaDor.FormatPriceConverter.Ⴀ[48] = (JalvaDor.FormatPriceConverter.Ⴀ[48] ^ JalvaDor.Commands.ResetZoomCommand.Ⴄ[227]) & 16;
				return value;
            }
        }
        public static string MENU_PERIOD_10_MIN {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.UneditableConverter.Ⴍ('^', 22, 241195090, 2), resourceCulture, 759, 'ʅ');
            }
        }
        public static string MENU_PERIOD_15_MIN {
            get {
				// A Type object from typeof is one of this helper's arguments. Other properties
				// pass other types to the same helper (IndicatorErrorType, ZoomInCommand,
				// Resources, SeriesDataType, GannFanLine), so the type is part of each call's
				// input like the numeric literals.
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.LineStudyLockUnlockAllCommand.Ⴍ(1268038228, typeof(JalvaDor.Commands.ICustomCommand), 5), resourceCulture, 325, 'ķ');
            }
        }
        public static string MENU_PERIOD_2_HOURS {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.InternalUtils.Ⴃ('Ê', null, 6, 1637813782), resourceCulture, 1020, 'Ύ');
            }
        }
        public static string MENU_PERIOD_20_MIN {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Ⴂ.ColorExtensions.Ⴈ(null, 724111369, 1, 24), resourceCulture, 285, 'ů');
            }
        }
        /// <summary>
        /// MENU_STUDIES_DEMARKTDI passes the same trailing pair, 898 and 'ϰ', so these pairs are
        /// not unique per property. The helper call in second position is what differs.
        /// </summary>
        public static string MENU_PERIOD_30_MIN {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Markers.MarkerCollection.Ⴍ(null, 1943352484, 7, 13), resourceCulture, 898, 'ϰ');
            }
        }
        public static string MENU_PERIOD_5_MIN {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Ⴂ.RowDefinitions.Ⴅ(null, 8, null, 1703826173), resourceCulture, 79, '=');
            }
        }
        public static string MENU_PERIOD_DAY {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Framework.ViewModels.RequestContext.Ⴓ(4, 7, 2060748073), resourceCulture, 542, 'ɬ');
            }
        }
        public static string MENU_PERIOD_INTRADAY_CUSTOM {
            get {
				// MENU_STUDIES_DETRENDED_PRICE_OSCILLATOR uses the same trailing pair, 31 and 'm'.
				// Only the helper call sets the two apart.
				string value = JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.PriceStyles.Candles.Ⴐ(841158062, 2, 6L), resourceCulture, 31, 'm');
				// ORs Ⴄ[214] with TemplateMenuCommand.Ⴐ[158], masks with 206 and narrows back to
				// byte. The mask clears bits 0, 4 and 5: 17 | 8 = 25, and 25 & 206 = 8.
				// MENU_STUDIES_DEMARKTDI also writes Ⴄ[214], so each of these getters starts from
				// whatever the other last left there.
				JalvaDor.Commands.ResetZoomCommand.Ⴄ[214] = (byte)(((uint)JalvaDor.Commands.ResetZoomCommand.Ⴄ[214] | (uint)JalvaDor.Commands.TemplateMenuCommand.Ⴐ[158]) & 206u);
				return value;
            }
        }
        public static string MENU_PERIOD_MONTH {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.ShowHideTableValuesCommand.Ⴍ(6, null, 208742713), resourceCulture, 132, 'ö');
            }
        }
        public static string MENU_PERIOD_WEEK {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.RelatedNewsMenuCommand.Ⴀ(7847773, 14, 14L, 2), resourceCulture, 232, '\u009A');
            }
        }
        public static string MENU_RELATED_NEWS {
            get {
				string value = JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.UneditableConverter.Ⴍ('³', 5, 241195107, 8), resourceCulture, 547, 'ɑ');
				// Both operands come from DetrendedPriceOscillator.ႭႨ, so this reads element 99
				// and writes element 228 of the same array. Masking with 189 clears bits 1 and 6:
				// 66 | 1 = 67, and 67 & 189 = 1.
				JalvaDor.Indicators.DetrendedPriceOscillator.ႭႨ[228] = (byte)(((uint)JalvaDor.Indicators.DetrendedPriceOscillator.ႭႨ[228] | (uint)JalvaDor.Indicators.DetrendedPriceOscillator.ႭႨ[99]) & 189u);
				return value;
            }
        }
        public static string MENU_RELOAD_DATA {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.LineStudyLockUnlockAllCommand.Ⴍ(1268038270, typeof(JalvaDor.Indicators.Indicator.IndicatorErrorType), 2), resourceCulture, 86, '$');
            }
        }
        public static string MENU_REMOVE_INDICATOR_PANELS {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.InternalUtils.Ⴃ('\u0004', null, 5, 1637814015), resourceCulture, 250, '\u0088');
            }
        }
        public static string MENU_SAVE_IMAGE {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Ⴂ.ColorExtensions.Ⴈ(null, 724111418, 5, 18), resourceCulture, 770, 'Ͱ');
            }
        }
        public static string MENU_SCALE {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Markers.MarkerCollection.Ⴍ(null, 1943352543, 1, 7), resourceCulture, 1005, 'Ο');
            }
        }
        public static string MENU_SCALE_DONT_SHOW_LAST_CLOSE {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Ⴂ.RowDefinitions.Ⴅ(null, 7, null, 1703826718), resourceCulture, 916, 'Ϧ');
            }
        }
        public static string MENU_SCALE_GRID {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Framework.ViewModels.RequestContext.Ⴓ(5, 21, 2060748102), resourceCulture, 834, '̰');
            }
        }
        public static string MENU_SCALE_GRID_HORIZONTAL {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.PriceStyles.Candles.Ⴐ(841158028, 2, 2L), resourceCulture, 314, 'ň');
            }
        }
        public static string MENU_SCALE_GRID_LAST {
            get {
				string value = JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.ShowHideTableValuesCommand.Ⴍ(1, null, 208742690), resourceCulture, 100, '\u0016');
				// Multiplies Ⴄ[11] by Ⴄ[128] in uint, so the product of two bytes (at most 65025)
				// cannot overflow. The result is then masked with 155, since * binds tighter than
				// &. For 3 and 7, 21 & 155 stores 17. If either slot holds 0, this getter keeps
				// writing 0 until other code changes them.
				JalvaDor.Commands.ResetZoomCommand.Ⴄ[11] = (byte)((uint)JalvaDor.Commands.ResetZoomCommand.Ⴄ[11] * (uint)JalvaDor.Commands.ResetZoomCommand.Ⴄ[128] & 155u);
				return value;
            }
        }
        public static string MENU_SCALE_GRID_VERTICAL {
            get {
				string value = JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.RelatedNewsMenuCommand.Ⴀ(7847752, 6, 6L, 2), resourceCulture, 484, 'Ɩ');
				// Copies TemplateMenuCommand.Ⴐ[149] into ExtendableCanvas.ႥႤ[401] with no cast and
				// no mixing with the old value, which is simply overwritten on every read of
				// MENU_SCALE_GRID_VERTICAL.
				JalvaDor.PaintObjects.ExtendableCanvas.ႥႤ[401] = JalvaDor.Commands.TemplateMenuCommand.Ⴐ[149];
				return value;
            }
        }
        public static string MENU_SCALE_LEFT {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.UneditableConverter.Ⴍ('6', 8, 241195130, 5), resourceCulture, 402, 'Ǡ');
            }
        }
        public static string MENU_SCALE_LINEAR {
            get {
				string value = JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.InternalUtils.Ⴃ('Û', null, 4, 1637813985), resourceCulture, 911, 'Ͻ');
				// Copies NumericValuesExtensions.ႥႰ[15] into ElderThermometer.ႤႥ[374] as is.
				// Repeated reads keep storing the same source element, so the target only changes
				// if other code has changed the source in between.
				JalvaDor.Indicators.ElderThermometer.ႤႥ[374] = JalvaDor.Extensions.NumericValuesExtensions.ႥႰ[15];
				return value;
            }
        }
        public static string MENU_SCALE_NO_GAPS {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Ⴂ.ColorExtensions.Ⴈ(null, 724111833, 8, 18), resourceCulture, 197, '·');
            }
        }
        public static string MENU_SCALE_RESET {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Markers.MarkerCollection.Ⴍ(null, 1943352523, 6, 0), resourceCulture, 818, '̀');
            }
        }
        public static string MENU_SCALE_RESET_SHORTCUT {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Ⴂ.RowDefinitions.Ⴅ(null, 2, null, 1703826745), resourceCulture, 315, 'ŉ');
            }
        }
        public static string MENU_SCALE_RIGHT {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Framework.ViewModels.RequestContext.Ⴓ(1, 9, 2060748144), resourceCulture, 672, '˒');
            }
        }
        public static string MENU_SCALE_SEMILOG {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.PriceStyles.Candles.Ⴐ(841158130, 3, 9L), resourceCulture, 330, 'ĸ');
            }
        }
        public static string MENU_SCALE_SHOW_DATE {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.ShowHideTableValuesCommand.Ⴍ(1, null, 208742741), resourceCulture, 221, '¯');
            }
        }
        public static string MENU_SCALE_TRADE_PERIODS {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.RelatedNewsMenuCommand.Ⴀ(7847778, 13, 10L, 3), resourceCulture, 375, 'ą');
            }
        }
        public static string MENU_SCALE_ZOOM_LESS {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.UneditableConverter.Ⴍ(';', 20, 241195019, 6), resourceCulture, 95, '-');
            }
        }
        /// <summary>
        /// Unlike MENU_SCALE_ZOOM_LESS just above, this getter also updates
        /// DetrendedPriceOscillator.ႭႨ. The two properties look alike, but only this one has a side
        /// effect.
        /// </summary>
        public static string MENU_SCALE_ZOOM_LESS_SHORTCUT {
            get {
				string value = JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.LineStudyLockUnlockAllCommand.Ⴍ(1268038162, typeof(JalvaDor.Commands.ZoomInCommand), 5), resourceCulture, 692, 'ˆ');
				// XORs ႭႨ[211] with ႭႨ[95] and keeps only bits 0, 4, 5 and 6 through mask 113. For
				// 200 and 10, the XOR gives 194, and 194 & 113 stores 64.
				JalvaDor.Indicators.DetrendedPriceOscillator.ႭႨ[211] = (byte)(((uint)JalvaDor.Indicators.DetrendedPriceOscillator.ႭႨ[211] ^ (uint)JalvaDor.Indicators.DetrendedPriceOscillator.ႭႨ[95]) & 113u);
				return value;
            }
        }
        public static string MENU_SCALE_ZOOM_MORE {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.InternalUtils.Ⴃ('a', null, 0, 1637813961), resourceCulture, 994, 'ΐ');
            }
        }
        public static string MENU_SCALE_ZOOM_MORE_SHORTCUT {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Ⴂ.ColorExtensions.Ⴈ(null, 724111811, 7, 0), resourceCulture, 343, 'ĥ');
            }
        }
        public static string MENU_SHOW_HIDE_INDICATOR_PANELS {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Markers.MarkerCollection.Ⴍ(null, 1943352575, 1, 3), resourceCulture, 413, 'ǯ');
            }
        }
        public static string MENU_SHOW_HIDE_VARIATION_ZONE {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Ⴂ.RowDefinitions.Ⴅ(null, 3, null, 1703826756), resourceCulture, 532, 'ɦ');
            }
        }
        public static string MENU_STUDIES {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Framework.ViewModels.RequestContext.Ⴓ(0, 0, 2060748132), resourceCulture, 493, 'Ɵ');
            }
        }
        public static string MENU_STUDIES_ACCUMULATIVE_SWING_INDEX {
            get {
				string value = JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.PriceStyles.Candles.Ⴐ(841158110, 2, 12L), resourceCulture, 874, '̘');
				// The uint addition happens before the & because + binds tighter. For 40 and 30,
				// the sum 70 masked with 98 stores 66. The mask keeps the result below 128, so the
				// char cast loses nothing.
				JalvaDor.NormalizationDateEditor.ႨႭ[443] = (char)((uint)JalvaDor.NormalizationDateEditor.ႨႭ[443] + (uint)JalvaDor.LineStudies.ChartVirtualPoint.ႤႳ[198] & 98u);
				return value;
            }
        }
        public static string MENU_STUDIES_ADDITIONAL_SYMBOL {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.ShowHideTableValuesCommand.Ⴍ(3, null, 208742782), resourceCulture, 686, '˜');
            }
        }
        public static string MENU_STUDIES_AROON {
            get {
				string value = JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.RelatedNewsMenuCommand.Ⴀ(7847041, 26, 11L, 5), resourceCulture, 929, 'ϓ');
				// ORs two elements of PriceStyles.Linear.ႤႼ and keeps bits 2, 3, 4 and 6 through
				// mask 92. For 65 and 3, the OR gives 67, and 67 & 92 stores 64.
				JalvaDor.PriceStyles.Linear.ႤႼ[55] = (char)(((uint)JalvaDor.PriceStyles.Linear.ႤႼ[55] | (uint)JalvaDor.PriceStyles.Linear.ႤႼ[181]) & 92u);
				return value;
            }
        }
        public static string MENU_STUDIES_AROON_DOWN {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.UneditableConverter.Ⴍ('\u0007', 30, 241195041, 7), resourceCulture, 243, '\u0081');
            }
        }
        public static string MENU_STUDIES_AROON_ONLY_DOWN {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.LineStudyLockUnlockAllCommand.Ⴍ(1268038192, typeof(JalvaDor.Properties.Resources), 7), resourceCulture, 955, 'ω');
            }
        }
        public static string MENU_STUDIES_AROON_ONLY_UP {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.InternalUtils.Ⴃ('¬', null, 1, 1637813937), resourceCulture, 408, 'Ǫ');
            }
        }
        public static string MENU_STUDIES_AROON_OSCILLATOR {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Ⴂ.ColorExtensions.Ⴈ(null, 724111846, 2, 9), resourceCulture, 324, 'Ķ');
            }
        }
        public static string MENU_STUDIES_AROON_UP {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Markers.MarkerCollection.Ⴍ(null, 1943353117, 5, 15), resourceCulture, 242, '\u0080');
            }
        }
        public static string MENU_STUDIES_AVERAGE_TRUE_RANGE {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Ⴂ.RowDefinitions.Ⴅ(null, 6, null, 1703826785), resourceCulture, 359, 'ĕ');
            }
        }
        public static string MENU_STUDIES_BETA_CORRELATION {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Framework.ViewModels.RequestContext.Ⴓ(7, 17, 2060748176), resourceCulture, 524, 'ɾ');
            }
        }
        public static string MENU_STUDIES_BOLLINGER_BANDS {
            get {
				string value = JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.PriceStyles.Candles.Ⴐ(841157682, 6, 6L), resourceCulture, 725, 'ʧ');
				// Reads ChartVirtualPoint.ႤႳ[98] and writes ႤႳ[196].
				// MENU_STUDIES_ACCUMULATIVE_SWING_INDEX reads ႤႳ[198] from this same array. Mask
				// 122 drops bits 0, 2 and 7: 128 | 5 = 133, and 133 & 122 stores 0.
				JalvaDor.LineStudies.ChartVirtualPoint.ႤႳ[196] = (byte)(((uint)JalvaDor.LineStudies.ChartVirtualPoint.ႤႳ[196] | (uint)JalvaDor.LineStudies.ChartVirtualPoint.ႤႳ[98]) & 122u);
				return value;
            }
        }
        public static string MENU_STUDIES_BOLLINGER_BANDWIDTH {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.ShowHideTableValuesCommand.Ⴍ(5, null, 208742809), resourceCulture, 701, 'ˏ');
            }
        }
        public static string MENU_STUDIES_BOLLINGER_PERCENT {
            get {
				string value = JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.RelatedNewsMenuCommand.Ⴀ(7847092, 4, 6L, 5), resourceCulture, 389, 'Ƿ');
				// Adds DetrendedPriceOscillator.ႭႨ[16] to Ⴄ[192] before masking with 132, so only
				// 0, 4, 128 or 132 can be stored. For 100 + 60 = 160, the result is 128.
				JalvaDor.Commands.ResetZoomCommand.Ⴄ[192] = (byte)((uint)JalvaDor.Commands.ResetZoomCommand.Ⴄ[192] + (uint)JalvaDor.Indicators.DetrendedPriceOscillator.ႭႨ[16] & 132u);
				return value;
            }
        }
        public static string MENU_STUDIES_CENTER_OF_GRAVITY {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.UneditableConverter.Ⴍ('ü', 31, 241195069, 1), resourceCulture, 106, '\u0018');
            }
        }
        public static string MENU_STUDIES_CHAIKIN_AD {
            get {
				// SeriesDataType is written without a namespace, so it is found by name lookup
				// from inside namespace JalvaDor. The other typeof arguments in the file are fully
				// qualified.
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.LineStudyLockUnlockAllCommand.Ⴍ(1268038620, typeof(SeriesDataType), 4), resourceCulture, 272, 'Ţ');
            }
        }
        public static string MENU_STUDIES_CHAIKIN_MONEY_FLOW {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.InternalUtils.Ⴃ('G', null, 5, 1637813912), resourceCulture, 486, 'Ɣ');
            }
        }
        public static string MENU_STUDIES_CHAIKIN_OSCILLATOR {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Ⴂ.ColorExtensions.Ⴈ(null, 724111748, 0, 31), resourceCulture, 388, 'Ƕ');
            }
        }
        public static string MENU_STUDIES_CHAIKIN_VOLATILITY {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Markers.MarkerCollection.Ⴍ(null, 1943353141, 5, 2), resourceCulture, 387, 'Ǳ');
            }
        }
        public static string MENU_STUDIES_CHANDE_FORECAST_OSCILLATOR {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Ⴂ.RowDefinitions.Ⴅ(null, 4, null, 1703826845), resourceCulture, 772, 'Ͷ');
            }
        }
        public static string MENU_STUDIES_CHANDE_MOMENTUM_OSCILLATOR {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Framework.ViewModels.RequestContext.Ⴓ(5, 22, 2060748210), resourceCulture, 331, 'Ĺ');
            }
        }
        public static string MENU_STUDIES_CHOPPINESS_INDEX {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.PriceStyles.Candles.Ⴐ(841157650, 7, 11L), resourceCulture, 677, '˗');
            }
        }
        public static string MENU_STUDIES_COMMODITY_CHANNEL_INDEX {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.ShowHideTableValuesCommand.Ⴍ(2, null, 208742835), resourceCulture, 604, 'Ȯ');
            }
        }
        public static string MENU_STUDIES_COMMODITY_CHANNEL_INDEX_LABEL {
            get {
				string value = JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.RelatedNewsMenuCommand.Ⴀ(7847129, 15, 3L, 7), resourceCulture, 724, 'ʦ');
				// The sum of Ⴀ[35] and Ⴀ[39] is masked with the positive constant 245, so the
				// stored value always falls in 0 to 245, even if the sum is negative. For 10 + 6,
				// it stores 16. For 2 + 0, bit 1 is cleared and it stores 0.
				JalvaDor.FormatPriceConverter.Ⴀ[35] = JalvaDor.FormatPriceConverter.Ⴀ[35] + JalvaDor.FormatPriceConverter.Ⴀ[39] & 245;
				return value;
            }
        }
        public static string MENU_STUDIES_COMMODITY_CHANNEL_LABEL {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.UneditableConverter.Ⴍ('\u0015', 18, 241195232, 3), resourceCulture, 281, 'ū');
            }
        }
        public static string MENU_STUDIES_COMPARATIVE_RELATIVE_STRENGTH {
            get {
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.LineStudyLockUnlockAllCommand.Ⴍ(1268038631, typeof(JalvaDor.Serialization.DataObjects.GannFanLine), 3), resourceCulture, 326, 'Ĵ');
            }
        }
        public static string MENU_STUDIES_COPPOCK_CURVE {
            get {
				string value = JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.InternalUtils.Ⴃ('\u0090', null, 4, 1637814647), resourceCulture, 972, 'ξ');
				// XORs NoGapsViewModeCommand.ႭႭ[118] with ႭႭ[288] and keeps bits 3, 4 and 6
				// through mask 88. For 120 and 1, the XOR gives 121, and 121 & 88 stores 88.
				JalvaDor.Commands.NoGapsViewModeCommand.ႭႭ[118] = (char)(((uint)JalvaDor.Commands.NoGapsViewModeCommand.ႭႭ[118] ^ (uint)JalvaDor.Commands.NoGapsViewModeCommand.ႭႭ[288]) & 88u);
				return value;
            }
        }
        public static string MENU_STUDIES_DEMARKTDI {
            get {
				// The trailing pair 898 and 'ϰ' repeats the one in MENU_PERIOD_30_MIN. Only the
				// ColorExtensions.Ⴈ call differs between them.
				string value = JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Ⴂ.ColorExtensions.Ⴈ(null, 724111778, 4, 10), resourceCulture, 898, 'ϰ');
				// Three-way AND of Ⴄ[214], the char ႭႭ[15] and 109. The stored value can only keep
				// bits already set in Ⴄ[214], so this getter never sets new bits there: 255 & 14 =
				// 14, and 14 & 109 = 12. MENU_PERIOD_INTRADAY_CUSTOM ORs into the same element, so
				// the two getters work against each other on Ⴄ[214].
				JalvaDor.Commands.ResetZoomCommand.Ⴄ[214] = (byte)((uint)JalvaDor.Commands.ResetZoomCommand.Ⴄ[214] & (uint)JalvaDor.Commands.NoGapsViewModeCommand.ႭႭ[15] & 109u);
				return value;
            }
        }
        public static string MENU_STUDIES_DETRENDED_PRICE_OSCILLATOR {
            get {
				// Last plain getter in this part of the class. Its trailing pair, 31 and 'm',
				// matches MENU_PERIOD_INTRADAY_CUSTOM, but unlike that property it touches no
				// shared array.
				return JalvaDor.PriceStyles.Histogram.Ⴍ<global::System.Resources.ResourceManager, string, global::System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Markers.MarkerCollection.Ⴍ(null, 1943353208, 8, 3), resourceCulture, 31, 'm');
            }
        }
    }
}
