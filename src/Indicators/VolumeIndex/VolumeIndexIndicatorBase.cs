/*
 * Holds the behaviour shared by the volume index indicators. It reads the source, volume and line
 * settings from the parameters, and rebuilds the indicator when the chosen source series changes.
 * On each pass it resolves the main and volume series, lets the derived class compute and append
 * its values, and then draws an optional moving average of those values. Both the derived drawing
 * loop and the moving average loop keep a running index and step back one record at the end, so
 * later passes continue incrementally.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Windows;
using JalvaDor.Commands;
using JalvaDor.Framework.Extensions;
using JalvaDor.Indicators.Parameters;

namespace JalvaDor.Indicators.VolumeIndex
{
    public abstract class VolumeIndexIndicatorBase : Indicator
    {
        #region Fields

        /// <summary>
        /// This is the next record index for the moving average overlay. Zero means the overlay is
        /// recomputed from the start.
        /// </summary>
        int _volumeIndexIndex = 0;
        SeriesTypeOHLC _volumeSeriesSource = SeriesTypeOHLC.Close;
        SeriesTypeOHLC _volumeSource;
        /// <summary>
        /// This starts as Unknown, so a source that differs from it forces a Clear and Reset in
        /// OnConfigChanged.
        /// </summary>
        SeriesTypeOHLC _previousSeriesSource = SeriesTypeOHLC.Unknown;
        ISeriesDataAccess _volumeSeries;
        LineConfig _vilineConfig;
        /// <summary>
        /// Only NegativeVolumeIndex creates this algorithm; PositiveVolumeIndex uses its own field.
        /// </summary>
        internal CalculatingAlgorithms.Indicators.NegativeVolumeIndexAlgorithm _calculatingAlgorithm;

        #endregion Fields

        #region Properties

        public ISeriesDataAccess VolumeSeries { get { return _volumeSeries; } }

        #endregion Properties

        #region Constructors

        public VolumeIndexIndicatorBase(string name, ChartPanel chartPanel, string visibleName)
            : base(name, chartPanel, visibleName)
        {
            if (chartPanel != null)
                chartPanel.DisplayFormatType = SeriesDisplayFormatType.Quantity;
            Init();
            InternalOrder = 0;
        }

        #endregion Constructors

        #region Methods

        public override void OnConfigChanged()
        {
            base.OnConfigChanged();

            // The volume source comes from the main instrument's class, not directly from the
            // source series parameter.
            _volumeSeriesSource = GetParameterValue(ParameterType.ptSourceSeries).ToEnum<SeriesTypeOHLC>();
            _vilineConfig = GetParameterValue(ParameterType.VolumeIndexLine) as LineConfig;
            _volumeSource = GetVolumeSourceForMainInstrumentClass();
            string newName = GetParameterValue(ParameterType.ptIndicatorLabel) as string;

            // Values computed from the old source series would not match the new one, so the
            // series are cleared and reset.
            if (_volumeSeriesSource != _previousSeriesSource)
            {
                Clear();
                Reset();

                _previousSeriesSource = _volumeSeriesSource;
            }

            LineParams = _vilineConfig;
            // A null label leaves only the base caption. A volume source other than Unknown is
            // added in parentheses by its short name.
            VisibleName = CultureResource.PROPERTY_PARAMETER_VOLUMEINDEX + (newName ?? "");

            if (_volumeSource != SeriesTypeOHLC.Unknown)
                VisibleName += " (" + (EnumExtender.ToShortName(_volumeSource)) + ")";

            Panel.ScaleConfig = DefaultScaleConfig;

            // The moving average is removed and inserted again so it picks up the current
            // parameters and scale label mode.
            RemoveMovingAverageIndicator();
            GetMovingAverageIndicatorParameters("MA " + Panel.ScaleConfig.LabelMode);
            InsertMovingAverageIndicator(1);
        }

        public override void Reset()
        {
            base.Reset();
            ResetMovingAverageIndicator();
            // Setting this to zero makes the next DrawMovingAverage recompute the overlay fully.
            _volumeIndexIndex = 0;
        }

        protected abstract void CalculateAndDraw();

        protected override bool TrueAction()
        {
            // The calculation is skipped when the chart has no records or the indicator is in an
            // error state.
            if (ChartX.RecordCount == 0)
                return false;

            if (HasError)
                return false;

            return ProcessCalculation();
        }

        internal static List<IndicatorParameter> GetCommonParameters(string indicatorLabel, string indicatorName)
        {
            // The parameters are built in a fixed order: source series (default Close), volume for
            // equity and for commodity, label, indicator line, then the moving average settings.
            List<IndicatorParameter> baseParams = new List<IndicatorParameter>();

            baseParams.Add(IndicatorParameterFactory.CreateSourceSeries(SeriesTypeOHLC.Close, ParameterType.ptSourceSeries, null));

            baseParams.Add(IndicatorParameterFactory.CreateVolumeForEquity());
            baseParams.Add(IndicatorParameterFactory.CreateVolumeForCommodity());
            baseParams.Add(IndicatorParameterFactory.CreateLabel(indicatorLabel, null, null));

            IndicatorParameter volumeIndexLineParam = IndicatorParameterFactory.CreateLine(
                ParameterType.VolumeIndexLine,
                new LineConfig() { IsFixedColorFromColorScheme = YesNoOption.Yes },
                CultureResource.PROPERTY_PARAMETER_GRAPH_COLOR,
                CultureResource.DESCRIPTION_COLOR_OF_INDICATOR_LINE);

            // The line parameter is captioned with the indicator's menu name and placed in the
            // drawing category.
            volumeIndexLineParam.Text = indicatorName;
            volumeIndexLineParam.Category = CultureResource.PROPERTY_CATEGORY_DRAWING;

            baseParams.Add(volumeIndexLineParam);

            baseParams.Add(MovingAverageParameterFactory.CreateAddictionalMovingAverage(MovingAverageType.None, 3, null, 2, 300, LinePattern.Solid,
                CultureResource.PROPERTY_PARAMETER_TYPE,
                CultureResource.DESCRIPTION_PARAMETER_TYPE,
                null, null, MovingAverageParameterFactory.HiddenProperties.Shift,
                CultureResource.PROPERTY_PARAMETER_SHIFT));

            return baseParams;
        }

        bool ProcessCalculation()
        {
            bool operationSucceed = false;

            // Both series are resolved on every pass, so a changed source or volume setting takes
            // effect on the next calculation.
            MainSeries = GetSourceSeries(_volumeSeriesSource);
            _volumeSeries = GetSourceSeries(_volumeSource);

            CalculateAndDraw();
            DrawMovingAverage();

            // The PostCalculate result is kept in _calculateResult and also returned to
            // TrueAction.
            _calculateResult = operationSucceed = PostCalculate();

            return operationSucceed;
        }

        [SecuritySafeCritical]
        static VolumeIndexIndicatorBase()
        {
            LineStudyUnlockAllCommand.StaticBlock();
        }

        void DrawMovingAverage()
        {
            if (!MovingAverageIndicatorIsVisible)
                return;

            // The moving average is computed only over the indicator's non-null values.
            var source = new NotNullSeriesDataAccess(this);

            // The last argument is false on a full pass (index zero) and true on incremental
            // passes.
            CalculateMovingAverageIndicator(Name, source.NotNullValues.ToList(), _volumeIndexIndex != 0);

            for (; _volumeIndexIndex < source.RecordCount; _volumeIndexIndex++)
                AppendMovingAverageValue(source, _volumeIndexIndex);

            // As in CalculateAndDraw, this steps back one record so the next pass recomputes the
            // last moving average value.
            if (_volumeIndexIndex > 0)
                _volumeIndexIndex--;
        }

        #endregion Methods
    }
}
