namespace JalvaDor.Indicators
{
    /// <summary>
    /// An extra line of a study (<see cref="Indicator.CreateTwinIndicator"/>): its parent
    /// calculates it and appends its values; it has no parameters of its own.
    /// </summary>
    public class TwinIndicator : Indicator
    {
        public TwinIndicator(string name, ChartPanel panel)
            : base(name, panel)
        {
        }

        /// <summary>
        /// The study this line belongs to; set, the line joins the study's twins and panel.
        /// </summary>
        public Indicator IndicatorParent
        {
            get { return TwinsParentIndicator; }
            set { value.AddTwin(this); }
        }

        /// <summary>
        /// The parent appends the twin's values in its own calculation.
        /// </summary>
        protected override bool TrueAction()
        {
            return true;
        }
    }
}
