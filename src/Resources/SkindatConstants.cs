/*
 * Holds a flat set of shared string fields, grouped into regions for toolbar buttons, the chart
 * panel header, tooltips, the toolbar, zoom and notification. Each field is static and neither
 * const nor readonly, so it starts as null and keeps whatever value was last assigned to it,
 * shared by all code that reads it.
 */
namespace JalvaDor.Resources
{
	/// <summary>
	/// Skin keys
	/// </summary>
	public class SkindatConstants
	{
		#region general

		#region toolbar button

		//Toolbar/UI
		public static string Studies;
		/// <summary>
		/// Most buttons in this region have a second field with the Disabled suffix, read as a
		/// separate key, so adding a button with a disabled state means adding both fields.
		/// </summary>
		public static string StudiesDisabled;
		public static string Drawings;
		public static string DrawingsDisabled;
		public static string EventMarker;
		public static string DelayClock;
		public static string SequentialMarker;
		/// <summary>
		/// The Preview fields have no Disabled counterpart, unlike most entries in this region.
		/// </summary>
		public static string PreviewHidden;
		public static string PreviewHistogram;
		public static string PreviewHistogramUpDown;
		public static string PreviewLineDash;
		public static string PreviewLineDashDot;
		public static string PreviewLineDot;
		public static string PreviewLineSolid;
		public static string ArrowDown;
		public static string ArrowDownDisabled;
		public static string ArrowUp;
		public static string ArrowUpDisabled;
		public static string ArrowLeft;
		public static string ArrowLeftDisabled;
		public static string ArrowFirst;
		public static string ArrowFirstDisabled;
		public static string ArrowLeftDouble;
		public static string ArrowLeftDoubleDisabled;
		public static string ArrowRight;
		public static string ArrowRightDisabled;
		public static string ArrowRightDouble;
		public static string ArrowRightDoubleDisabled;
		public static string JumpLast;
		public static string JumpLastDisabled;
		public static string ZoomIn;
		public static string ZoomInDisabled;
		public static string ZoomOut;
		public static string ZoomOutDisabled;
		public static string Zoom;
		public static string ZoomDisabled;
		/// <summary>
		/// UndoZoom has no Disabled field, unlike the other zoom buttons declared above it.
		/// </summary>
		public static string UndoZoom;
		public static string SerieTypeBarHLC;
		public static string SerieTypeBarHLCDisabled;
		public static string SerieTypeBarOHLC;
		public static string SerieTypeBarOHLCDisabled;
		public static string SerieTypeCandle;
		public static string SerieTypeCandleDisabled;
		public static string SerieTypeHollowCandle;
		public static string SerieTypeHollowCandleDisabled;
		public static string SerieTypeLine;
		public static string SerieTypeLineDisabled;
		public static string SerieTypeHistogram;
		public static string SerieTypeHistogramDisabled;
		public static string Template;
		public static string TemplateDisabled;
		public static string Options;
		public static string OptionsDisabled;
		/// <summary>
		/// Unhide, Lock, Unlock and LoadingData each stand alone, without a Disabled pair.
		/// </summary>
		public static string Unhide;
		public static string Lock;
		public static string Unlock;
		public static string LoadingData;
		/// <summary>
		/// These four names keep their spelling as declared, so every reference elsewhere must
		/// match it exactly.
		/// </summary>
		public static string LockStudiesToobar;
		public static string LockStudiesToobarDisabled;
		public static string UnlockStudiesToobar;
		public static string UnlockStudiesToobarDisabled;
		public static string RelatedNews;
		public static string RelatedNewsDisabled;
		public static string GoTo;
		public static string GoToDisabled;
		public static string LineStudyLock;
		
		#endregion

		#region ChartPanelHeader

		/// <summary>
		/// From here to the end of the class, no field has a Disabled counterpart.
		/// </summary>
		public static string ChartPanelMaximize;
		public static string ChartPanelRestore;
		public static string ChartYScaleReset;

		#endregion

		#region Tooltips

		public static string TooltipTextColor;
		public static string TooltipBackground; 

		#endregion

		#region Toolbar

		public static string ToolbarBackgound;
		public static string ToolbarButtonBorder;
		public static string ToolbarSeparator; 

		#endregion
		
		#region Zoom

		/// <summary>
		/// Reading this or any other field before it is assigned yields null.
		/// </summary>
		public static string DefaultColor;
		public static string ZoomSelectionBorderColor;
		public static string ZoomSelectionBackgroundColor; 

		#endregion

		#region notification

		/// <summary>
		/// New entries belong inside the matching nested region, keeping the grouping used above.
		/// </summary>
		public static string NotificationWarning;
		public static string NotificationBackColor;
		public static string NotificationForeColor;
		public static string NotificationLinkColor;
		public static string SymbolForeground;

		#endregion

		#endregion
	}
}
