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
    }
}
