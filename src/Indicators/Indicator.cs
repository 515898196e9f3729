using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace JalvaDor.Indicators
{
    /// <summary>
    /// A study: a series of a panel that <see cref="TrueAction"/> calculates from the chart's series,
    /// with the parameters its type registers (StockChartX_IndicatorsParameters) and the extra lines
    /// of its twins. The parts beside this file hold the parameters, the calculation, the twins, the
    /// moving average over the study, its max/min lines and its errors.
    /// </summary>
    [Register(true)]
    public abstract partial class Indicator : Series
    {
        private bool _hasError;
        private string _errorMessage = string.Empty;
        private IDataPaint _indicatorDataPaint;

        protected Indicator(string name, ChartPanel panel, string visibleName = null)
            : base(name, SeriesTypeEnum.stLineChart, SeriesTypeOHLC.Unknown, panel)
        {
            VisibleName = visibleName ?? name;
            IndicatorType type;
            IndicatorUtils.TryGetIndicatorType(GetType(), out type);
            IndicatorType = type;
            LabelVisible = true;
            LabelParamsEnabled = true;
        }

        /// <summary>
        /// How a study's error is reported.
        /// </summary>
        public enum IndicatorErrorType
        {
            ShowErrorMessage
        }

        #region Labels

        public string VisibleName { get; set; }

        /// <summary>
        /// The study's name in the table of values; its visible name when not set.
        /// </summary>
        public string VisibleTableName { get; set; }

        public virtual string LabelForTable
        {
            get { return VisibleTableName ?? VisibleName; }
        }

        /// <summary>
        /// The study's label in its panel's row: its visible name and, while
        /// <see cref="LabelParamsEnabled"/>, the values of the parameters shown in labels, each
        /// followed by its separator.
        /// </summary>
        public virtual string LabelForPanel
        {
            get
            {
                var shown = Enumerable.Range(0, IndicatorParams.Count).Where(i => IndicatorParams[i].ShowInLabel && _parameterValues[i] != null).ToList();
                if (!LabelParamsEnabled || shown.Count == 0)
                {
                    return VisibleName;
                }

                var text = string.Empty;
                for (var k = 0; k < shown.Count; k++)
                {
                    var parameter = IndicatorParams[shown[k]];
                    text += (k == 0 ? string.Empty : IndicatorParams[shown[k - 1]].LabelSeparator) + parameter.GetLabelText(_parameterValues[shown[k]]);
                }

                return string.Format("{0} ({1})", VisibleName, text);
            }
        }

        /// <summary>
        /// The study's name in formulas: its type's name.
        /// </summary>
        public virtual string IndicatorRawName
        {
            get { return IndicatorType.ToString(); }
        }

        /// <summary>
        /// Whether the study's label shows in its panel's row; a twin forced visible shows beside its
        /// parent's label (PanelsToolBar.SetToolbarIndicators).
        /// </summary>
        public bool LabelVisible { get; set; }

        public bool ForceLabelVisible { get; set; }

        public bool LabelParamsEnabled { get; set; }

        /// <summary>
        /// Whether a twin's label takes its parent's name in front.
        /// </summary>
        public bool LabelParentEnabled { get; set; }

        /// <summary>
        /// The order of the study's label among its panel's labels.
        /// </summary>
        public int InternalOrder { get; set; }

        /// <summary>
        /// A short reading the study shows in its panel's toolbar (PanelsToolBar.SetToobarEventsStudy),
        /// in <see cref="MeterTitleForeground"/> or else its stroke colour.
        /// </summary>
        public string MeterTitleArea { get; set; }

        public Brush MeterTitleForeground { get; set; }

        #endregion

        #region State

        public IndicatorType IndicatorType { get; protected set; }

        /// <summary>
        /// True while the study is configured but not yet on its panel.
        /// </summary>
        public bool ToBeAdded { get; set; }

        /// <summary>
        /// The visibility the study goes back to when it is shown again.
        /// </summary>
        public SeriesVisibility SeriesVisibilityState { get; set; } = SeriesVisibility.All;

        /// <summary>
        /// Set once a calculation has put the study's values up to the last record
        /// (<see cref="PostCalculate"/>), so the next one may update the last records only.
        /// </summary>
        public bool Calculated { get; set; }

        /// <summary>
        /// Whether the study may be calculated; false while the chart is frozen.
        /// </summary>
        public bool CalculationReady { get; set; } = true;

        /// <summary>
        /// The study is calculated over all the records, not only those after its periods.
        /// </summary>
        public bool IgnoreNumberOfPeriods { get; set; }

        public bool IsFrozen
        {
            get { return ChartX != null && ChartX.IsFrozen; }
        }

        /// <summary>
        /// The drawing of the study's line (its line parameter's), under the name its twins copy.
        /// </summary>
        internal SeriesTypeEnum _seriesType
        {
            get { return SeriesType; }
            set { SeriesType = value; }
        }

        public override IDataPaint DataPaint
        {
            get { return _indicatorDataPaint ?? (_indicatorDataPaint = new IndicatorDataPaint(this)); }
        }

        /// <summary>
        /// The records of values the study holds.
        /// </summary>
        public override int RecordCount
        {
            get { return base.RecordCount; }
        }

        /// <summary>
        /// Shows the study, back in the places <see cref="SeriesVisibilityState"/> keeps, or hides
        /// it from all of them; its last value's mark on the price scale follows.
        /// </summary>
        public virtual void ShowHide(bool visible)
        {
            if (!visible && SeriesVisibility != SeriesVisibility.Hidden)
            {
                SeriesVisibilityState = SeriesVisibility;
            }

            SeriesVisibility = visible ? SeriesVisibilityState : SeriesVisibility.Hidden;
            if (!visible && Panel != null)
            {
                RemovePaint();
            }

            ApplyLastClose();
        }

        #endregion

        #region Errors

        public virtual bool HasError
        {
            get { return _hasError; }
        }

        public virtual string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }

        /// <summary>
        /// Puts the study in error with <paramref name="message"/>; its label shows it
        /// (PanelsToolBar.SetToolbarIndicators).
        /// </summary>
        protected void ProcessError(string message, IndicatorErrorType errorType)
        {
            _hasError = true;
            ErrorMessage = message;
        }

        protected void ClearError()
        {
            _hasError = false;
            ErrorMessage = string.Empty;
        }

        protected void SetErrorMessage(string message)
        {
            ProcessError(message, IndicatorErrorType.ShowErrorMessage);
        }

        protected void ResetErrorMessage()
        {
            ClearError();
        }

        #endregion

        #region Life

        /// <summary>
        /// Drops what the last calculation left, so the next one starts over.
        /// </summary>
        public virtual void Reset()
        {
            Clear();
            Calculated = false;
        }

        /// <summary>
        /// Drops the study's values; the calculation starts again at the first record.
        /// </summary>
        internal virtual void Clear()
        {
            ClearValues();
            MainIndex = 0;
        }

        /// <summary>
        /// Stops what the study follows outside its panel (another symbol's data).
        /// </summary>
        internal virtual void UnSubscribe()
        {
        }

        /// <summary>
        /// Lets go of what the study holds when it leaves the chart.
        /// </summary>
        protected virtual void OnDispose()
        {
        }

        internal void Dispose()
        {
            UnSubscribe();
            OnDispose();
        }

        #endregion
    }
}
