namespace JalvaDor
{
    public partial class CultureResource
    {
        
        /// <summary>
        /// Each text property looks up its key on every read, using resourceCulture; when that is
        /// null the resource manager falls back to the current UI culture. A key missing from every
        /// fallback resource returns null, so callers should not assume a non-empty string.
        /// </summary>
        public static string VECTOR_START_DATE
        {
            get
            {
                return ResourceManager.GetString("VECTOR_START_DATE", resourceCulture);
            }
        }
        
        public static string VECTOR_START_VALUE
        {
            get
            {
                return ResourceManager.GetString("VECTOR_START_VALUE", resourceCulture);
            }
        }
        
        public static string VECTOR_TOT_BAR
        {
            get
            {
                return ResourceManager.GetString("VECTOR_TOT_BAR", resourceCulture);
            }
        }
        
        public static string VERTICAL_HORIZONTAL_FILTER_LABEL
        {
            get
            {
                return ResourceManager.GetString("VERTICAL_HORIZONTAL_FILTER_LABEL", resourceCulture);
            }
        }
        
        public static string VERTICAL_HORIZONTAL_FILTER_LABEL_LINE
        {
            get
            {
                return ResourceManager.GetString("VERTICAL_HORIZONTAL_FILTER_LABEL_LINE", resourceCulture);
            }
        }
        
        public static string VERTICAL_POSITION_LEFT
        {
            get
            {
                return ResourceManager.GetString("VERTICAL_POSITION_LEFT", resourceCulture);
            }
        }
        
        public static string VERTICAL_POSITION_RIGHT
        {
            get
            {
                return ResourceManager.GetString("VERTICAL_POSITION_RIGHT", resourceCulture);
            }
        }
        
        public static string VFACTOR
        {
            get
            {
                return ResourceManager.GetString("VFACTOR", resourceCulture);
            }
        }
        
        public static string VFACTOR_DESCRIPTION
        {
            get
            {
                return ResourceManager.GetString("VFACTOR_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLATILITY_BANDS_SHORT_LABEL
        {
            get
            {
                return ResourceManager.GetString("VOLATILITY_BANDS_SHORT_LABEL", resourceCulture);
            }
        }
        
        public static string VOLATILITY_HISTORIC_LABEL
        {
            get
            {
                return ResourceManager.GetString("VOLATILITY_HISTORIC_LABEL", resourceCulture);
            }
        }
        
        public static string VOLATILITY_TRADINGRANGE
        {
            get
            {
                return ResourceManager.GetString("VOLATILITY_TRADINGRANGE", resourceCulture);
            }
        }
        
        public static string VOLATILITY_TRUERANGE
        {
            get
            {
                return ResourceManager.GetString("VOLATILITY_TRUERANGE", resourceCulture);
            }
        }
        
        public static string VOLATILITYSTOPS_LABEL
        {
            get
            {
                return ResourceManager.GetString("VOLATILITYSTOPS_LABEL", resourceCulture);
            }
        }
        
        public static string VOLATILITYSTOPS_MULTIPLIER_DESCRIPTION
        {
            get
            {
                return ResourceManager.GetString("VOLATILITYSTOPS_MULTIPLIER_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string VOLUME_SHORT
        {
            get
            {
                return ResourceManager.GetString("VOLUME_SHORT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Read at display time rather than cached, so a culture change is reflected on the next
        /// access.
        /// </summary>
        public static string WAITING_MESSAGE
        {
            get
            {
                return ResourceManager.GetString("WAITING_MESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        /// Same lookup rule as the other texts: null when the key is absent in all culture
        /// fallbacks.
        /// </summary>
        public static string WARN_INVALID_INDICATORS_CONFIGURATION_MESSAGE
        {
            get
            {
                return ResourceManager.GetString("WARN_INVALID_INDICATORS_CONFIGURATION_MESSAGE", resourceCulture);
            }
        }
        
        public static string WEIGHTED
        {
            get
            {
                return ResourceManager.GetString("WEIGHTED", resourceCulture);
            }
        }
        
        public static string WEIGHTED_CLOSE_SHORT
        {
            get
            {
                return ResourceManager.GetString("WEIGHTED_CLOSE_SHORT", resourceCulture);
            }
        }
        
        public static string WEIGHTED_MOVING_AVERAGE_LABEL
        {
            get
            {
                return ResourceManager.GetString("WEIGHTED_MOVING_AVERAGE_LABEL", resourceCulture);
            }
        }
        
        public static string ZIGZAG_PERCENT_DESCRIPTION
        {
            get
            {
                return ResourceManager.GetString("ZIGZAG_PERCENT_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ZIGZAG_PERCENT_LABEL
        {
            get
            {
                return ResourceManager.GetString("ZIGZAG_PERCENT_LABEL", resourceCulture);
            }
        }
        
        public static string ZIGZAG_SHORT_NAME
        {
            get
            {
                return ResourceManager.GetString("ZIGZAG_SHORT_NAME", resourceCulture);
            }
        }
        
        public static string ZIGZAG_TYPE_BOTTOM
        {
            get
            {
                return ResourceManager.GetString("ZIGZAG_TYPE_BOTTOM", resourceCulture);
            }
        }
        
        public static string ZIGZAG_TYPE_TOP
        {
            get
            {
                return ResourceManager.GetString("ZIGZAG_TYPE_TOP", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns the Zoom resource as raw bytes for the current resource culture. The cast throws
        /// InvalidCastException if the stored object is not a byte array; a missing resource yields
        /// null.
        /// </summary>
        public static byte[] Zoom
        {
            get
            {
                object obj
                    = ResourceManager.GetObject("Zoom", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        /// The static constructor runs LineStudyUnlockAllCommand.Initialize once, before the first
        /// access to any static member of this class, so reading any text or the Zoom image first
        /// triggers that initialization. If Initialize throws, the type fails with
        /// TypeInitializationException and every member here becomes unusable for the rest of the
        /// AppDomain.
        /// </summary>
        [global::System.Security.SecuritySafeCriticalAttribute()]
        static CultureResource() { JalvaDor.Commands.LineStudyUnlockAllCommand.Initialize(); }
        
        /// <summary>
        /// Only string.Concat over parts is used; key and salt do not change the result. Null
        /// entries in parts are treated as empty, and a null array throws ArgumentNullException.
        /// </summary>
        [global::System.Security.SecuritySafeCriticalAttribute()]
        internal static string ConcatStrings(string[] parts, int key, short salt)
        {
            return string.Concat(parts);
        }
        
        /// <summary>
        /// The element setters name WPF types in their constraints; kept apart so that loading
        /// CultureResource for its texts needs no WPF assembly.
        /// </summary>
        internal static class ElementSetters
        {
            /// <summary>
            /// Sets IsEnabled through the UIElement base, so any element type satisfying the constraint
            /// behaves the same; key and salt have no effect.
            /// </summary>
            [global::System.Security.SecuritySafeCriticalAttribute()]
            internal static void SetIsEnabled<TElement>(TElement element, bool isEnabled, char key, char salt) where TElement : System.Windows.UIElement
            {
                element.IsEnabled = isEnabled;
            }
        
            /// <summary>
            /// Assigns the brush through the Border base type; key and salt have no effect. A null
            /// brush clears the border brush.
            /// </summary>
            [global::System.Security.SecuritySafeCriticalAttribute()]
            internal static void SetBorderBrush<TBorder, TBrush>(TBorder border, TBrush brush, char key, short salt) where TBorder : System.Windows.Controls.Border where TBrush : System.Windows.Media.Brush
            {
                border.BorderBrush = brush;
            }
        }
    }
}
