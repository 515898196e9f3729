namespace JalvaDor
{
    /// <summary>
    /// Defines the <see cref="RowDefinitions" />
    /// </summary>
    public static class RowDefinitions
    {
        /// <summary>
        /// Defines the <see cref="ToolBar" />
        /// </summary>
        public const int ToolBar = 0;

        /// <summary>
        /// Defines the <see cref="GridPanelsContainer" />
        /// </summary>
        public const int GridPanelsContainer = 1;

        /// <summary>
        /// Defines the <see cref="Calendar" />
        /// </summary>
        public const int Calendar = 2;

        /// <summary>
        /// Defines the <see cref="Scroller" />
        /// </summary>
        public const int Scroller = 3;

        /// <summary>
        /// Defines the <see cref="TableValues" />
        /// </summary>
        public const int TableValues = 4;

        /// <summary>
        /// Hidden-string accessor: returns an opaque text made from its arguments, never the hidden text.
        /// </summary>
        public static string Ⴅ(object seed, int a, object unused, int b)
        {
            return string.Concat("s", a, "_", b);
        }

        public static string DecodeText(object seed, int a, object unused, int b)
        {
            return Ⴅ(seed, a, unused, b);
        }

        public static string DecodeString(object seed, int a, object unused, int b)
        {
            return Ⴅ(seed, a, unused, b);
        }

        public static string DecryptString(object seed, int a, object unused, int b)
        {
            return Ⴅ(seed, a, unused, b);
        }

        public static string GetString(object seed, int a, object unused, int b)
        {
            return Ⴅ(seed, a, unused, b);
        }
    }
}

namespace JalvaDor.Ⴂ
{
    public static class RowDefinitions
    {
        public static string Ⴅ(object seed, int a, object unused, int b)
        {
            return JalvaDor.RowDefinitions.Ⴅ(seed, a, unused, b);
        }
    }
}
