namespace JalvaDor {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public partial class CultureResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal CultureResource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JalvaDor.Culture.Resources.CultureResource", typeof(CultureResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ADDITIONAL_SYMBOL_INVALID_SYMBOL {
            get {
                return ResourceManager.GetString("ADDITIONAL_SYMBOL_INVALID_SYMBOL", resourceCulture);
            }
        }
        
        public static string ADDITIONAL_SYMBOL_NODATE_MAIN_SERIES {
            get {
                return ResourceManager.GetString("ADDITIONAL_SYMBOL_NODATE_MAIN_SERIES", resourceCulture);
            }
        }
        
        public static string ADDITIONAL_SYMBOL_NODATE_SOURCE_SERIES {
            get {
                return ResourceManager.GetString("ADDITIONAL_SYMBOL_NODATE_SOURCE_SERIES", resourceCulture);
            }
        }
        
        public static string ADDITIONAL_SYMBOL_NOSERIES_ERROR {
            get {
                return ResourceManager.GetString("ADDITIONAL_SYMBOL_NOSERIES_ERROR", resourceCulture);
            }
        }
        
        public static string ALTER_COLOR_SCHEME_CONTROL_DEFAULT_VALUE {
            get {
                return ResourceManager.GetString("ALTER_COLOR_SCHEME_CONTROL_DEFAULT_VALUE", resourceCulture);
            }
        }
        
        public static string ALTER_COLOR_SCHEME_CONTROL_DESCRIPTION {
            get {
                return ResourceManager.GetString("ALTER_COLOR_SCHEME_CONTROL_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ALTER_COLOR_SCHEME_CONTROL_TITLE {
            get {
                return ResourceManager.GetString("ALTER_COLOR_SCHEME_CONTROL_TITLE", resourceCulture);
            }
        }
        
        public static string ALTER_COLOR_SCHEME_MENU {
            get {
                return ResourceManager.GetString("ALTER_COLOR_SCHEME_MENU", resourceCulture);
            }
        }
        
        public static string AROON_LABEL {
            get {
                return ResourceManager.GetString("AROON_LABEL", resourceCulture);
            }
        }
        
        public static string ARROW_DOWN_TOOLTIP_DESCRIPTION {
            get {
                return ResourceManager.GetString("ARROW_DOWN_TOOLTIP_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ARROW_UP_TOOLTIP_DESCRIPTION {
            get {
                return ResourceManager.GetString("ARROW_UP_TOOLTIP_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string AVERAGE_TRUE_RANGE_LABEL {
            get {
                return ResourceManager.GetString("AVERAGE_TRUE_RANGE_LABEL", resourceCulture);
            }
        }
        
        public static string BAD_TICK_SATURDAYS_DISABLED_MESSAGE {
            get {
                return ResourceManager.GetString("BAD_TICK_SATURDAYS_DISABLED_MESSAGE", resourceCulture);
            }
        }
        
        public static string BAD_TICK_SATURDAYS_ENABLED_MESSAGE {
            get {
                return ResourceManager.GetString("BAD_TICK_SATURDAYS_ENABLED_MESSAGE", resourceCulture);
            }
        }
        
        public static string BAD_TICK_SUNDAYS_DISABLED_MESSAGE {
            get {
                return ResourceManager.GetString("BAD_TICK_SUNDAYS_DISABLED_MESSAGE", resourceCulture);
            }
        }
        
        public static string BAD_TICK_SUNDAYS_ENABLED_MESSAGE {
            get {
                return ResourceManager.GetString("BAD_TICK_SUNDAYS_ENABLED_MESSAGE", resourceCulture);
            }
        }
        
        public static string BADTICK_ADJUSTED {
            get {
                return ResourceManager.GetString("BADTICK_ADJUSTED", resourceCulture);
            }
        }
        
        public static string BADTICK_CONTENT {
            get {
                return ResourceManager.GetString("BADTICK_CONTENT", resourceCulture);
            }
        }
        
        public static string BADTICK_DIFERRED {
            get {
                return ResourceManager.GetString("BADTICK_DIFERRED", resourceCulture);
            }
        }
        
        public static string BADTICK_FORMULA {
            get {
                return ResourceManager.GetString("BADTICK_FORMULA", resourceCulture);
            }
        }
        
        public static string BADTICK_INSTRUCTION {
            get {
                return ResourceManager.GetString("BADTICK_INSTRUCTION", resourceCulture);
            }
        }
        
        public static string BADTICK_LABEL_COMMENTS {
            get {
                return ResourceManager.GetString("BADTICK_LABEL_COMMENTS", resourceCulture);
            }
        }
        
        public static string BADTICK_LABEL_EMAIL {
            get {
                return ResourceManager.GetString("BADTICK_LABEL_EMAIL", resourceCulture);
            }
        }
        
        public static string BADTICK_LABEL_OPTIONAL_FORM {
            get {
                return ResourceManager.GetString("BADTICK_LABEL_OPTIONAL_FORM", resourceCulture);
            }
        }
        
        public static string BADTICK_LABEL_PHONE {
            get {
                return ResourceManager.GetString("BADTICK_LABEL_PHONE", resourceCulture);
            }
        }
        
        public static string BADTICK_LABEL_USER {
            get {
                return ResourceManager.GetString("BADTICK_LABEL_USER", resourceCulture);
            }
        }
        
        public static string BADTICK_LABEL_USER_NAME {
            get {
                return ResourceManager.GetString("BADTICK_LABEL_USER_NAME", resourceCulture);
            }
        }
        
        public static string BADTICK_NOMINAL {
            get {
                return ResourceManager.GetString("BADTICK_NOMINAL", resourceCulture);
            }
        }
        
        public static string BADTICK_NOTIFICATION_INFO {
            get {
                return ResourceManager.GetString("BADTICK_NOTIFICATION_INFO", resourceCulture);
            }
        }
        
        public static string BADTICK_SHOW_INFO {
            get {
                return ResourceManager.GetString("BADTICK_SHOW_INFO", resourceCulture);
            }
        }
        
        public static string BADTICK_STATUS_ERROR {
            get {
                return ResourceManager.GetString("BADTICK_STATUS_ERROR", resourceCulture);
            }
        }
        
        public static string BADTICK_STATUS_SUCCESS {
            get {
                return ResourceManager.GetString("BADTICK_STATUS_SUCCESS", resourceCulture);
            }
        }
        
        public static string BADTICK_TIMES {
            get {
                return ResourceManager.GetString("BADTICK_TIMES", resourceCulture);
            }
        }
        
        public static string BADTICK_VERSION {
            get {
                return ResourceManager.GetString("BADTICK_VERSION", resourceCulture);
            }
        }
        
        public static string BADTICK_WINDOW_TITLE {
            get {
                return ResourceManager.GetString("BADTICK_WINDOW_TITLE", resourceCulture);
            }
        }
        
        public static string BANDS_MOVING_AVERAGE_PERIOD_DESCRIPTION {
            get {
                return ResourceManager.GetString("BANDS_MOVING_AVERAGE_PERIOD_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string BANDS_MOVING_AVERAGE_PERIOD_NAME {
            get {
                return ResourceManager.GetString("BANDS_MOVING_AVERAGE_PERIOD_NAME", resourceCulture);
            }
        }
        
        public static string BAR_REFERENCE_MAGNETIC {
            get {
                return ResourceManager.GetString("BAR_REFERENCE_MAGNETIC", resourceCulture);
            }
        }
        
        public static string BAR_REFERENCE_NORMAL {
            get {
                return ResourceManager.GetString("BAR_REFERENCE_NORMAL", resourceCulture);
            }
        }
        
        public static string BAR_REFERENCE_PROPORTIONAL {
            get {
                return ResourceManager.GetString("BAR_REFERENCE_PROPORTIONAL", resourceCulture);
            }
        }
        
        public static string BAR_REFERENCE_TEXT {
            get {
                return ResourceManager.GetString("BAR_REFERENCE_TEXT", resourceCulture);
            }
        }
        
        public static string BETA_CORR_INVALID_SYMBOL_ERROR {
            get {
                return ResourceManager.GetString("BETA_CORR_INVALID_SYMBOL_ERROR", resourceCulture);
            }
        }
        
        public static string BETA_CORR_NOSERIES_ERROR {
            get {
                return ResourceManager.GetString("BETA_CORR_NOSERIES_ERROR", resourceCulture);
            }
        }
        
        public static string BOLLINGER_BANDS_LABEL {
            get {
                return ResourceManager.GetString("BOLLINGER_BANDS_LABEL", resourceCulture);
            }
        }
        
        public static string BOLLINGER_BANDWIDTH_LABEL {
            get {
                return ResourceManager.GetString("BOLLINGER_BANDWIDTH_LABEL", resourceCulture);
            }
        }
        
        public static string BOLLINGER_PERCENT_LABEL {
            get {
                return ResourceManager.GetString("BOLLINGER_PERCENT_LABEL", resourceCulture);
            }
        }
        
        public static string BUTTON_ADD {
            get {
                return ResourceManager.GetString("BUTTON_ADD", resourceCulture);
            }
        }
        
        public static string BUTTON_APPLY {
            get {
                return ResourceManager.GetString("BUTTON_APPLY", resourceCulture);
            }
        }
        
        public static string BUTTON_APPLY_HOTKEY {
            get {
                return ResourceManager.GetString("BUTTON_APPLY_HOTKEY", resourceCulture);
            }
        }
        
        public static string BUTTON_APPLY_WPF {
            get {
                return ResourceManager.GetString("BUTTON_APPLY_WPF", resourceCulture);
            }
        }
        
        public static string BUTTON_CANCEL {
            get {
                return ResourceManager.GetString("BUTTON_CANCEL", resourceCulture);
            }
        }
        
        public static string BUTTON_CANCEL_HOTKEY {
            get {
                return ResourceManager.GetString("BUTTON_CANCEL_HOTKEY", resourceCulture);
            }
        }
        
        public static string BUTTON_CLOSE {
            get {
                return ResourceManager.GetString("BUTTON_CLOSE", resourceCulture);
            }
        }
        
        public static string BUTTON_CLOSE_HOTKEY {
            get {
                return ResourceManager.GetString("BUTTON_CLOSE_HOTKEY", resourceCulture);
            }
        }
        
        public static string BUTTON_CLOSE_WPF {
            get {
                return ResourceManager.GetString("BUTTON_CLOSE_WPF", resourceCulture);
            }
        }
        
        public static string BUTTON_DEFINE_SETTINGS {
            get {
                return ResourceManager.GetString("BUTTON_DEFINE_SETTINGS", resourceCulture);
            }
        }
        
        public static string BUTTON_EXCLUDE {
            get {
                return ResourceManager.GetString("BUTTON_EXCLUDE", resourceCulture);
            }
        }
        
        public static string BUTTON_EXCLUDE_ALL {
            get {
                return ResourceManager.GetString("BUTTON_EXCLUDE_ALL", resourceCulture);
            }
        }
        
        public static string BUTTON_HELP {
            get {
                return ResourceManager.GetString("BUTTON_HELP", resourceCulture);
            }
        }
        
        public static string BUTTON_HELP_HOTKEY {
            get {
                return ResourceManager.GetString("BUTTON_HELP_HOTKEY", resourceCulture);
            }
        }
        
        public static string BUTTON_HELP_WPF {
            get {
                return ResourceManager.GetString("BUTTON_HELP_WPF", resourceCulture);
            }
        }
        
        public static string BUTTON_INSERT {
            get {
                return ResourceManager.GetString("BUTTON_INSERT", resourceCulture);
            }
        }
        
        public static string BUTTON_NO_HOTKEY {
            get {
                return ResourceManager.GetString("BUTTON_NO_HOTKEY", resourceCulture);
            }
        }
        
        public static string BUTTON_OK {
            get {
                return ResourceManager.GetString("BUTTON_OK", resourceCulture);
            }
        }
    }
}
