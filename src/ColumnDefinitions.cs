namespace JalvaDor
{
    /// <summary>
    /// defines constants for Column positions in Grids
    /// </summary>
    public static class ColumnDefinitions
    {
        /// <summary>
        /// right Y-Axis
        /// </summary>
        public const int YAxisRight = 0;
        /// <summary>
        /// main (center) column
        /// which contains all graphical data
        /// </summary>
        public const int Main = 1;
        /// <summary>
        /// left Y-Axis
        /// </summary>
        public const int YAxisLeft = 2;
    }
}
