namespace JalvaDor
{
    /// <summary>
    /// The layers of a chart panel, from the back to the front.
    /// </summary>
    public static class ZIndexConstants
    {
        /// <summary>
        /// Higher values are drawn in front. The steps of 10 leave room to place a layer between
        /// two neighbours without renumbering.
        /// </summary>
        public const int SymbolWatermark = 0;
        public const int FillArea = 10;
        public const int Series = 20;
        public const int PriceStyles1 = 30;
        public const int GridLast = 40;
        public const int Markers = 50;
        public const int LineStudies = 60;
        public const int LineStudies1 = 70;
        public const int LineStudiesFigures = 80;
        public const int IndicatorLabelScaleMarkers = 90;
        public const int MainLabelScaleMarkers = 100;
        public const int CrossHairs = 110;
        public const int OverlayLabels = 120;
        public const int ToolBarLabels = 130;
        public const int ToolBarMeterTitleArea = 140;
        public const int SymbolWatermarkOverlay = 150;
    }
}
