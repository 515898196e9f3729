/*
 * Exposes localized menu captions as static string properties, each fetching its text on demand
 * from the class's shared ResourceManager for the culture held in resourceCulture. Every getter
 * except MENU_COPY_VALUES passes GetString a literal key spelled the same as its own property
 * name. None of the getters caches or stores anything, so each read repeats the lookup using
 * whatever culture resourceCulture holds at that moment. Callers need no setup beyond whatever
 * initializes those two shared members.
 */
using System.Resources;

namespace JalvaDor
{
	public partial class CultureResource
	{
		/// <summary>
		/// GetString returns null, rather than throwing, when the key is in neither the requested
		/// culture nor any of its fallbacks. A misspelled key literal therefore shows up only as a
		/// null caption at run time. It throws MissingManifestResourceException only when no usable
		/// resources can be found for the neutral culture at all.
		/// </summary>
		public static string MENU_DRAWING_ELLIPSE
		{
			get
			{
				// When resourceCulture is null, GetString uses the thread's CurrentUICulture.
				// Otherwise it searches that culture, then its parent cultures, then the neutral
				// resources. For example, a request for fr-CA falls back to fr and then to the
				// neutral set.
				return ResourceManager.GetString("MENU_DRAWING_ELLIPSE", resourceCulture);
			}
		}

