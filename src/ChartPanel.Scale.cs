using System;
using System.Collections.Generic;
using System.Linq;
using JalvaDor.Scale;
using JalvaDor.Scale.Expceptions;

namespace JalvaDor
{
    /// <summary>
    /// The panel's price scale: its bounds, its labels and the mapping between values and canvas
    /// pixels, worked out by the panel's scale engine. The scale fits the values in view until the
    /// user moves or stretches it.
    /// </summary>
    public partial class ChartPanel
    {
        private IScaleEngine _scaleEngine;
        private IList<double> _yScaleValues = new List<double>();
        private bool _customYScale;
        private ScalingTypeEnum _scalingType;

        public ScaleConfig ScaleConfig { get; set; } = new ScaleConfig { LabelMode = LabelMode.Auto };

        public double Min { get; set; }

        public double Max { get; set; }

        /// <summary>
        /// The lowest and highest values of the panel's series in view.
        /// </summary>
        public double SeriesMin { get; private set; }

        public double SeriesMax { get; private set; }

        /// <summary>
        /// The values of the scale's labels, lowest first.
        /// </summary>
        public IList<double> YScaleValues
        {
            get { return _yScaleValues; }
        }

        public double CurrentYScaleStep { get; private set; }

        public double CurrentYScaleStepHeight { get; private set; }

        public SeriesDisplayFormatType DisplayFormatType { get; set; }

        /// <summary>
        /// The decimals of the panel's values: the most that one of its series shows, its own or
        /// its symbol's; two for a panel of none.
        /// </summary>
        public int DecimalPrecision
        {
            get
            {
                var precisions = AllSeries.Select(s => s.DecimalPrecision ?? (s.Symbol == null ? (int?)null : s.Symbol.DecimalPlaces))
                    .Where(p => p.HasValue)
                    .ToList();
                return precisions.Count == 0 ? 2 : precisions.Max().Value;
            }
        }

        /// <summary>
        /// The smallest change the panel's values show.
        /// </summary>
        public double MinStep
        {
            get { return Math.Pow(10, -DecimalPrecision); }
        }

        public string FormatYValueString
        {
            get { return "{0:N" + DecimalPrecision + "}"; }
        }

        /// <summary>
        /// The kind of the panel's scale. A logarithmic engine applies to the main panel only
        /// (its CanApply); elsewhere the scale stays linear. A new kind fits the scale anew.
        /// </summary>
        public ScalingTypeEnum ScalingType
        {
            get { return _scalingType; }
            set
            {
                _scalingType = value;
                _scaleEngine = null;
                _customYScale = false;
            }
        }

        internal IScaleEngine ScaleEngine
        {
            get { return _scaleEngine ?? (_scaleEngine = CreateScaleEngine()); }
        }

        private IEnumerable<Series> AllSeries
        {
            get { return SeriesCollection.Concat(IndicatorsCollection); }
        }

        public double GetYPixel(double value)
        {
            return ScaleEngine.GetYPixel(value, Min, Max, PaintableHeight);
        }

        public double GetYValue(double pixel)
        {
            return ScaleEngine.GetYValue(pixel, Min, Max, PaintableHeight);
        }

        /// <summary>
        /// The middle of the slot of record <paramref name="index"/>, counted from the first record;
        /// on a whole pixel unless <paramref name="exact"/>.
        /// </summary>
        public double GetXPixelExact(int index, bool exact)
        {
            return Chart.GetXPixel(index - Chart.FirstVisibleRecord, exact);
        }

        /// <summary>
        /// The record, counted from the first record, whose slot holds the pixel.
        /// </summary>
        public int GetReverseXExact(double x)
        {
            return Chart.FirstVisibleRecord + Chart.GetReverseX(x);
        }

        /// <summary>
        /// The value as the panel shows its values: in its display format, with its decimals.
        /// </summary>
        public string GetFormattedValue(double value)
        {
            return FormatDefinition.GetFormattedValue(value, DisplayFormatType, FormatDefinition.GetFormat(DecimalPrecision));
        }

        /// <summary>
        /// As many labels as fit the height (the canvas's when NaN), three lines of the scale's
        /// font apart, and at least <paramref name="minCount"/>.
        /// </summary>
        public int CalculateLabelCount(double height, int minCount)
        {
            if (double.IsNaN(height))
            {
                height = PaintableHeight;
            }

            return Math.Max(minCount, (int)(height / (Chart.AxisFontSize * 3)));
        }

