/*
 * Exposes a set of localized strings as read-only static properties of the partial CultureResource
 * class. Each getter passes a fixed key to the class's ResourceManager together with the shared
 * static resourceCulture, so the culture set at the moment of the read decides which text comes
 * back. Nothing is cached: every read repeats the lookup. Each property's key literal is spelled
 * exactly like the property's own name. Callers need no particular order of calls, except that
 * resourceCulture should be set before reading if a specific culture is wanted.
 */
using System.Resources;

namespace JalvaDor
{
	public partial class CultureResource
	{
		/// <summary>
		/// The key is a plain string literal, not derived from the property name. Renaming the
		/// property leaves the lookup of "DATA_TABLE_OPEN" unchanged. Editing the literal instead
		/// makes the property read a different resource entry, even though its name stays the same.
		/// </summary>
		public static string DATA_TABLE_OPEN
		{
			get
			{
				// resourceCulture is a static field shared by every getter and read on each call.
				// If a caller reads this property, then changes that field, then reads it again,
				// the two reads can return different text.
				return ResourceManager.GetString("DATA_TABLE_OPEN", resourceCulture);
			}
		}
		public static string DATA_TABLE_SETTLEMENT
		{
			get
			{
				return ResourceManager.GetString("DATA_TABLE_SETTLEMENT", resourceCulture);
			}
		}
		/// <summary>
		/// Follows the same lookup pattern as the two properties above. Nothing here ties the
		/// data-table entries together, so adding or removing one key in the resources affects only
		/// the property that names it.
		/// </summary>
		public static string DATA_TABLE_VOLUME
		{
			get
			{
				return ResourceManager.GetString("DATA_TABLE_VOLUME", resourceCulture);
			}
		}
		public static string DEFAULT_PERIOD_DESCRIPTION
		{
			get
			{
				return ResourceManager.GetString("DEFAULT_PERIOD_DESCRIPTION", resourceCulture);
			}
		}
		/// <summary>
		/// The long and short forms are looked up under separate keys. The short text is not cut
		/// from the long text, so the resources must hold both entries, and editing one leaves the
		/// other as it was.
		/// </summary>
		public static string DEFERRED_AVERAGE
		{
			get
			{
				return ResourceManager.GetString("DEFERRED_AVERAGE", resourceCulture);
			}
		}
		public static string DEFERRED_AVERAGE_SHORT
		{
			get
			{
				return ResourceManager.GetString("DEFERRED_AVERAGE_SHORT", resourceCulture);
			}
		}
		public static string DEFERRED_VALUE
		{
			get
			{
				return ResourceManager.GetString("DEFERRED_VALUE", resourceCulture);
			}
		}
		/// <summary>
		/// This is the short counterpart of DEFERRED_VALUE, with its own key. As with the averages
		/// above, the two strings can be translated or changed independently.
		/// </summary>
		public static string DEFERRED_VALUE_SHORT
		{
			get
			{
				return ResourceManager.GetString("DEFERRED_VALUE_SHORT", resourceCulture);
			}
		}
		/// <summary>
		/// The key must match the resource entry name character for character. Keep the literal's
		/// spelling intact when editing, even if the property is renamed.
		/// </summary>
		public static string DEMARKTDI_LABEL
		{
			get
			{
				return ResourceManager.GetString("DEMARKTDI_LABEL", resourceCulture);
			}
		}
		public static string DESCRIPTION_BETA_CORRELATION_SYMBOL
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_BETA_CORRELATION_SYMBOL", resourceCulture);
			}
		}
		public static string DESCRIPTION_D_ALGORITHM_SELECTION
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_D_ALGORITHM_SELECTION", resourceCulture);
			}
		}
		public static string DESCRIPTION_D_PERIODS
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_D_PERIODS", resourceCulture);
			}
		}
		public static string DESCRIPTION_ENVELOPE_SHIFT_PERCENTAGE
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_ENVELOPE_SHIFT_PERCENTAGE", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_ACCELERATION_FACTOR
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_ACCELERATION_FACTOR", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_ADJUST
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_ADJUST", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_AVERAGE_TRUE_RANGE
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_AVERAGE_TRUE_RANGE", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_BAR_HISTORY
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_BAR_HISTORY", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_CALCULATION_TYPE
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_CALCULATION_TYPE", resourceCulture);
			}
		}
		/// <summary>
		/// The numbered cycle keys are three separate entries, and only numbers 1 to 3 exist in
		/// this file. A caller that wants a fourth cycle description would need a new property and
		/// a new resource entry.
		/// </summary>
		public static string DESCRIPTION_INDICATOR_CYCLE_1
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_CYCLE_1", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_CYCLE_2
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_CYCLE_2", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_CYCLE_3
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_CYCLE_3", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_FACTOR
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_FACTOR", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_INITIAL_ACCELERATION
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_INITIAL_ACCELERATION", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_LABEL
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_LABEL", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_LEVELS
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_LEVELS", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_LIMIT_MOVE_VALUE
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_LIMIT_MOVE_VALUE", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_LINE
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_LINE", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_LONG_CYCLE
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_LONG_CYCLE", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_LONG_TERM
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_LONG_TERM", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_MA_TYPE
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_MA_TYPE", resourceCulture);
			}
		}
		/// <summary>
		/// This key is distinct from DESCRIPTION_INDICATOR_MAXIMUM_ACCELERATION below. The two
		/// properties read different entries and may return different text, so merging them would
		/// change what callers receive.
		/// </summary>
		public static string DESCRIPTION_INDICATOR_MAX_AF
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_MAX_AF", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_MAXIMUM_ACCELERATION
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_MAXIMUM_ACCELERATION", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_MIN_AF
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_MIN_AF", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_MIN_TICK_VAL
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_MIN_TICK_VAL", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_MOVING_AVERAGE
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_MOVING_AVERAGE", resourceCulture);
			}
		}
		/// <summary>
		/// The EOD and INTRADAY variants, with and without DATE, are four separate keys. This file
		/// does no choosing between them; whichever code reads a property decides which variant is
		/// shown.
		/// </summary>
		public static string DESCRIPTION_INDICATOR_NORMALIZATION_DATE_EOD
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_NORMALIZATION_DATE_EOD", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_NORMALIZATION_DATE_INTRADAY
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_NORMALIZATION_DATE_INTRADAY", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_NORMALIZATION_EOD
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_NORMALIZATION_EOD", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_NORMALIZATION_INTRADAY
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_NORMALIZATION_INTRADAY", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_NORMALIZE
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_NORMALIZE", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_PANEL
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_PANEL", resourceCulture);
			}
		}
		/// <summary>
		/// The PARAMETER_ group works the same way as the rest. Each getter performs one lookup by
		/// its literal key and returns the result without change.
		/// </summary>
		public static string DESCRIPTION_INDICATOR_PARAMETER_ANNUALIZE
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_PARAMETER_ANNUALIZE", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_PARAMETER_APPLY_OVER
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_PARAMETER_APPLY_OVER", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_PARAMETER_FORMULA
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_PARAMETER_FORMULA", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_PARAMETER_VOLATILITY
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_PARAMETER_VOLATILITY", resourceCulture);
			}
		}
		/// <summary>
		/// The PCT_D and PCT_K properties form two parallel groups of keys. Each is a separate
		/// entry, so adding a key to one group does not add the matching key to the other.
		/// </summary>
		public static string DESCRIPTION_INDICATOR_PCT_DDBLSMOOTH
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_PCT_DDBLSMOOTH", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_PCT_DMA_TYPE
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_PCT_DMA_TYPE", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_PCT_DPERIODS
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_PCT_DPERIODS", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_PCT_DSMOOTH
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_PCT_DSMOOTH", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_PCT_KDBLSMOOTH
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_PCT_KDBLSMOOTH", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_PCT_KPERIODS
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_PCT_KPERIODS", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_PCT_KSLOWING
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_PCT_KSLOWING", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_PCT_KSMOOTH
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_PCT_KSMOOTH", resourceCulture);
			}
		}
		/// <summary>
		/// The unsuffixed PERIODS key is separate from PERIODS_1 through PERIODS_4 below. Reading
		/// DESCRIPTION_INDICATOR_PERIODS never falls back to a numbered entry, and no numbered
		/// entry falls back to it.
		/// </summary>
		public static string DESCRIPTION_INDICATOR_PERIODS
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_PERIODS", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_PERIODS_1
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_PERIODS_1", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_PERIODS_2
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_PERIODS_2", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_PERIODS_3
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_PERIODS_3", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_PERIODS_4
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_PERIODS_4", resourceCulture);
			}
		}
		/// <summary>
		/// The IVR and ROC suffixes name further independent entries alongside the numbered period
		/// keys. Each returns only the string stored under its own exact key.
		/// </summary>
		public static string DESCRIPTION_INDICATOR_PERIODS_IVR
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_PERIODS_IVR", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_PERIODS_ROC
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_PERIODS_ROC", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_POINTS_OR_PERCENT
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_POINTS_OR_PERCENT", resourceCulture);
			}
		}
		/// <summary>
		/// As with every getter here, a change to resourceCulture takes effect on the very next
		/// read, without any reset or reload step in this class.
		/// </summary>
		public static string DESCRIPTION_INDICATOR_R2_SCALE
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_R2_SCALE", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_RATE_OF_CHANGE
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_RATE_OF_CHANGE", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_REALTIME
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_REALTIME", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_SCALE
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_SCALE", resourceCulture);
			}
		}
		public static string DESCRIPTION_INDICATOR_SERIES_TYPE
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_SERIES_TYPE", resourceCulture);
			}
		}
		/// <summary>
		/// This is the last property in this part of the class. Like all the others it repeats the
		/// lookup on every read, so a caller that reads it in a loop pays for one lookup per read.
		/// </summary>
		public static string DESCRIPTION_INDICATOR_SHIFT
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_INDICATOR_SHIFT", resourceCulture);
			}
		}
	}
}