		public static string MENU_DRAWING_ERROR_CHANNEL
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_ERROR_CHANNEL", resourceCulture);
			}
		}

		public static string MENU_DRAWING_FIBONACCI_ARCS
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_FIBONACCI_ARCS", resourceCulture);
			}
		}

		public static string MENU_DRAWING_FIBONACCI_CHANNEL
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_FIBONACCI_CHANNEL", resourceCulture);
			}
		}

		public static string MENU_DRAWING_FIBONACCI_FAN
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_FIBONACCI_FAN", resourceCulture);
			}
		}

		public static string MENU_DRAWING_FIBONACCI_RECURSIVE
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_FIBONACCI_RECURSIVE", resourceCulture);
			}
		}

		/// <summary>
		/// The _ABBREV entries are keys separate from their full forms, and the short text is not
		/// derived from the long one. Each resource set that should show both needs both entries
		/// translated.
		/// </summary>
		public static string MENU_DRAWING_FIBONACCI_RECURSIVE_ABBREV
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_FIBONACCI_RECURSIVE_ABBREV", resourceCulture);
			}
		}

		public static string MENU_DRAWING_FIBONACCI_RETRACEMENTS
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_FIBONACCI_RETRACEMENTS", resourceCulture);
			}
		}

		public static string MENU_DRAWING_FIBONACCI_TIME
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_FIBONACCI_TIME", resourceCulture);
			}
		}

		public static string MENU_DRAWING_FIBONACCI_TIME_ABBREV
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_FIBONACCI_TIME_ABBREV", resourceCulture);
			}
		}

		public static string MENU_DRAWING_FRAMEWORK_ELEMENT
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_FRAMEWORK_ELEMENT", resourceCulture);
			}
		}

		public static string MENU_DRAWING_GANN_FAN
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_GANN_FAN", resourceCulture);
			}
		}

		public static string MENU_DRAWING_HORIZONTAL_LINE
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_HORIZONTAL_LINE", resourceCulture);
			}
		}

		public static string MENU_DRAWING_IMAGE
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_IMAGE", resourceCulture);
			}
		}

		public static string MENU_DRAWING_INPUT_SYMBOL
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_INPUT_SYMBOL", resourceCulture);
			}
		}

		public static string MENU_DRAWING_INPUT_TEXT
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_INPUT_TEXT", resourceCulture);
			}
		}

		public static string MENU_DRAWING_MFE
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_MFE", resourceCulture);
			}
		}

		public static string MENU_DRAWING_QUADRANT_LINES
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_QUADRANT_LINES", resourceCulture);
			}
		}

		public static string MENU_DRAWING_RAFF_REGRESSION
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_RAFF_REGRESSION", resourceCulture);
			}
		}

		public static string MENU_DRAWING_RECTANGLE
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_RECTANGLE", resourceCulture);
			}
		}

		public static string MENU_DRAWING_RIGHT_LINE
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_RIGHT_LINE", resourceCulture);
			}
		}

		public static string MENU_DRAWING_RULER
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_RULER", resourceCulture);
			}
		}

		public static string MENU_DRAWING_SPEED_LINES
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_SPEED_LINES", resourceCulture);
			}
		}

		public static string MENU_DRAWING_SPEED_LINES_ABBREV
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_SPEED_LINES_ABBREV", resourceCulture);
			}
		}

		public static string MENU_DRAWING_STATIC_TEXT
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_STATIC_TEXT", resourceCulture);
			}
		}

		public static string MENU_DRAWING_SYMBOL
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_SYMBOL", resourceCulture);
			}
		}

		/// <summary>
		/// The SYMBOL_* keys share the MENU_DRAWING_SYMBOL prefix, but GetString matches whole keys
		/// only, with no prefix or hierarchy lookup. So each variant needs its own entry and gets
		/// no text from the shorter key.
		/// </summary>
		public static string MENU_DRAWING_SYMBOL_BUY
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_SYMBOL_BUY", resourceCulture);
			}
		}

		public static string MENU_DRAWING_SYMBOL_EXIT_LONG
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_SYMBOL_EXIT_LONG", resourceCulture);
			}
		}

		public static string MENU_DRAWING_SYMBOL_EXIT_SHORT
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_SYMBOL_EXIT_SHORT", resourceCulture);
			}
		}

		public static string MENU_DRAWING_SYMBOL_SELL
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_SYMBOL_SELL", resourceCulture);
			}
		}

		public static string MENU_DRAWING_SYMBOL_SIGNAL
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_SYMBOL_SIGNAL", resourceCulture);
			}
		}

		public static string MENU_DRAWING_TIRONE_LEVELS
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_TIRONE_LEVELS", resourceCulture);
			}
		}

		public static string MENU_DRAWING_TREND_CHANNEL
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_TREND_CHANNEL", resourceCulture);
			}
		}

		public static string MENU_DRAWING_TREND_LINE
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_TREND_LINE", resourceCulture);
			}
		}

		public static string MENU_DRAWING_TREND_LINE_CROSS
		{
			get
			{
				// GetString compares keys according to the manager's IgnoreCase setting, which is
				// false by default. By default, then, the upper-case literal must match the case
				// of the resource entry exactly.
				return ResourceManager.GetString("MENU_DRAWING_TREND_LINE_CROSS", resourceCulture);
			}
		}

		public static string MENU_DRAWING_TREND_LINE_HORIZONTAL
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_TREND_LINE_HORIZONTAL", resourceCulture);
			}
		}

		public static string MENU_DRAWING_TREND_LINE_RIGHT
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_TREND_LINE_RIGHT", resourceCulture);
			}
		}

		public static string MENU_DRAWING_TREND_LINE_VERTICAL
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_TREND_LINE_VERTICAL", resourceCulture);
			}
		}

		public static string MENU_DRAWING_VARIOMETER
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_VARIOMETER", resourceCulture);
			}
		}

		public static string MENU_DRAWING_VERTICAL_LINE
		{
			get
			{
				return ResourceManager.GetString("MENU_DRAWING_VERTICAL_LINE", resourceCulture);
			}
		}

		public static string MENU_GOTO
		{
			get
			{
				return ResourceManager.GetString("MENU_GOTO", resourceCulture);
			}
		}

		/// <summary>
		/// This key lies outside the MENU_DRAWING_ group yet is looked up exactly like the others.
		/// The naming groups exist only in the key text and carry no meaning for GetString.
		/// </summary>
		public static string MENU_IMAGE_TEXT
		{
			get
			{
				return ResourceManager.GetString("MENU_IMAGE_TEXT", resourceCulture);
			}
		}

		public static string MENU_INSPECTOR
		{
			get
			{
				return ResourceManager.GetString("MENU_INSPECTOR", resourceCulture);
			}
		}

		public static string MENU_KEEP_TOOLBAR_VISIBLE
		{
			get
			{
				return ResourceManager.GetString("MENU_KEEP_TOOLBAR_VISIBLE", resourceCulture);
			}
		}

		public static string MENU_LINE_STUDY_COPY
		{
			get
			{
				// If an entry with this name exists but holds a non-string object, GetString
				// throws InvalidOperationException instead of returning null. The entry must stay
				// a string resource.
				return ResourceManager.GetString("MENU_LINE_STUDY_COPY", resourceCulture);
			}
		}

		public static string MENU_LINE_STUDY_CREATE_PARALLEL_LINE
		{
			get
			{
				return ResourceManager.GetString("MENU_LINE_STUDY_CREATE_PARALLEL_LINE", resourceCulture);
			}
		}

		public static string MENU_LINE_STUDY_CUT
		{
			get
			{
				return ResourceManager.GetString("MENU_LINE_STUDY_CUT", resourceCulture);
			}
		}

		public static string MENU_LINE_STUDY_DELETE
		{
			get
			{
				return ResourceManager.GetString("MENU_LINE_STUDY_DELETE", resourceCulture);
			}
		}

		public static string MENU_LINE_STUDY_EDIT
		{
			get
			{
				return ResourceManager.GetString("MENU_LINE_STUDY_EDIT", resourceCulture);
			}
		}

		public static string MENU_LINE_STUDY_HELP
		{
			get
			{
				return ResourceManager.GetString("MENU_LINE_STUDY_HELP", resourceCulture);
			}
		}

		public static string MENU_LINE_STUDY_LOCK
		{
			get
			{
				return ResourceManager.GetString("MENU_LINE_STUDY_LOCK", resourceCulture);
			}
		}

		public static string MENU_LINE_STUDY_LOCK_SELECTED
		{
			get
			{
				return ResourceManager.GetString("MENU_LINE_STUDY_LOCK_SELECTED", resourceCulture);
			}
		}

		public static string MENU_COPY_VALUES
		{
			get
			{
				// Unlike its neighbours, this getter has no visible key literal and does not call
				// GetString itself. It hands four things to the generic Histogram.Ⴍ:
				// ResourceManager, the string produced by LineStudyLockUnlockAllCommand.Ⴍ from its
				// three arguments, resourceCulture, and two further constants. It then returns
				// that call's string result unchanged. The type arguments fix the second argument
				// as a string and the third as the CultureInfo.
				return JalvaDor.PriceStyles.Histogram.Ⴍ<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.Commands.LineStudyLockUnlockAllCommand.Ⴍ(1268037994, typeof(JalvaDor.LineStudies.InputText), 2), resourceCulture, 566, 'Ʉ');
			}
		}

		public static string MENU_LINE_STUDIES_CATEGORY
		{
			get
			{
				return ResourceManager.GetString("MENU_LINE_STUDIES_CATEGORY", resourceCulture);
			}
		}

		public static string MENU_CHANGE_LINE_STUDY_TYPE
		{
			get
			{
				return ResourceManager.GetString("MENU_CHANGE_LINE_STUDY_TYPE", resourceCulture);
			}
		}

		public static string MENU_LINE_STUDY_LOCK_ALL
		{
			get
			{
				return ResourceManager.GetString("MENU_LINE_STUDY_LOCK_ALL", resourceCulture);
			}
		}

		public static string MENU_LINE_STUDY_PROJECT_TO_BOTTOM
		{
			get
			{
				// The four PROJECT_TO_* captions are read separately, so a menu showing all of
				// them performs four lookups. ResourceManager keeps loaded resource sets per
				// culture, so repeated reads search an already loaded set rather than reloading
				// resources.
				return ResourceManager.GetString("MENU_LINE_STUDY_PROJECT_TO_BOTTOM", resourceCulture);
			}
		}

		public static string MENU_LINE_STUDY_PROJECT_TO_LEFT
		{
			get
			{
				return ResourceManager.GetString("MENU_LINE_STUDY_PROJECT_TO_LEFT", resourceCulture);
			}
		}

		public static string MENU_LINE_STUDY_PROJECT_TO_RIGHT
		{
			get
			{
				return ResourceManager.GetString("MENU_LINE_STUDY_PROJECT_TO_RIGHT", resourceCulture);
			}
		}

		public static string MENU_LINE_STUDY_PROJECT_TO_TOP
		{
			get
			{
				return ResourceManager.GetString("MENU_LINE_STUDY_PROJECT_TO_TOP", resourceCulture);
			}
		}

		public static string MENU_LINE_STUDY_REVERT_ORIENTATION
		{
			get
			{
				return ResourceManager.GetString("MENU_LINE_STUDY_REVERT_ORIENTATION", resourceCulture);
			}
		}

		public static string MENU_LINE_STUDY_UNLOCK
		{
			get
			{
				// UNLOCK and UNLOCK_ALL, like LOCK, LOCK_SELECTED and LOCK_ALL, are independent
				// entries. Adding a new lock-related caption means adding both a resource key and
				// a matching property here.
				return ResourceManager.GetString("MENU_LINE_STUDY_UNLOCK", resourceCulture);
			}
		}

		public static string MENU_LINE_STUDY_UNLOCK_ALL
		{
			get
			{
				return ResourceManager.GetString("MENU_LINE_STUDY_UNLOCK_ALL", resourceCulture);
			}
		}

		public static string MENU_MOSAIC
		{
			get
			{
				return ResourceManager.GetString("MENU_MOSAIC", resourceCulture);
			}
		}

		public static string MENU_MOSAIC_2_COLUMNS
		{
			get
			{
				// The column count appears only in the key name, and the getter takes no
				// parameter. A layout with another count would need its own key and property, not
				// a formatted string.
				return ResourceManager.GetString("MENU_MOSAIC_2_COLUMNS", resourceCulture);
			}
		}

		public static string MENU_MOSAIC_3_COLUMNS
		{
			get
			{
				return ResourceManager.GetString("MENU_MOSAIC_3_COLUMNS", resourceCulture);
			}
		}

		public static string MENU_MOSAIC_4_COLUMNS
		{
			get
			{
				return ResourceManager.GetString("MENU_MOSAIC_4_COLUMNS", resourceCulture);
			}
		}

		public static string MENU_MOSAIC_BANDS
		{
			get
			{
				return ResourceManager.GetString("MENU_MOSAIC_BANDS", resourceCulture);
			}
		}

		public static string MENU_NEW_INDICATORS
		{
			get
			{
				return ResourceManager.GetString("MENU_NEW_INDICATORS", resourceCulture);
			}
		}

		public static string MENU_NEW_INDICATORS_ADD
		{
			get
			{
				return ResourceManager.GetString("MENU_NEW_INDICATORS_ADD", resourceCulture);
			}
		}

		public static string MENU_NOMINAL_VALUES
		{
			get
			{
				return ResourceManager.GetString("MENU_NOMINAL_VALUES", resourceCulture);
			}
		}

		public static string MENU_ORGANIZE_LAYOUT
		{
			get
			{
				return ResourceManager.GetString("MENU_ORGANIZE_LAYOUT", resourceCulture);
			}
		}

		public static string MENU_PASTE_LINE_STUDY
		{
			get
			{
				// Like every getter here, this returns the caption for the culture in effect at
				// the moment of the read. A string already placed into a menu item keeps its old
				// text when resourceCulture later changes, so the property must be read again to
				// show the new language.
				return ResourceManager.GetString("MENU_PASTE_LINE_STUDY", resourceCulture);
			}
		}
	}
}
