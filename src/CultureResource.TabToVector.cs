namespace JalvaDor {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class CultureResource {
        
        /// <summary>
        ///   Looks up a localized string similar to Adjust.
        /// </summary>
        public static string TAB_ADJUST {
            get {
                return ResourceManager.GetString("TAB_ADJUST", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Time Axis.
        /// </summary>
        public static string TAB_CHART_CONFIG_TIME_AXIS {
            get {
                return ResourceManager.GetString("TAB_CHART_CONFIG_TIME_AXIS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Series.
        /// </summary>
        public static string TAB_CONFIG_SERIES {
            get {
                return ResourceManager.GetString("TAB_CONFIG_SERIES", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Line  Study.
        /// </summary>
        public static string TAB_LINE_STUDY {
            get {
                return ResourceManager.GetString("TAB_LINE_STUDY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Indicator.
        /// </summary>
        public static string TARGET_TYPE_INDICATOR {
            get {
                return ResourceManager.GetString("TARGET_TYPE_INDICATOR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Line Study.
        /// </summary>
        public static string TARGET_TYPE_LINE_STUDY {
            get {
                return ResourceManager.GetString("TARGET_TYPE_LINE_STUDY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Apply to chart.
        /// </summary>
        public static string TEMPLATE_CONFIG_BUTTON_APPLY_TO_CHART {
            get {
                return ResourceManager.GetString("TEMPLATE_CONFIG_BUTTON_APPLY_TO_CHART", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Default Template.
        /// </summary>
        public static string TEMPLATE_CONFIG_DEFAULT_TEMPLATE_TITLE {
            get {
                return ResourceManager.GetString("TEMPLATE_CONFIG_DEFAULT_TEMPLATE_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string TEMPLATE_CONFIG_DELETE_TEXT {
            get {
                return ResourceManager.GetString("TEMPLATE_CONFIG_DELETE_TEXT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string TEMPLATE_CONFIG_DELETE_TITLE {
            get {
                return ResourceManager.GetString("TEMPLATE_CONFIG_DELETE_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string TEMPLATE_CONFIG_NAME {
            get {
                return ResourceManager.GetString("TEMPLATE_CONFIG_NAME", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string TEMPLATE_CONFIG_NAME_HEADER_GRID {
            get {
                return ResourceManager.GetString("TEMPLATE_CONFIG_NAME_HEADER_GRID", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string TEMPLATE_CONFIG_REMOVE {
            get {
                return ResourceManager.GetString("TEMPLATE_CONFIG_REMOVE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Shortcut.
        /// </summary>
        public static string TEMPLATE_CONFIG_SHORTCUT {
            get {
                return ResourceManager.GetString("TEMPLATE_CONFIG_SHORTCUT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Shortcut.
        /// </summary>
        public static string TEMPLATE_CONFIG_SHORTCUT_HEADER_GRID {
            get {
                return ResourceManager.GetString("TEMPLATE_CONFIG_SHORTCUT_HEADER_GRID", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Templates.
        /// </summary>
        public static string TEMPLATE_CONFIG_SUB_TITLE {
            get {
                return ResourceManager.GetString("TEMPLATE_CONFIG_SUB_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Template Manager.
        /// </summary>
        public static string TEMPLATE_CONFIG_TITLE {
            get {
                return ResourceManager.GetString("TEMPLATE_CONFIG_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Template does not exist.
        /// </summary>
        public static string TEMPLATE_NOTEXIST_ALERT_TEXT {
            get {
                return ResourceManager.GetString("TEMPLATE_NOTEXIST_ALERT_TEXT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Template Error.
        /// </summary>
        public static string TEMPLATE_NOTEXIST_ALERT_TITLE {
            get {
                return ResourceManager.GetString("TEMPLATE_NOTEXIST_ALERT_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Template with this name already exists, Do you want to overwrite template?.
        /// </summary>
        public static string TEMPLATE_SAVE_ALERT_CONTAINS_TEXT {
            get {
                return ResourceManager.GetString("TEMPLATE_SAVE_ALERT_CONTAINS_TEXT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Template  with this name already exists, Do you want to replace it?.
        /// </summary>
        public static string TEMPLATE_SAVE_ALERT_QUESTION_TEXT {
            get {
                return ResourceManager.GetString("TEMPLATE_SAVE_ALERT_QUESTION_TEXT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please input a name.
        /// </summary>
        public static string TEMPLATE_SAVE_ALERT_TEXT {
            get {
                return ResourceManager.GetString("TEMPLATE_SAVE_ALERT_TEXT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save Error.
        /// </summary>
        public static string TEMPLATE_SAVE_ALERT_TITLE {
            get {
                return ResourceManager.GetString("TEMPLATE_SAVE_ALERT_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string TEMPLATE_SAVE_DESCRIPTION {
            get {
                return ResourceManager.GetString("TEMPLATE_SAVE_DESCRIPTION", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save Template.
        /// </summary>
        public static string TEMPLATE_SAVE_TITLE {
            get {
                return ResourceManager.GetString("TEMPLATE_SAVE_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please input a name and shortcut key.
        /// </summary>
        public static string TEMPLATE_VALIDATE_ALERT_TEXT {
            get {
                return ResourceManager.GetString("TEMPLATE_VALIDATE_ALERT_TEXT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Template Error.
        /// </summary>
        public static string TEMPLATE_VALIDATE_ALERT_TITLE {
            get {
                return ResourceManager.GetString("TEMPLATE_VALIDATE_ALERT_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Gap Bar Refenrence.
        /// </summary>
        public static string TITLE_GAP_BAR_REFERENCE {
            get {
                return ResourceManager.GetString("TITLE_GAP_BAR_REFERENCE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Instrument Configuration.
        /// </summary>
        public static string TITLE_INSTRUMENT_CONFIG {
            get {
                return ResourceManager.GetString("TITLE_INSTRUMENT_CONFIG", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Line Study Configuration.
        /// </summary>
        public static string TITLE_LINE_STUDY_CONFIG {
            get {
                return ResourceManager.GetString("TITLE_LINE_STUDY_CONFIG", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Maximize .
        /// </summary>
        public static string TOOL_TIP_MAXIMIZE_PANEL {
            get {
                return ResourceManager.GetString("TOOL_TIP_MAXIMIZE_PANEL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restore .
        /// </summary>
        public static string TOOL_TIP_RESTORE_PANEL {
            get {
                return ResourceManager.GetString("TOOL_TIP_RESTORE_PANEL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Undo zoom .
        /// </summary>
        public static string TOOL_TIP_UNDO_ZOOM {
            get {
                return ResourceManager.GetString("TOOL_TIP_UNDO_ZOOM", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unhide drawings .
        /// </summary>
        public static string TOOL_TIP_UNHIDE_DRAWINGS {
            get {
                return ResourceManager.GetString("TOOL_TIP_UNHIDE_DRAWINGS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Event.
        /// </summary>
        public static string TOOLTIP_EVENT {
            get {
                return ResourceManager.GetString("TOOLTIP_EVENT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Event.
        /// </summary>
        public static string TOOLTIP_EVENT_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_EVENT_TEXT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to  Maximize for Open, High, Low and Close.
        /// </summary>
        public static string TOOLTIP_MAXIMIZE_PANEL_OHLC {
            get {
                return ResourceManager.GetString("TOOLTIP_MAXIMIZE_PANEL_OHLC", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Resize up and down.
        /// </summary>
        public static string TOOLTIP_RESIZE_UP_DOWN {
            get {
                return ResourceManager.GetString("TOOLTIP_RESIZE_UP_DOWN", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sequential Event.
        /// </summary>
        public static string TOOLTIP_SEQUENTIAL_EVENT {
            get {
                return ResourceManager.GetString("TOOLTIP_SEQUENTIAL_EVENT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sequential Event .
        /// </summary>
        public static string TOOLTIP_SEQUENTIAL_EVENT_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_SEQUENTIAL_EVENT_TEXT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Zoom.
        /// </summary>
        public static string TOOLTIP_ZOOM {
            get {
                return ResourceManager.GetString("TOOLTIP_ZOOM", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Trd Cnt.
        /// </summary>
        public static string TRADE_COUNT_SHORT {
            get {
                return ResourceManager.GetString("TRADE_COUNT_SHORT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Trd Vol.
        /// </summary>
        public static string TRADED_CONTRACS_SHORT {
            get {
                return ResourceManager.GetString("TRADED_CONTRACS_SHORT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Triangular.
        /// </summary>
        public static string TRIANGULAR {
            get {
                return ResourceManager.GetString("TRIANGULAR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Triangular.
        /// </summary>
        public static string TRIANGULAR_MOVING_AVERAGE_LABEL {
            get {
                return ResourceManager.GetString("TRIANGULAR_MOVING_AVERAGE_LABEL", resourceCulture);
            }
        }

        public static string SIMPLE_MOVING_AVERAGE_LABEL {
            get {
                return JalvaDor.PriceStyles.Histogram.GetResource<System.Resources.ResourceManager, string, System.Globalization.CultureInfo>(ResourceManager, JalvaDor.PriceStyles.Candles.DecodeString(841155026, 1, 7L), resourceCulture, 694, '˄');
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to True Strength Index.
        /// </summary>
        public static string TRUE_STRENGTH_INDEX_LABEL {
            get {
                return ResourceManager.GetString("TRUE_STRENGTH_INDEX_LABEL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to the number of price movements by which the price trend must exhaust.
        /// </summary>
        public static string TRUE_STRENGTH_INDEX_MOVING_AVERAGE_PERIOD_DESCRIPTION {
            get {
                return ResourceManager.GetString("TRUE_STRENGTH_INDEX_MOVING_AVERAGE_PERIOD_DESCRIPTION", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to MA Period.
        /// </summary>
        public static string TRUE_STRENGTH_INDEX_MOVING_AVERAGE_PERIOD_LABEL {
            get {
                return ResourceManager.GetString("TRUE_STRENGTH_INDEX_MOVING_AVERAGE_PERIOD_LABEL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to the number of price movements by which the price trend must exhaust.
        /// </summary>
        public static string TRUE_STRENGTH_INDEX_PERIOD_MM1_DESCRIPTION {
            get {
                return ResourceManager.GetString("TRUE_STRENGTH_INDEX_PERIOD_MM1_DESCRIPTION", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to the number of price movements by which the price trend must exhaust.
        /// </summary>
        public static string TRUE_STRENGTH_INDEX_PERIOD_MM2_DESCRIPTION {
            get {
                return ResourceManager.GetString("TRUE_STRENGTH_INDEX_PERIOD_MM2_DESCRIPTION", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Describes the smoothing parameter used in calculating the signal line.
        /// </summary>
        public static string TRUE_STRENGTH_INDEX_PERIOD_SIGNAL_LINE_DESCRIPTION {
            get {
                return ResourceManager.GetString("TRUE_STRENGTH_INDEX_PERIOD_SIGNAL_LINE_DESCRIPTION", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SL Period.
        /// </summary>
        public static string TRUE_STRENGTH_INDEX_PERIOD_SIGNAL_LINE_LABEL {
            get {
                return ResourceManager.GetString("TRUE_STRENGTH_INDEX_PERIOD_SIGNAL_LINE_LABEL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Signal Line.
        /// </summary>
        public static string TRUE_STRENGTH_INDEX_SIGNAL_LINE_DESCRIPTION {
            get {
                return ResourceManager.GetString("TRUE_STRENGTH_INDEX_SIGNAL_LINE_DESCRIPTION", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Typical Price.
        /// </summary>
        public static string TYPICAL_PRICE_SHORT {
            get {
                return ResourceManager.GetString("TYPICAL_PRICE_SHORT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The unit of measurement used to express the distance between this studyâ€™s two points.
        /// </summary>
        public static string VALUE_PERCENTAGE_ABSOLUTE_DESCRIPTION {
            get {
                return ResourceManager.GetString("VALUE_PERCENTAGE_ABSOLUTE_DESCRIPTION", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to End date.
        /// </summary>
        public static string VECTOR_END_DATE {
            get {
                return ResourceManager.GetString("VECTOR_END_DATE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to End Value.
        /// </summary>
        public static string VECTOR_END_VALUE {
            get {
                return ResourceManager.GetString("VECTOR_END_VALUE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to High.
        /// </summary>
        public static string VECTOR_HIG {
            get {
                return ResourceManager.GetString("VECTOR_HIG", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Low.
        /// </summary>
        public static string VECTOR_LOW {
            get {
                return ResourceManager.GetString("VECTOR_LOW", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to -.
        /// </summary>
        public static string VECTOR_NEG_BAR {
            get {
                return ResourceManager.GetString("VECTOR_NEG_BAR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Net.
        /// </summary>
        public static string VECTOR_NET {
            get {
                return ResourceManager.GetString("VECTOR_NET", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to %.
        /// </summary>
        public static string VECTOR_PER {
            get {
                return ResourceManager.GetString("VECTOR_PER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Border Color.
        /// </summary>
        public static string VECTOR_PROPERTY_BORDER_COLOR {
            get {
                return ResourceManager.GetString("VECTOR_PROPERTY_BORDER_COLOR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fill Color.
        /// </summary>
        public static string VECTOR_PROPERTY_FILL_COLOR {
            get {
                return ResourceManager.GetString("VECTOR_PROPERTY_FILL_COLOR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Opacity.
        /// </summary>
        public static string VECTOR_PROPERTY_OPACITY {
            get {
                return ResourceManager.GetString("VECTOR_PROPERTY_OPACITY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Thickness.
        /// </summary>
        public static string VECTOR_PROPERTY_THICKNESS {
            get {
                return ResourceManager.GetString("VECTOR_PROPERTY_THICKNESS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Title.
        /// </summary>
        public static string VECTOR_PROPERTY_TITLE {
            get {
                return ResourceManager.GetString("VECTOR_PROPERTY_TITLE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        public static string VECTOR_PROPERTY_TYPE {
            get {
                return ResourceManager.GetString("VECTOR_PROPERTY_TYPE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Show Data.
        /// </summary>
        public static string VECTOR_SHOW_DATA {
            get {
                return ResourceManager.GetString("VECTOR_SHOW_DATA", resourceCulture);
            }
        }
    }
}
