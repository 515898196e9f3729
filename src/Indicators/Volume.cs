/*
 * Charts a volume-type series of the main instrument as an indicator in its own panel, with an
 * optional moving average over it. OnConfigChanged chooses the source series from the instrument
 * class (commodity or equity parameter) and sets or clears the error state. It then rebuilds the
 * moving average and the label. TrueAction reads that choice and the error flag, copies source
 * values into this series incrementally using _currentIndex as a resume point, and then feeds the
 * non-null values to the moving average. Reset sets _currentIndex back to -1 so the next
 * TrueAction rebuilds everything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JalvaDor.Indicators;
using System.Windows.Input;
using System.Windows.Controls;
using JalvaDor;
using JalvaDor.LineStudies;
using System.Windows;
using JalvaDor.Indicators.Parameters;
using System.Drawing.Design;
using JalvaDor.PriceStyles;
using JalvaDor.PaintObjects;
using System.ComponentModel;

using JalvaDor.Extensions;
using JalvaDor.Framework;

namespace JalvaDor.Indicators
{
    [ShortCut(Key.Q, ModifierKeys.Control, "Ctrl+Q")]
    public class Volume : Indicator
    {
        #region ::: Private Members :::
        internal const string LABEL_QUANTITY = "QTT";
        internal const string LABEL_VOLUME = "VOL$";
        internal const string LABEL_TRADE_COUNT = "NEG";
        internal const string LABEL_TRADED_CONTRACTS = "CNG";
        internal const string LABEL_OPEN_INTEREST = "CAB";

        internal const string LABEL_INVALID_VOLUME = "VOL";

        /// <summary>
        /// Next source index to copy; -1 means the series and its moving average must be cleared
        /// and rebuilt from index 0.
        /// </summary>
        private int _currentIndex = -1;

        /// <summary>
        /// Name of seriesto use as a volume
        /// </summary>
        private SeriesTypeOHLC _volumeSeriesName;

        private bool _dataAccessError;

        #endregion

        #region ::: Public Properties :::

        public static IEnumerable<SeriesTypeOHLC> CommoditiesVolumeFields { get; set; }
        public static IEnumerable<SeriesTypeOHLC> EquitiesVolumeFields { get; set; }

        public override bool HasError
        {
            get { return _dataAccessError; }
        }

        /// <summary>
        /// Error description
        /// </summary>
        private string _errorMessage = string.Empty;
        public override string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                // A value is stored only when it agrees with _dataAccessError: non-empty while the
                // flag is set, empty while it is clear. Otherwise the call is ignored, which is
                // why SetError and ResetError change the flag before assigning.
                if (_dataAccessError == string.IsNullOrEmpty(value))
                    return;

                _errorMessage = value;
            }
        }

        #endregion

        #region ::: Constructors :::

        static Volume()
        {
            CommoditiesVolumeFields = new List<SeriesTypeOHLC>();
            EquitiesVolumeFields = new List<SeriesTypeOHLC>();
        }

        public Volume(string name, ChartPanel chartPanel)
            : base(name, chartPanel,
            CultureResource.MENU_STUDIES_VOLUME)
        {
            // The panel shows quantities on a scale anchored at zero that resizes only for a new
            // maximum, so bars keep a common baseline.
            if (null != chartPanel)
            {
                chartPanel.DisplayFormatType = SeriesDisplayFormatType.Quantity;
                chartPanel.ScaleConfig = new ScaleConfig();
                chartPanel.ScaleConfig.LabelMode = LabelMode.Auto;
                chartPanel.ScaleConfig.ResizeScaleMode = ResizeScaleMode.MaxValueOnly;
                chartPanel.ScaleConfig.StartFromZero = true;
            }

            ShowValueMarker = true;
            CanShowColorIndicatorOnLastValueMarker = true;

            Init();
        }

        #endregion


        #region ::: Public Functions :::

        public override void Reset()
        {
            _currentIndex = -1;
        }

        public override void OnConfigChanged()
        {
            base.OnConfigChanged();
            Panel.Chart.GetMainPanel();

            LineConfig lineParam = GetParameterValue(ParameterType.ptIndicatorLine) as LineConfig;
            if (lineParam != null)
                LineParams = lineParam;

            // Only Commodity and Equity have a source parameter; any other class gets Unknown plus
            // an error, so TrueAction draws nothing and the label falls back to "VOL".
            switch (GetMainInstrumentClass())
            {
                case InstrumentClass.Commodity:
                    _volumeSeriesName = Parse.ToEnum<SeriesTypeOHLC>(GetParameterValue(ParameterType.ptSourceSerieVolumeForCommodity));
                    ResetError();
                    break;
                case InstrumentClass.Equity:
                    _volumeSeriesName = Parse.ToEnum<SeriesTypeOHLC>(GetParameterValue(ParameterType.ptSourceSerieVolumeForEquity));
                    ResetError();
                    break;
                default:
                    _volumeSeriesName = SeriesTypeOHLC.Unknown;
                    SetError(CultureResource.INDICATOR_INVALID_SOURCE_VOLUME_SERIES);
                    break;
            }

            // The moving average is removed and re-inserted so it picks up parameters that may
            // have changed with this configuration.
            RemoveMovingAverageIndicator();

            GetMovingAverageIndicatorParameters(string.Empty);
            InsertMovingAverageIndicator(0);

            VisibleName = GetVolumeLabel();
        }

        protected override bool TrueAction()
        {
            // With no records or an unresolved source there is nothing to draw, so any stale table
            // column is removed.
            if (ChartX.RecordCount == 0 || _dataAccessError)
            {
                RemoveTableColumn();
                return false;
            }

            ISeriesDataAccess source = GetSourceSeries(_volumeSeriesName);
            if (null == source)
            {
                ProcessError(string.Format("Could not process indicator '{0}'", FullName), IndicatorErrorType.ShowErrorMessage);
                return false;
            }

            DateTime? lastDate;

            if (_currentIndex == -1)
            {
                _currentIndex = 0;
                Clear();
                ResetMovingAverageIndicator();
            }

            // lastIndex is a record count, not an index: with LastValidIndex 99 it is 100 and the
            // loop covers indexes up to 99.
            int lastIndex = ChartX.LastValidIndex + 1;

            if (_currentIndex > lastIndex)
                _currentIndex = lastIndex;

            // True when earlier calls already reached the end and data exists. Only the last bar
            // is then recomputed, to pick up its changing value. Example: _currentIndex 100,
            // lastIndex 100 gives true and _currentIndex 99, so one value is re-appended. If
            // _currentIndex is 40 instead, it stays false and bars 40 to 99 are appended.
            bool validSource = _currentIndex >= lastIndex && lastIndex > 0;

            if (validSource)
                _currentIndex = lastIndex - 1;

            while (_currentIndex < lastIndex)
            {
                lastDate = (source).GetTimeStamp(_currentIndex);

                // A missing timestamp skips the bar but still advances the index, so the loop
                // always ends at lastIndex.
                if (lastDate != null) // Check is necessary when source is delete
                    AppendValue(lastDate, source.GetValue(lastDate.Value), false);

                _currentIndex++;
            }

            if ((source).RecordCount > 0)
            {
                // The moving average sees only the non-null values of this series. It is told
                // through validSource whether this pass only updates the last bar.
                NotNullSeriesDataAccess items = new NotNullSeriesDataAccess(this);
                CalculateMovingAverageIndicator(Name, items.NotNullValues.ToList(), validSource);

                if (MovingAverageIndicatorIsVisible)
                {
                    int movingAverageCurrentIndex = 0;

                    // This mirrors the main loop: a last-bar update appends just the final average
                    // value, otherwise every value is appended from the start.
                    if (validSource)
                        movingAverageCurrentIndex = items.RecordCount - 1;

                    while (movingAverageCurrentIndex < items.RecordCount)
                    {
                        AppendMovingAverageValue(items, movingAverageCurrentIndex);
                        movingAverageCurrentIndex++;
                    }
                }
            }

            return _calculateResult = PostCalculate();
        }

        internal override void Clear()
        {
            base.Clear();
        }

        internal static void RegisterParams(Type indicatorCLRType)
        {
            // Registers the equity and commodity source-series choices, a line setting limited to
            // histogram or up/down histogram drawing, and an additional moving average whose Shift
            // property is hidden.
            StockChartX_IndicatorsParameters.RegisterIndicatorParameters(indicatorCLRType, CultureResource.MENU_STUDIES_VOLUME, new List<IndicatorParameter>
            {
                IndicatorParameterFactory.CreateVolumeForEquity(),
                IndicatorParameterFactory.CreateVolumeForCommodity(),

                new IndicatorParameter
                {
                    Name = CultureResource.MENU_STUDIES_VOLUME,
                    ParameterType = ParameterType.ptIndicatorLine,
                    DefaultValue = new LineConfig(),
                    ValueType = typeof(LineConfig),
                    OwnerName = String.Empty,
                    LineConfigDrawingValidator = ValidationRuleFactory.EnumList(SeriesTypeEnum.stHistogram, SeriesTypeEnum.stHistogramUpDown),
                    TwinParameter = false
                },
                
                MovingAverageParameterFactory.CreateAddictionalMovingAverage(MovingAverageType.None, 3, null, 2, 500, LinePattern.Solid,
                    PriceStyleParams.MovingAverageLineColor,
                    PriceStyleParams.MovingAverageText,
                    null, null,
                    MovingAverageParameterFactory.HiddenProperties.Shift,
                    PriceStyleParams.ConvertToChartId
                )
            });
        }

        #endregion

        #region ::: Overrides :::
            
        /// <summary>
        /// Hides the indicator and drops its table columns; the flag is set before the message so
        /// the ErrorMessage setter accepts the non-empty text.
        /// </summary>
        private void SetError(string error)
        {
            _dataAccessError = true;
            ErrorMessage = error;
            RemoveTableColumn();
            ShowHide(false);
        }

        private void ResetError()
        {
            _dataAccessError = false;
            ErrorMessage = string.Empty;
            ShowHide(StrokePattern != LinePattern.None);
        }

        private void RemoveTableColumn()
        {
            // This only runs when a panel exists. It removes this indicator's table column, plus
            // the moving average's column when that average is visible, then refreshes the panel
            // labels and redraws.
            if (null != _chartPanel)
            {
                ChartX.RemoveTableValuesColumn(FullName);

                if (MovingAverageIndicatorIsVisible && MovingAverageIndicador != null)
                    ChartX.RemoveTableValuesColumn(MovingAverageIndicador.FullName);

                ChartX.UpdatePanelLabels(_chartPanel);
                ChartX.Update(true);
            }
        }

        /// <summary>
        /// Maps the chosen source series to its short display label. Unknown and any unlisted
        /// series type get LABEL_INVALID_VOLUME.
        /// </summary>
        private string GetVolumeLabel()
        {
            string label;
            switch (_volumeSeriesName)
            {
                case (SeriesTypeOHLC.Volume):
                    label = LABEL_VOLUME;
                    break;
                case (SeriesTypeOHLC.Quantity):
                    label = LABEL_QUANTITY;
                    break;
                case (SeriesTypeOHLC.TradeCount):
                    label = LABEL_TRADE_COUNT;
                    break;
                case (SeriesTypeOHLC.TradedContracts):
                    label = LABEL_TRADED_CONTRACTS;
                    break;
                case (SeriesTypeOHLC.OpenInterest):
                    label = LABEL_OPEN_INTEREST;
                    break;
                default:
                    label = LABEL_INVALID_VOLUME;
                    break;
            }

            return label;
        }

        #endregion
    }
}
