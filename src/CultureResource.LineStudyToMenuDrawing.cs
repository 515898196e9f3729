/*
 * Provides read-only static string properties on the partial CultureResource class. Each getter
 * passes four things to the generic Histogram.Ⴍ and returns its string result: the class's
 * ResourceManager, a string built by a helper method in another type, resourceCulture, and an int
 * and char constant. Nothing is cached here, so every read repeats the helper calls. Some getters
 * then rewrite one element of a static array owned by another type. Reading those properties
 * therefore changes shared state, and the order of reads affects those arrays' contents.
 */
namespace JalvaDor
{
	using System;


	public partial class CultureResource
	{

		/// <summary>
		/// Pattern for the getters below. The second argument here comes from Candles.Ⴐ. Other
		/// getters take it from ShowHideTableValuesCommand.Ⴍ, RelatedNewsMenuCommand.Ⴀ,
		/// UneditableConverter.Ⴍ, LineStudyLockUnlockAllCommand.Ⴍ, InternalUtils.Ⴃ,
		/// ColorExtensions.Ⴈ, MarkerCollection.Ⴍ, RowDefinitions.Ⴅ or RequestContext.Ⴓ, each called
		/// with its own constants.
		/// </summary>
		public static string LINE_STUDY_CHANNEL_LINE_TITLE
		{
			// Get-only with no setter, so callers can read the text but never assign it.
			get
			{
				// The explicit type arguments fix the three leading parameters as ResourceManager,
				// string and CultureInfo. The trailing int and char are literals unique to this
				// getter, so editing them here changes no other property.
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.PriceStyles.Candles.Ⴐ(841158177, 3, 9L), resourceCulture, 273, 'ţ');
			}
		}

