namespace JalvaDor
{
    /// <summary>
    /// defines constants for Column positions in Grids
    /// </summary>
    public static class PanelColumnDefinitions
    {
        /// <summary>
        /// left Y-Axis
        /// </summary>
        public const int LeftYAxis = 0;

        /// <summary>
        /// main (center) column
        /// which contains all graphical data
        /// </summary>
        public const int RootCanvas = 1;
        /// <summary>
        /// right Y-Axis
        /// </summary>
        public const int RightYAxis = 2;
    }
}
