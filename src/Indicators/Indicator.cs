using System.Windows.Media;

namespace JalvaDor.Indicators
{
    /// <summary>
    /// A study: a series of a panel that <see cref="TrueAction"/> calculates from the chart's series.
    /// </summary>
    public abstract partial class Indicator : Series
    {
        protected Indicator(string name, ChartPanel panel, string visibleName = null)
            : base(name, SeriesTypeEnum.stIndicator, SeriesTypeOHLC.Unknown, panel)
        {
            VisibleName = visibleName ?? name;
        }

        /// <summary>
        /// How a study's error is reported.
        /// </summary>
        public enum IndicatorErrorType
        {
            ShowErrorMessage
        }

        public string VisibleName { get; set; }

        public virtual string LabelForTable
        {
            get { return VisibleName; }
        }

        /// <summary>
        /// The study whose extra line this one is; null for a study's own line.
        /// </summary>
        public Indicator TwinsParentIndicator { get; set; }

        /// <summary>
        /// A short reading the study shows in its panel's toolbar (PanelsToolBar.SetToobarEventsStudy),
        /// in <see cref="MeterTitleForeground"/> or else its stroke colour.
        /// </summary>
        public string MeterTitleArea { get; set; }

        public Brush MeterTitleForeground { get; set; }

        /// <summary>
        /// True while the study is configured but not yet on its panel.
        /// </summary>
        public bool ToBeAdded { get; set; }

        /// <summary>
        /// Drops what the last calculation left, so the next one starts over.
        /// </summary>
        public virtual void Reset()
        {
            ClearValues();
        }

        /// <summary>
        /// Calculates the study's values from its sources; false when it could not.
        /// </summary>
        protected abstract bool TrueAction();

        internal bool Calculate()
        {
            return TrueAction();
        }
    }
}