		public static string LINE_STUDY_CONFIRM_APPLY_CHANGES
		{
			get
			{
				// Some helpers receive null for one parameter, as here. This getter forwards the
				// helper's string without checking it.
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.ShowHideTableValuesCommand.Ⴍ(3, null, 208744376), resourceCulture, 969, 'λ');
			}
		}

		public static string LINE_STUDY_CONFIRM_APPLY_CHANGES_TITLE
		{
			get
			{
				// The string is computed and held in a local first, so the array write on the next
				// line cannot change what this read returns.
				string text = JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.RelatedNewsMenuCommand.Ⴀ(7847592, 29, 10L, 6), resourceCulture, 941, 'ϟ');
				// Because & binds more loosely than -, this is (ႤႼ[160] - ႤႼ[56]) & 118. The chars
				// are promoted to int, so the difference may be negative. Masking with a positive
				// constant still yields 0 to 118, which fits a char, so the unchecked cast loses
				// nothing. Example: 200 - 50 = 150, and 150 & 118 = 22.
				JalvaDor.PriceStyles.Linear.ႤႼ[160] = unchecked((char)(JalvaDor.PriceStyles.Linear.ႤႼ[160] - JalvaDor.PriceStyles.Linear.ႤႼ[56] & 118));
				return text;
			}
		}

		public static string LINE_STUDY_EXTEND_LEFT
		{
			get
			{
				// UneditableConverter.Ⴍ takes a char as its first parameter. Each caller passes a
				// different char along with three integers.
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, UneditableConverter.Ⴍ('/', 27, 241195747, 1), resourceCulture, 463, 'ƽ');
			}
		}

		public static string LINE_STUDY_EXTEND_RIGHT
		{
			get
			{
				// This helper takes a Type as its second parameter. The type varies by call:
				// TradePeriodInfo here, and CultureResource, the open generic EventArgs<> or
				// NavigationMode elsewhere.
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.LineStudyLockUnlockAllCommand.Ⴍ(1268038080, typeof(TradePeriodInfo), 7), resourceCulture, 458, 'Ƹ');
			}
		}

		public static string LINE_STUDY_FIBO_LINE_TITLE
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, InternalUtils.Ⴃ('ï', null, 6, 1637814139), resourceCulture, 146, 'à');
			}
		}

		public static string LINE_STUDY_FILL_COLOR
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Extensions.ColorExtensions.Ⴈ(null, 724111262, 7, 30), resourceCulture, 446, 'ǌ');
			}
		}

		public static string LINE_STUDY_FILL_ENABLED
		{
			get
			{
				// The lookup again happens before the array write, so the returned text comes only
				// from the helper call.
				string text = JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Markers.MarkerCollection.Ⴍ(null, 1943352622, 1, 12), resourceCulture, 8, 'z');
				// Same read-modify-write shape as LINE_STUDY_CONFIRM_APPLY_CHANGES_TITLE, but on
				// TabFibonacci.ႨႷ with mask 148. The stored char can only have bits 128, 16 and 4
				// set. Example: 300 - 100 = 200, and 200 & 148 = 128.
				JalvaDor.Commands.TabFibonacci.ႨႷ[123] = unchecked((char)(JalvaDor.Commands.TabFibonacci.ႨႷ[123] - JalvaDor.Commands.TabFibonacci.ႨႷ[379] & 148));
				return text;
			}
		}

		public static string LINE_STUDY_GRP_APEARENCE
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RowDefinitions.Ⴅ(null, 2, null, 1703826309), resourceCulture, 782, 'ͼ');
			}
		}

		public static string LINE_STUDY_GRP_ATTRIBUTES
		{
			get
			{
				// RequestContext.Ⴓ takes three integers and no null or Type argument, unlike
				// several of the other helpers.
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RequestContext.Ⴓ(5, 6, 2060747688), resourceCulture, 267, 'Ź');
			}
		}

		public static string LINE_STUDY_GRP_EXIBITION
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.PriceStyles.Candles.Ⴐ(841158145, 3, 6L), resourceCulture, 182, 'Ä');
			}
		}

		public static string LINE_STUDY_GRP_FILL
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.ShowHideTableValuesCommand.Ⴍ(7, null, 208744415), resourceCulture, 608, 'Ȓ');
			}
		}

		public static string LINE_STUDY_GRP_PERCENTAGES
		{
			get
			{
				// Computed first so the following byte update has no effect on this property's
				// result.
				string text = JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.RelatedNewsMenuCommand.Ⴀ(7847668, 30, 8L, 3), resourceCulture, 772, 'Ͷ');
				// Two bytes can sum to as much as 510, beyond byte range. The & 118 brings the
				// value back to 0 to 118 before the unchecked cast. Example: 250 + 20 = 270, and
				// 270 & 118 = 6.
				JalvaDor.Indicators.StandardDeviation.ႥႠ[68] = unchecked((byte)(JalvaDor.Indicators.StandardDeviation.ႥႠ[68] + JalvaDor.Indicators.StandardDeviation.ႥႠ[185] & 118));
				return text;
			}
		}

		public static string LINE_STUDY_GRP_POSITION
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, UneditableConverter.Ⴍ('Ö', 2, 241195770, 3), resourceCulture, 206, '¼');
			}
		}

		public static string LINE_STUDY_GRP_PROJECT_LINE
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.LineStudyLockUnlockAllCommand.Ⴍ(1268038123, typeof(CultureResource), 6), resourceCulture, 15, '}');
			}
		}

		public static string LINE_STUDY_GRP_REFERENCE
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, InternalUtils.Ⴃ('K', null, 2, 1637814108), resourceCulture, 291, 'ő');
			}
		}

		public static string LINE_STUDY_GRP_SYMBOL
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Extensions.ColorExtensions.Ⴈ(null, 724111287, 6, 0), resourceCulture, 87, '%');
			}
		}

		public static string LINE_STUDY_GRP_VALUES
		{
			get
			{
				string text = JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Markers.MarkerCollection.Ⴍ(null, 1943352646, 7, 4), resourceCulture, 313, 'ŋ');
				// A plain element copy with no cast or mask. StandardDeviation.ႥႠ[136] takes
				// whatever DetrendedPriceOscillator.ႭႨ[193] holds at the moment of this read, so
				// the stored value depends on any earlier writes to that array.
				JalvaDor.Indicators.StandardDeviation.ႥႠ[136] = JalvaDor.Indicators.DetrendedPriceOscillator.ႭႨ[193];
				return text;
			}
		}

		public static string LINE_STUDY_LBL_END_DATETIME
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RowDefinitions.Ⴅ(null, 2, null, 1703826336), resourceCulture, 24, 'j');
			}
		}

		public static string LINE_STUDY_LBL_END_PRICE
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RequestContext.Ⴓ(2, 8, 2060747723), resourceCulture, 984, 'Ϊ');
			}
		}

		public static string LINE_STUDY_LBL_MAIN_PANEL
		{
			get
			{
				// LINE_STUDY_LBL_MAIN_PANEL and LINE_STUDY_LBL_PANEL below are independent getters
				// with different helper calls and constants. Neither builds on the other.
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.PriceStyles.Candles.Ⴐ(841158242, 5, 0L), resourceCulture, 202, '¸');
			}
		}

		public static string LINE_STUDY_LBL_PANEL
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.ShowHideTableValuesCommand.Ⴍ(0, null, 208744386), resourceCulture, 546, 'ɐ');
			}
		}

		public static string LINE_STUDY_LBL_START_DATETIME
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.RelatedNewsMenuCommand.Ⴀ(7847656, 13, 15L, 0), resourceCulture, 751, 'ʝ');
			}
		}

		public static string LINE_STUDY_LBL_START_PRICE
		{
			get
			{
				string text = JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, UneditableConverter.Ⴍ('\u0016', 16, 241195669, 2), resourceCulture, 667, '˩');
				// The parentheses matter because ^ binds more loosely than &. Without them, the
				// mask would apply to TabFibonacci.ႨႷ[196] alone. The XOR of a byte and a char is
				// masked to 0 to 27. Example: 100 ^ 60 = 88, and 88 & 27 = 24.
				JalvaDor.Commands.ResetZoomCommand.Ⴄ[160] = unchecked((byte)((JalvaDor.Commands.ResetZoomCommand.Ⴄ[160] ^ JalvaDor.Commands.TabFibonacci.ႨႷ[196]) & 27));
				return text;
			}
		}

		public static string LINE_STUDY_SCALE_ADJUST
		{
			get
			{
				// The Type passed to the helper here is the open generic EventArgs<>, not a closed
				// construction.
				string text = JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.LineStudyLockUnlockAllCommand.Ⴍ(1268038026, typeof(EventArgs<>), 5), resourceCulture, 148, 'æ');
				// The & operators apply left to right. Only bits set in both elements and in 10
				// (that is, 8 and 2) survive, so the stored char is always 0, 2, 8 or 10.
				NormalizationDateEditor.ႨႭ[87] = unchecked((char)(NormalizationDateEditor.ႨႭ[87] & NormalizationDateEditor.ႨႭ[96] & 10));
				return text;
			}
		}

		public static string LINE_STUDY_SHOW_DATE
		{
			get
			{
				string text = JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, InternalUtils.Ⴃ('\u001F', null, 0, 1637814085), resourceCulture, 701, 'ˏ');
				// Masking with 10 leaves 0, 2, 8 or 10 even for a negative difference. Example: 50
				// - 60 = -10, and in two's complement -10 & 10 = 2.
				JalvaDor.Commands.TabFibonacci.ႨႷ[474] = unchecked((char)(JalvaDor.Commands.TabFibonacci.ႨႷ[474] - JalvaDor.Commands.TabFibonacci.ႨႷ[365] & 10));
				return text;
			}
		}

		public static string LINE_STUDY_SHOW_DIALOG
		{
			get
			{
				string text = JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Extensions.ColorExtensions.Ⴈ(null, 724111274, 3, 13), resourceCulture, 1022, 'Ό');
				// The product of two chars is computed in int, and & 222 then limits the stored
				// char to 0 to 222. Example: 12 * 20 = 240, and 240 & 222 = 208.
				JalvaDor.Commands.TabFibonacci.ႨႷ[296] = unchecked((char)(JalvaDor.Commands.TabFibonacci.ႨႷ[296] * JalvaDor.Commands.TabFibonacci.ႨႷ[513] & 222));
				return text;
			}
		}

		public static string LINE_STUDY_SHOW_PRICE
		{
			get
			{
				// Plain getter with no side effect. Reading it repeatedly only repeats the two
				// helper calls.
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Markers.MarkerCollection.Ⴍ(null, 1943352689, 8, 12), resourceCulture, 63, 'M');
			}
		}

		public static string LINE_STUDY_SIZE
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RowDefinitions.Ⴅ(null, 8, null, 1703826376), resourceCulture, 344, 'Ī');
			}
		}

		public static string LINE_STUDY_TAB_GENERAL
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RequestContext.Ⴓ(7, 11, 2060747747), resourceCulture, 401, 'ǣ');
			}
		}

		public static string LINE_STUDY_TAB_PROPERTIES
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.PriceStyles.Candles.Ⴐ(841158217, 2, 5L), resourceCulture, 839, '̵');
			}
		}

		public static string LINE_STUDY_THICKNESS_LABEL
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.ShowHideTableValuesCommand.Ⴍ(0, null, 208744427), resourceCulture, 485, 'Ɨ');
			}
		}

		public static string LINE_STUDY_TOOLTIP_END_POINT
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.RelatedNewsMenuCommand.Ⴀ(7847433, 1, 1L, 1), resourceCulture, 832, '̲');
			}
		}

		public static string LINE_STUDY_TOOLTIP_INSPECTOR
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, UneditableConverter.Ⴍ(':', 25, 241195697, 3), resourceCulture, 760, 'ʊ');
			}
		}

		public static string LINE_STUDY_TOOLTIP_START_POINT
		{
			get
			{
				// NavigationMode is yet another Type passed to LineStudyLockUnlockAllCommand.Ⴍ,
				// alongside an integer constant and a small count-like integer.
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.LineStudyLockUnlockAllCommand.Ⴍ(1268038068, typeof(NavigationMode), 1), resourceCulture, 618, 'Ș');
			}
		}

		public static string LINE_STUDY_TRANSPARENCY
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, InternalUtils.Ⴃ('\b', null, 4, 1637814056), resourceCulture, 69, '7');
			}
		}

		public static string LINE_STUDY_VISIBLE_PERCENTAGE
		{
			get
			{
				// Its trailing pair 658 and 'ˠ' is also passed by MENU_CUSTOM_SEARCH_NEWS. Between
				// the two getters, only the second argument differs.
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Extensions.ColorExtensions.Ⴈ(null, 724111170, 2, 17), resourceCulture, 658, 'ˠ');
			}
		}

		public static string LINE_STUDY_VISIBLE_PRICE
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Markers.MarkerCollection.Ⴍ(null, 1943352722, 3, 5), resourceCulture, 357, 'ė');
			}
		}

		public static string LINE_STUDY_VISIBLE_REFERENCE
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RowDefinitions.Ⴅ(null, 7, null, 1703826389), resourceCulture, 99, '\u0011');
			}
		}

		/// <summary>
		/// LINE_WIDTH_1 through LINE_WIDTH_5 and LINE_WIDTH_AUTO are separate properties with their
		/// own argument sets. No width's text is derived from another's.
		/// </summary>
		public static string LINE_WIDTH_1
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RequestContext.Ⴓ(0, 31, 2060747293), resourceCulture, 794, 'ͨ');
			}
		}

		public static string LINE_WIDTH_2
		{
			get
			{
				// Held in a local so the byte update that follows happens after the lookup.
				string text = JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.PriceStyles.Candles.Ⴐ(841158317, 2, 5L), resourceCulture, 11, 'y');
				// Mask 151 covers bits 128, 16, 4, 2 and 1, bounding the byte sum. Example: 200 +
				// 100 = 300, and 300 & 151 = 4.
				JalvaDor.Commands.TemplateMenuCommand.Ⴐ[336] = unchecked((byte)(JalvaDor.Commands.TemplateMenuCommand.Ⴐ[336] + JalvaDor.Commands.TemplateMenuCommand.Ⴐ[34] & 151));
				return text;
			}
		}

		public static string LINE_WIDTH_3
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.ShowHideTableValuesCommand.Ⴍ(2, null, 208742420), resourceCulture, 225, '\u0093');
			}
		}

		public static string LINE_WIDTH_4
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.RelatedNewsMenuCommand.Ⴀ(7847471, 24, 12L, 4), resourceCulture, 382, 'Č');
			}
		}

		public static string LINE_WIDTH_5
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, UneditableConverter.Ⴍ('æ', 8, 241195858, 1), resourceCulture, 373, 'ć');
			}
		}

		public static string LINE_WIDTH_AUTO
		{
			get
			{
				// LineStudyLockUnlockAllCommand.Ⴍ is given typeof(CultureResource) here, the same
				// Type LINE_STUDY_GRP_PROJECT_LINE passes, but with different integers.
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.LineStudyLockUnlockAllCommand.Ⴍ(1268037972, typeof(CultureResource), 0), resourceCulture, 543, 'ɭ');
			}
		}

		public static string LOW_SHORT
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, InternalUtils.Ⴃ('\u0083', null, 2, 1637814024), resourceCulture, 45, '_');
			}
		}

		public static string MACD_HISTOGRAM_SHORT_NAME
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Extensions.ColorExtensions.Ⴈ(null, 724111208, 8, 0), resourceCulture, 163, 'Ñ');
			}
		}

		public static string MASS_INDEX_DESCRIPTION
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Markers.MarkerCollection.Ⴍ(null, 1943352712, 2, 14), resourceCulture, 402, 'Ǡ');
			}
		}

		public static string MASS_INDEX_LABEL
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RowDefinitions.Ⴅ(null, 8, null, 1703826425), resourceCulture, 297, 'ś');
			}
		}

		public static string MASS_INDEX_MOVING_AVERAGE_LABEL
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.PriceStyles.Candles.Ⴐ(841158309, 5, 0L), resourceCulture, 848, '̢');
			}
		}

		public static string MASS_INDEX_MOVING_AVERAGE_PERIOD_DESCRIPTION
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.ShowHideTableValuesCommand.Ⴍ(2, null, 208742405), resourceCulture, 272, 'Ţ');
			}
		}

		public static string MASS_INDEX_MOVING_AVERAGE_PERIOD_LABEL
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.RelatedNewsMenuCommand.Ⴀ(7847513, 23, 7L, 3), resourceCulture, 500, 'Ɔ');
			}
		}

		public static string MASS_INDEX_PERIOD_DESCRIPTION
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, UneditableConverter.Ⴍ('Ò', 27, 241195860, 8), resourceCulture, 314, 'ň');
			}
		}

		public static string MASS_INDEX_PERIOD_LABEL
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.LineStudyLockUnlockAllCommand.Ⴍ(1268037954, typeof(CultureResource), 0), resourceCulture, 615, 'ȕ');
			}
		}

		public static string MAX_MIN_LINES_VISIBLE
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Extensions.ColorExtensions.Ⴈ(null, 724111131, 7, 2), resourceCulture, 364, 'Ğ');
			}
		}

		public static string MAX_MIN_LINES_VISIBLE_DESCRIPTION
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Markers.MarkerCollection.Ⴍ(null, 1943352741, 8, 0), resourceCulture, 132, 'ö');
			}
		}

		public static string MAX_MIN_PERIODS
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RowDefinitions.Ⴅ(null, 5, null, 1703825921), resourceCulture, 165, '×');
			}
		}

		public static string MAX_MIN_PERIODS_DESCRIPTION
		{
			get
			{
				// Lookup first, then the mixed-array write below.
				string text = JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RequestContext.Ⴓ(3, 8, 2060747351), resourceCulture, 666, '˨');
				// Combines elements from two types' arrays, ExtendableCanvas.ႥႤ and
				// RequestErrorArgs.ႤႣ. With mask 136 (bits 128 and 8), the stored byte is 0, 8,
				// 128 or 136.
				JalvaDor.PaintObjects.ExtendableCanvas.ႥႤ[455] = unchecked((byte)(JalvaDor.PaintObjects.ExtendableCanvas.ႥႤ[455] & RequestErrorArgs.ႤႣ[96] & 136));
				return text;
			}
		}

		public static string MENU_BADTICK
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.PriceStyles.Candles.Ⴐ(841158390, 8, 8L), resourceCulture, 294, 'Ŕ');
			}
		}

		public static string MENU_CLOSE_TABLE_VALUES
		{
			get
			{
				// Plain getter. Like the other MENU_ properties without a local, it returns the
				// helper's result directly.
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.ShowHideTableValuesCommand.Ⴍ(8, null, 208742488), resourceCulture, 268, 'ž');
			}
		}

		public static string MENU_CLOSE_WINDOW
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.RelatedNewsMenuCommand.Ⴀ(7847525, 4, 9L, 6), resourceCulture, 829, '\u034F');
			}
		}

		public static string MENU_COPY_IMAGE
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, UneditableConverter.Ⴍ('\u001D', 8, 241195892, 8), resourceCulture, 491, 'ƙ');
			}
		}

		public static string MENU_CUSTOM_RELATED_NEWS
		{
			get
			{
				string text = JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, InternalUtils.Ⴃ('Æ', null, 3, 1637814258), resourceCulture, 862, '̬');
				// Mask 34 (bits 32 and 2) limits the byte to 0, 2, 32 or 34. Only bits set in both
				// ElderThermometer.ႤႥ[406] and ႤႥ[469] can survive.
				JalvaDor.Indicators.ElderThermometer.ႤႥ[406] = unchecked((byte)(JalvaDor.Indicators.ElderThermometer.ႤႥ[406] & JalvaDor.Indicators.ElderThermometer.ႤႥ[469] & 34));
				return text;
			}
		}

		public static string MENU_CUSTOM_SEARCH_NEWS
		{
			get
			{
				// Shares the trailing 658 and 'ˠ' with LINE_STUDY_VISIBLE_PERCENTAGE. The second
				// argument comes from ColorExtensions.Ⴈ with different constants.
				string text = JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Extensions.ColorExtensions.Ⴈ(null, 724111154, 6, 13), resourceCulture, 658, 'ˠ');
				// Unlike the other writes, this one has no cast and no unchecked block, so the
				// masked product is stored without narrowing. A positive mask of 227 keeps the
				// value between 0 and 227 even if the product is negative.
				JalvaDor.Markers.FormatPriceConverter.Ⴀ[58] = JalvaDor.Markers.FormatPriceConverter.Ⴀ[58] * JalvaDor.Markers.FormatPriceConverter.Ⴀ[48] & 227;
				return text;
			}
		}

		public static string MENU_DATA_TABLE
		{
			get
			{
				string text = JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Markers.MarkerCollection.Ⴍ(null, 1943352779, 2, 0), resourceCulture, 153, 'ë');
				// TabFibonacci.ႨႷ is also updated by LINE_STUDY_FILL_ENABLED, LINE_STUDY_SHOW_DATE
				// and LINE_STUDY_SHOW_DIALOG, so what this line reads depends on which of those
				// ran earlier. Mask 59 bounds the char to 0 to 59.
				JalvaDor.Commands.TabFibonacci.ႨႷ[338] = unchecked((char)(JalvaDor.Commands.TabFibonacci.ႨႷ[338] & JalvaDor.PaintObjects.ExtendableCanvas.ႥႤ[262] & 59));
				return text;
			}
		}

		public static string MENU_DRAWING
		{
			get
			{
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RowDefinitions.Ⴅ(null, 8, null, 1703825950), resourceCulture, 721, 'ʣ');
			}
		}

		public static string MENU_DRAWING_CHANNEL
		{
			get
			{
				// RequestContext.Ⴓ is called again with different small integers and constant. The
				// helpers are shared across unrelated properties.
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, RequestContext.Ⴓ(6, 9, 2060747376), resourceCulture, 52, 'F');
			}
		}

		public static string MENU_DRAWING_CROSS_LINE
		{
			get
			{
				// Candles.Ⴐ appears again with a nearby first constant, as in
				// LINE_STUDY_CHANNEL_LINE_TITLE and LINE_STUDY_GRP_EXIBITION. Each call passes its
				// own second and third arguments.
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.PriceStyles.Candles.Ⴐ(841158376, 7, 5L), resourceCulture, 515, 'ɱ');
			}
		}
	}
}