        /// <summary>
        /// Finds the lowest and highest values in view and, unless the user has set the scale
        /// (or when <paramref name="force"/>), fits the scale to them.
        /// </summary>
        public void SetMaxMin(bool force)
        {
            var timeStamps = Chart.TimeStamps;
            var last = Math.Min(Chart.LastVisibleRecord, timeStamps.Count);
            // The volume of the main symbol has its own size; the prices of the panel set its scale.
            // Series kept off the canvas (a study's sources) do not.
            var shown = AllSeries.Where(s => s.GetVisibilityState(SeriesVisibility.Canvas)).ToList();
            var series = shown.Where(s => s.SeriesType != SeriesTypeEnum.stVolumeChart).ToList();
            if (series.Count == 0)
            {
                series = shown;
            }

            var values = series.SelectMany(s => Enumerable.Range(Chart.FirstVisibleRecord, Math.Max(0, last - Chart.FirstVisibleRecord))
                    .Select(i => s.GetValueByTimeStamp(timeStamps[i])))
                .Where(v => !double.IsNaN(v))
                .ToList();
            if (values.Count == 0)
            {
                return;
            }

            SeriesMin = values.Min();
            SeriesMax = values.Max();
            if (force || !_customYScale)
            {
                _customYScale = false;
                TryRecalculateScale(SeriesMin, SeriesMax, true);
            }
        }

        /// <summary>
        /// Lays the scale out from <paramref name="min"/> to <paramref name="max"/>, with its margin
        /// when <paramref name="isAutoFit"/>; a flat range is opened by one step on each side.
        /// False while the canvas has no height or a bound is not a number, or when the engine
        /// cannot show the range (below zero on a positive logarithmic scale).
        /// </summary>
        public bool TryRecalculateScale(double min, double max, bool isAutoFit)
        {
            if (PaintableHeight <= 0 || double.IsNaN(min) || double.IsNaN(max))
            {
                return false;
            }

            if (max - min < MinStep)
            {
                min -= MinStep;
                max += MinStep;
            }

            CalculationResult result;
            try
            {
                result = ScaleEngine.CalculateScale(new ScaleCalculationInfo { Min = min, Max = max, IsAutoFit = isAutoFit, Height = PaintableHeight });
            }
            catch (InvalidScaleException)
            {
                return false;
            }

            Min = result.Min;
            Max = result.Max;
            _yScaleValues = result.Scale;
            CurrentYScaleStep = result.Step;
            CurrentYScaleStepHeight = result.StepHeight;
            return true;
        }

        /// <summary>
        /// Stretches (<paramref name="up"/>) or shrinks the scale by one keyboard step, as far as
        /// the scale's resize mode lets it; the scale then stays where the user set it.
        /// </summary>
        public void ResizeScaleKeyboard(bool up)
        {
            if (ScaleConfig.ResizeScaleMode == ResizeScaleMode.Fixed)
            {
                return;
            }

            var info = new ScaleResizeInfo
            {
                KeyboardDirection = up ? Direction.Up : Direction.Down,
                MinStartResize = Min,
                MaxStartResize = Max
            };
            double min;
            double max;
            if (!ScaleEngine.TryResizeYScale(info, out min, out max))
            {
                return;
            }

            if (ScaleConfig.ResizeScaleMode == ResizeScaleMode.MaxValueOnly)
            {
                min = Min;
            }

            SetCustomYScale(min, max);
        }

        /// <summary>
        /// Moves the scale up or down by the engine's step; it then stays where the user set it.
        /// </summary>
        public void ScrollYScale(bool isUp)
        {
            if (ScaleEngine.TryScrollY(isUp))
            {
                SetCustomYScale(Min, Max);
            }
        }

        private IScaleEngine CreateScaleEngine()
        {
            IScaleEngine engine = null;
            if (ScalingType == ScalingTypeEnum.Logarithmic)
            {
                engine = new LogarithmicScaleEngine(this);
            }
            else if (ScalingType == ScalingTypeEnum.PositiveLogarithmic)
            {
                engine = new PositiveLogarithmicScaleEngine(this);
            }

            return engine != null && engine.CanApply ? engine : new LinearScaleEngine(this);
        }

        private void SetCustomYScale(double min, double max)
        {
            if (TryRecalculateScale(min, max, false))
            {
                _customYScale = true;
                Chart.Update(false);
            }
        }
    }
}
