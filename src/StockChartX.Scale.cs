namespace JalvaDor
{
    public partial class StockChartX
    {
        /// <summary>
        /// The kind of the main panel's price scale (the saved chart's ScalingType): linear,
        /// logarithmic or positive logarithmic; the studies' panels stay linear.
        /// </summary>
        public ScalingTypeEnum ScalingType
        {
            get { return GetMainPanel().ScalingType; }
            set
            {
                GetMainPanel().ScalingType = value;
                Update(true);
            }
        }
    }
}
