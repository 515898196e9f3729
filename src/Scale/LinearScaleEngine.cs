/*
 * Converts between chart values and vertical pixels on a linear y axis, builds the label list for
 * each label mode, and moves or stretches the panel's visible range. The engine reads and writes
 * bounds, step and configuration on its ChartPanel and keeps one label list that it refills on
 * each CalculateScale call. GetYPixel and GetYValue are inverses for finite input: pixel 0 is the
 * top (scaleMax) and pixel height is the bottom (scaleMin). IncreaseMaxMinMargin reuses GetYValue
 * to widen auto-fitted bounds by a pixel margin.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;

using JalvaDor.Extensions;
using JalvaDor.Framework.Converter;
using JalvaDor.Framework.Extensions;

namespace JalvaDor.Scale
{
    sealed class LinearScaleEngine : IScaleEngine
    {
        /// <summary>
        /// The fraction is used for two things: the keyboard resize step (5% of the panel's current
        /// step) and the auto-fit margin (5% of the height in pixels).
        /// </summary>
        const double AutoFitPercentFactor = 0.05;

        public bool CanApply
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The same list object is returned as Scale in every CalculationResult, so an earlier
        /// result's labels are cleared and replaced by the next call.
        /// </summary>
        List<double> scale = new List<double> ();
        readonly ChartPanel panel_;

        public LinearScaleEngine(ChartPanel panel)
        {
            panel_ = panel;
        }

        public bool TryResizeYScale(ScaleResizeInfo info, out double minChanged, out double maxChanged)
        {
            const int mouseUpFactor = 700;

            bool isInverse = false;

            double shift = 0;

            // For a mouse drag, shift = |range * drag / (1000 * ActualHeight / 700)|; at height
            // 700, range 0..100 and an upward drag of 50 px, shift is 5, so the range becomes
            // -5..105.
            double calcMouseUpFactor = panel_.ActualHeight / mouseUpFactor;

            switch (info.KeyboardDirection)
            {
                case Direction.Down:
                    shift = panel_.CurrentYScaleStep * AutoFitPercentFactor;
                    isInverse = true;
                    break;

                case Direction.Up:
                    shift = panel_.CurrentYScaleStep * AutoFitPercentFactor;
                    break;

                default:
                    double shiftFactor = (info.InitialY - info.Y);
                    shift = Math.Abs((info.MaxStartResize - info.MinStartResize) * (shiftFactor / (1000 * calcMouseUpFactor)));
                    isInverse = shiftFactor < 0;
                    break;
            }

            // The inverse case narrows the range from both sides. The other case widens it from
            // both sides.
            if (isInverse)
            {
                maxChanged = info.MaxStartResize - shift;
                minChanged = info.MinStartResize + shift;
            }
            else
            {
                maxChanged = info.MaxStartResize + shift;
                minChanged = info.MinStartResize - shift;
            }

            return true;
        }

        public double GetYValue(double pixelValue, double scaleMin, double scaleMax, double height)
        {
            // Extreme sentinel bounds are treated as 0 before mapping.
            if (scaleMin == Double.MinValue)
            {
                scaleMin = 0;
            }

            if (scaleMin == Double.MaxValue)
            {
                scaleMin = 0;
            }

            if (scaleMax == Double.MinValue)
            {
                scaleMax = 0;
            }

            if (scaleMax == Double.MaxValue)
            {
                scaleMax = 0;
            }

            // For range 0..100 and height 200, pixel 50 gives 0 + 0.75 * 100 = 75.
            double result = scaleMin + (1 - (pixelValue / height)) * (scaleMax - scaleMin);

            // A non-finite result falls back to the panel's Max, or to its Min if Max is not
            // finite either.
            if (double.IsInfinity(result) || double.IsNaN(result))
            {
                result = panel_.Max;
            }

            if (double.IsInfinity(result) || double.IsNaN(result))
            {
                result = panel_.Min;
            }

            return result;
        }

        public bool TryScrollY(bool isUp)
        {
            var worker = panel_.ScaleConfig.Values;
            // Scrolling up subtracts one step from every value, and scrolling down adds one.
            double sign = isUp ? -1 : 1;

            if (worker.Any())
            {
                double minReference = worker.First();
                double maxReference = worker.Last();

                // These offsets come from the unshifted first and last values. The new bounds are
                // then rebuilt from the shifted values with the same offsets.
                double minDifference = DictionaryExtensions.EndPrecisionModifier(minReference, panel_.Min) - ValueFormatter.StartPrecisionModifier(minReference, panel_.Min);
                double maxDifference = DictionaryExtensions.EndPrecisionModifier(maxReference, panel_.Max) - ValueFormatter.StartPrecisionModifier(maxReference, panel_.Max);

                // The configured values are edited in place, so the fixed labels move with the
                // scroll.
                for (int i = 0; i < worker.Count; ++i)
                {
                    worker[i] += panel_.CurrentYScaleStep * sign;
                }

                panel_.Min = worker.First() - minDifference;
                panel_.Max = worker.Last() + maxDifference;
            }
            else
            {
                // With no fixed values, the bounds move by 10% of the range. When the range is
                // zero, Max is used instead: Min = Max = 50 moves both by 5, and at 0 nothing
                // moves.
                double diff = panel_.Max - panel_.Min;

                if (diff == 0)
                {
                    diff = panel_.Max;
                }

                diff *= 0.1;

                panel_.Max += diff * sign;
                panel_.Min += diff * sign;
            }

            return true;
        }

        public CalculationResult CalculateScale(ScaleCalculationInfo info)
        {
            int labelCount = panel_.CalculateLabelCount(Double.NaN, 4);

            double min;

            if (panel_.ScaleConfig.StartFromZero)
            {
                min = 0;
            }
            else
            {
                min = info.Min;
            }

            double max = info.Max;

            // The rounded step sets the label spacing for Auto mode and is returned for every
            // mode.
            double step = ((max - min) / labelCount).RoundScaleDown();
            scale.Clear();

            var mode = panel_.ScaleConfig.LabelMode;

            switch (mode)
            {
                case LabelMode.Auto:
                    double start = min;

                    if (info.IsAutoFit)
                    {
                        // Snaps min down and max up to multiples of step at the panel's decimal
                        // precision before the margin is added. The labels start from the snapped
                        // min.
                        start = min = step * (min / step).RoundDown(panel_.DecimalPrecision);
                        max = step * (max / step).RoundUp(panel_.DecimalPrecision);
                        IncreaseMaxMinMargin(ref min, ref max, info.Height);
                    }

                    double current = start;

                    do
                    {
                        // Adjacent labels that round to the same value are skipped. Comparing
                        // against NaN when the list is empty always lets the first label in.
                        double label = current.RoundDown(panel_.DecimalPrecision);

                        if (label != scale.DefaultIfEmpty(double.NaN).LastOrDefault())
                        {
                            scale.Add(label);
                        }

                        current += step;
                    }
                    while (step > 0 && current <= max);

                    // In Auto mode, the number of labels produced replaces the panel's count when
                    // the step height is computed.
                    labelCount = scale.Count;
                    break;

                case LabelMode.Fixed:
                    IEnumerable<double> arg = panel_.ScaleConfig.Values;

                    if (panel_.ScaleConfig.Values.Any())
                    {
                        // Fixed values should be ascending. A descending list is sorted for this
                        // call only, and the configuration is left as it was.
                        if (panel_.ScaleConfig.Values.First() > panel_.ScaleConfig.Values.Last())
                        {
                            Debug.Fail("ScaleConfig Values list is invalid!");

                            arg = panel_.ScaleConfig.Values.OrderBy(x => x);
                        }
                    }

                    scale.AddRange(arg);

                    if (info.IsAutoFit)
                    {
                        IncreaseMaxMinMargin(ref min, ref max, info.Height);

                        // After the margin is added, the bounds are adjusted against the first and
                        // last label. With no labels, each bound is paired with itself.
                        min = ValueFormatter.StartPrecisionModifier(min, scale.DefaultIfEmpty(min).FirstOrDefault());
                        max = DictionaryExtensions.EndPrecisionModifier(max, scale.DefaultIfEmpty(max).LastOrDefault());
                    }

                    break;

                case LabelMode.MaxMin:
                    // In MaxMin mode, the labels are the series extremes, and labelCount stays the
                    // panel's count.
                    scale.Add(panel_.SeriesMin);
                    scale.Add(panel_.SeriesMax);

                    if (info.IsAutoFit)
                    {
                        IncreaseMaxMinMargin(ref min, ref max, info.Height);
                    }
                    break;

                default:
                    Debug.Fail("Change mode is invalid!");
                    break;
            }

            // The step height is the paintable height split evenly among the labels, rounded down
            // to whole pixels.
            double yStepHeight = Math.Floor(panel_.PaintableHeight / labelCount);

            return new CalculationResult()
            {
                Scale = scale,
                Min = min,
                Max = max,
                Step = step,
                StepHeight = yStepHeight
            };
        }

        public double GetYPixel(double value, double scaleMin, double scaleMax, double height)
        {
            double pixel = 0;

            // A zero height maps every value to pixel 0.
            if (height == 0)
            {
                return pixel;
            }

            // When the bounds are equal or the value is not finite, value 0 is used. Equal bounds
            // still divide by zero below, and the checks after that handle the result.
            if (scaleMin == scaleMax || value == Double.PositiveInfinity || value == Double.NegativeInfinity || Double.IsNaN(value))
            {
                value = 0;
            }

            // For range 0..100, height 200 and value 75, the pixel is 200 - 150 = 50, the inverse
            // of GetYValue.
            pixel = height - height * (value - scaleMin) / (scaleMax - scaleMin);

            if (Double.IsNaN(pixel))
            {
                pixel = 0;
            }

            // A NaN result becomes 0. An infinite result becomes the bottom pixel.
            if (Double.IsInfinity(pixel) || Double.IsNaN(pixel))
            {
                pixel = height;
            }

            if (Double.IsNegativeInfinity(pixel))
            {
                pixel = 0;
            }

            return pixel;
        }

        public double PrepareValueForFormatting(double value)
        {
            // A linear scale needs no transformation before formatting.
            return value;
        }

        private void IncreaseMaxMinMargin(ref double min, ref double max, double height)
        {
            double scaleMin = min;
            double scaleMax = max;

            // The margin is measured in pixels: 5% of the height, passed through the formatter.
            double factor = ValueFormatter.PointLessDoubleForChart(height * AutoFitPercentFactor);

            if (!panel_.ScaleConfig.StartFromZero)
            {
                // Reads the value just below the bottom edge. The minimum stays fixed when the
                // scale starts from zero.
                min = GetYValue(height + factor, scaleMin, scaleMax, height);
            }

            // Reads the value just above the top edge. With range 0..100, height 200 and a factor
            // of 10, max becomes 105 and min becomes -5.
            max = GetYValue(factor * -1, scaleMin, scaleMax, height);
        }
    }
}
