/*
 * Computes and draws the Chaikin accumulation/distribution line. A money-flow multiplier built
 * from the close, low and high series feeds a money-flow volume series that also reads the
 * configured volume source. Each plotted bar is that volume plus the value obtained for the bar
 * before it. On a configuration change the volume source and label are reread and the optional
 * moving average over the line is rebuilt. The first pass (MainIndex 0) calls Calculate on both
 * helpers and later passes call Update; Reset zeroes the helpers and the moving-average position
 * so the next pass starts from the beginning.
 */
namespace JalvaDor.Indicators
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;
    using ChaikinMoneyFlowMultiplierFs = JalvaDor.CalculatingAlgorithms.Indicators.ChaikinMoneyFlowMultiplier;
    using ChaikinMoneyFlowVolumeFs = JalvaDor.CalculatingAlgorithms.Indicators.ChaikinMoneyFlowVolume;
    using Interfaces;
    using Parameters;

    /// <summary>
    /// Chaikin A/D. 
    /// </summary>
    [ShortCut(Key.K, ModifierKeys.Control | ModifierKeys.Shift, "Ctrl+Shift+K")]
    public partial class ChaikinAD : Indicator
    {
        /// <summary>
        /// Chained helpers: the multiplier is the input of the volume helper, so it is always set
        /// up and advanced first.
        /// </summary>
        private ChaikinMoneyFlowMultiplierFs _chaikinMoneyFlowMultiplier;
        private ChaikinMoneyFlowVolumeFs _chaikinMoneyFlowVolume;
        private SeriesTypeOHLC _volumeSource;
        private ISeriesDataAccess _volumeSeries;
        /// <summary>
        /// Next record of the non-null line to feed into the moving average; it is left one step
        /// back after each pass.
        /// </summary>
        private int _movingAverageIndex;

        public ChaikinAD(string name, ChartPanel chartPanel) : base(name, chartPanel, CultureResource.MENU_STUDIES_CHAIKIN_AD)
        {
            _movingAverageIndex = 0;
            _chaikinMoneyFlowMultiplier = new ChaikinMoneyFlowMultiplierFs();
            _chaikinMoneyFlowVolume = new ChaikinMoneyFlowVolumeFs();

            // The panel is null-checked before its values are set to display as quantities.
            if (chartPanel != null) chartPanel.DisplayFormatType = SeriesDisplayFormatType.Quantity;
            InternalOrder = 0;

            Init();
        }
        public override void OnConfigChanged()
        {
            base.OnConfigChanged();

            object lineParamObject = GetParameterValue(ParameterType.ChaikinAD);
            var lineConfig = lineParamObject as LineConfig;
            var indLabelObject = GetParameterValue(ParameterType.ptIndicatorLabel);
            string indLabel = indLabelObject as string;

            // When this returns Unknown, the visible name keeps only the label and gets no short
            // volume-source suffix.
            _volumeSource = GetVolumeSourceForMainInstrumentClass();

            Panel.ScaleConfig = DefaultScaleConfig;
            LineParams = lineConfig;
            VisibleName = indLabel;
            if (_volumeSource != SeriesTypeOHLC.Unknown)
            {
                VisibleName = VisibleName + "  " + _volumeSource.ToShortName();
            }

            //Moving Average
            RemoveMovingAverageIndicator();
            GetMovingAverageIndicatorParameters(CultureResource.MENU_STUDIES_CHAIKIN_AD);
            InsertMovingAverageIndicator(1);
        }

        public override void Reset()
        {
            base.Reset();

            ResetMovingAverageIndicator();

            _chaikinMoneyFlowMultiplier.Reset();
            _chaikinMoneyFlowVolume.Reset();

            // With this at 0, the next DrawMovingAverage passes false as its third argument and
            // appends again from the first record.
            _movingAverageIndex = 0;
        }

        protected override bool TrueAction()
        {
            // An empty chart or an existing error returns false without touching the helpers.
            if (ChartX.RecordCount == 0) return false;
            if (HasError) return false;

            return ProcessCalculation();
        }

        internal override void Clear()
        {
            base.Clear();

            _chaikinMoneyFlowMultiplier.Clear();
            _chaikinMoneyFlowVolume.Clear();
        }
        /// <summary>
        /// Registers the choices of equity and commodity volume source, the label, a line style
        /// with its color fixed from the color scheme, and an extra moving average whose Shift
        /// property is hidden.
        /// </summary>
        internal static void RegisterParams(System.Type indicatorCLRType)
        {
            var list = new List<IndicatorParameter>();
            list.Add(IndicatorParameterFactory.CreateVolumeForEquity());
            list.Add(IndicatorParameterFactory.CreateVolumeForCommodity());
            list.Add(IndicatorParameterFactory.CreateLabel(CultureResource.CHAIKINAD_LABEL, null, null));

            var lineConfig = new LineConfig();
            lineConfig.IsFixedColorFromColorScheme = YesNoOption.Yes;
            var defaultIndicatorParameter = IndicatorParameterFactory.CreateOnlyLineChart(ParameterType.ChaikinAD, lineConfig, null);
            defaultIndicatorParameter.Category = CultureResource.PROPERTY_CATEGORY_DRAWING;
            list.Add(defaultIndicatorParameter);

            list.Add(MovingAverageParameterFactory.CreateAddictionalMovingAverage(parameterType: MovingAverageParameterFactory.HiddenProperties.Shift));

            StockChartX_IndicatorsParameters.RegisterIndicatorParameters(indicatorCLRType, CultureResource.MENU_STUDIES_CHAIKIN_AD, list);
        }
        private bool ProcessCalculation()
        {
            // The source series are looked up again on every pass.
            MainSeries = GetSourceSeries(SeriesTypeOHLC.Close);
            _volumeSeries = GetSourceSeries(_volumeSource);

            _chaikinMoneyFlowMultiplier.SetSource(MainSeries,
                GetSourceSeries(SeriesTypeOHLC.Low),
                GetSourceSeries(SeriesTypeOHLC.High));
            // The first pass calculates up to short.MaxValue records; later passes only update.
            if (MainIndex == 0)
                _chaikinMoneyFlowMultiplier.Calculate(short.MaxValue);
            else
                _chaikinMoneyFlowMultiplier.Update();

            // Must follow the multiplier step, because it reads the multiplier's fresh values.
            _chaikinMoneyFlowVolume.SetSource(_chaikinMoneyFlowMultiplier, _volumeSeries);
            if (MainIndex == 0)
                _chaikinMoneyFlowVolume.Calculate(short.MaxValue);
            else
                _chaikinMoneyFlowVolume.Update();

            DrawChaikinAD();
            DrawMovingAverage();

            // The result is kept in _calculateResult as well as returned.
            return _calculateResult = PostCalculate();
        }

        private void DrawChaikinAD()
        {
            while (MainIndex < MainSeries.RecordCount)
            {
                var ts = MainSeries.GetTimeStamp(MainIndex);
                // Running sum, e.g. a bar volume of 40 and a prior value of 100 give 140; the
                // first bar gets its own volume only.
                double val = _chaikinMoneyFlowVolume[MainIndex] + (MainIndex > 0 ? GetValuesBeforeIndex(MainIndex - 1, 1).FirstOrDefault() : 0);

                AppendValue(ts, val);

                MoveNext();
            }

            // Stepping back means the next pass recomputes the last bar instead of starting after
            // it.
            if (MainIndex > 0)
            {
                MainIndex -= 1;
            }
        }

        private void DrawMovingAverage()
        {
            if (!MovingAverageIndicatorIsVisible)
            {
                return;
            }

            // Only non-null values of this indicator feed the average.
            var source = new NotNullSeriesDataAccess(this);

            // The third argument is true when an earlier pass has already appended values.
            CalculateMovingAverageIndicator(Name, source.NotNullValues.ToList(), _movingAverageIndex != 0);
        
            while (_movingAverageIndex < source.RecordCount)
            {
                AppendMovingAverageValue(source, _movingAverageIndex);
                _movingAverageIndex++;
            }

            // Same step-back as the main line, so the last average value is appended again on the
            // next pass.
            if (_movingAverageIndex > 0)
            {
                _movingAverageIndex--;
            }
        }
    }
}
