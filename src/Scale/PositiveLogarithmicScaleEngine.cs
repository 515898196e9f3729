/*
 * Converts between chart values and vertical pixels on a base-10 logarithmic axis that rejects
 * negative ranges, and derives label lines, resize bounds and scroll bounds from that mapping.
 * GetYValue and GetYPixel interpolate in log space between the scale max at pixel 0 and the scale
 * min at the given height. Since Log10 of zero is undefined, a small positive fakeZero, set by
 * CalculateScale, stands in for a zero minimum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaDor.Extensions;
using JalvaDor.Scale.Expceptions;

namespace JalvaDor.Scale
{
    internal sealed class PositiveLogarithmicScaleEngine : IScaleEngine
    {
        #region Properties
        private ChartPanel _panel;
        private double fakeZero = 0;

        public bool CanApply
        {
            get
            {
                return _panel.IsMain;
            }
        }
        #endregion Properties

        public PositiveLogarithmicScaleEngine(ChartPanel panel)
        {
            _panel = panel;
        }
        public bool TryResizeYScale(ScaleResizeInfo info, out double minChanged, out double maxChanged)
        {
            // Drag distance damped by 1.5: dragging up 30 px moves each edge of the start range 20
            // px inward.
            double newHeight = (info.InitialY - info.Y) / 1.5;
            minChanged = info.MinStartResize;
            maxChanged = info.MaxStartResize;

            // With a zero panel minimum only the minimum moves, to fakeZero, whatever the drag
            // direction.
            if (_panel.Min == 0)
            {
                minChanged = fakeZero;
                return true;
            }
            // Moving down or not at all since the last event changes nothing.
            if (info.Y >= info.LastY)
            {
                return false;
            }

            maxChanged = GetYValue(newHeight, info.MinStartResize, info.MaxStartResize, _panel.PaintableHeight);
            minChanged = GetYValue(_panel.PaintableHeight - newHeight, info.MinStartResize, info.MaxStartResize, _panel.PaintableHeight);
            // A minimum below MinStep snaps to fakeZero, the floor near zero.
            if (minChanged < _panel.MinStep)
            {
                minChanged = fakeZero;
            }
            return true;
        }
        public double GetYValue(double pixel, double scaleMin, double scaleMax, double height)
        {
            double value = 0;

            // A non-positive minimum becomes fakeZero so Log10 gets a positive argument.
            if (scaleMin <= 0)
            {
                scaleMin = fakeZero;
            }
            value = pixel;
            // With min 1, max 100, height 200 and pixel 100: 100*(0-2)/200 = -1, so the result is
            // 10^(2-1) = 10; pixels outside 0..height extrapolate past the range.
            value *= (Math.Log10(scaleMin) - Math.Log10(scaleMax));
            value /= height;
            value = Math.Pow(10, Math.Log10(scaleMax) + value);
            // Only the rounded copy is tested against the fake-zero band; otherwise the unrounded
            // value is returned.
            double roundValue = Math.Round(value, _panel.DecimalPrecision + 1);
            if (IsFakeZero(roundValue))
            {
                return 0;
            }
            return value;
        }
        public bool TryScrollY(bool isUp)
        {
            double min;
            double max;
            // Scrolling up shifts the window one step height: max comes from a pixel above the top
            // edge, min from one step above the bottom.
            if (isUp)
            {
                max = GetYValue(_panel.CurrentYScaleStepHeight * -1, _panel.Min, _panel.Max, _panel.PaintableHeight);
                max = max.RoundUp(_panel.DecimalPrecision);
                min = GetYValue(_panel.PaintableHeight - _panel.CurrentYScaleStepHeight, _panel.Min, _panel.Max, _panel.PaintableHeight);
                min = min.RoundUp(_panel.DecimalPrecision);
            }
            else
            {
                // Scrolling down stops once the minimum has reached the fakeZero floor.
                if (_panel.Min <= fakeZero)
                {
                    return false;
                }

                min = GetYValue(_panel.PaintableHeight + _panel.CurrentYScaleStepHeight, _panel.Min, _panel.Max, _panel.PaintableHeight);
                min = min.RoundDown(_panel.DecimalPrecision);
                max = GetYValue(_panel.CurrentYScaleStepHeight, _panel.Min, _panel.Max, _panel.PaintableHeight);
                max = max.RoundDown(_panel.DecimalPrecision);
                if (min < fakeZero)
                {
                    min = fakeZero;
                }
            }

            // The result of TryRecalculateScale is ignored; true is returned once bounds are
            // computed.
            _panel.TryRecalculateScale(min, max, false);
            return true;
        }

        public CalculationResult CalculateScale(ScaleCalculationInfo info)
        {
            int labelsCount = _panel.CalculateLabelCount(double.NaN, 4);
            double step = (info.Max - info.Min) / labelsCount;

            step = step.RoundScaleUp();

            // Recomputed on every call, so later conversions follow the panel's current MinStep.
            fakeZero = Math.Round(_panel.MinStep / 2, _panel.DecimalPrecision + 1);
            double height = _panel.PaintableHeight / labelsCount;
            double minValue = info.Min.RoundDown(_panel.DecimalPrecision);
            double maxValue = info.Max.RoundUp(_panel.DecimalPrecision);
            if (minValue < 0)
            {
                throw new InvalidScaleException();
            }

            // Autofit pads 10 px past each edge in log space, then rounds outward.
            if (info.IsAutoFit)
            {
                double roundMin = GetYValue(info.Height + 10, minValue, maxValue, info.Height).RoundDown(_panel.DecimalPrecision);
                double roundMax = GetYValue(-10, minValue, maxValue, info.Height).RoundUp(_panel.DecimalPrecision);
                minValue = roundMin;
                maxValue = roundMax;
            }

            double yValue;
            double stepY = 0;
            List<double> lines = new List<double>();
            // Values run bottom-up in label-height steps, so lines ascend; a repeat of the
            // previous value is dropped, and since LastOrDefault yields 0 on an empty list, a
            // first value of 0 is dropped too.
            while (stepY <= info.Height)
            {
                yValue = GetYValue(info.Height - stepY, minValue, maxValue, info.Height);
                yValue = yValue.RoundUp(_panel.DecimalPrecision);
                if (lines.LastOrDefault() != yValue)
                {
                    lines.Add(yValue);
                }
                stepY += height;
            }

            return new CalculationResult()
                   {
                       Min = minValue,
                       Max = maxValue,
                       Scale = lines,
                       Step = step,
                       StepHeight = height
                   };
        }

        public double GetYPixel(double value, double scaleMin, double scaleMax, double height)
        {
            // Zero is placed at the bottom edge (height) rather than taking Log10 of 0.
            if (value == 0)
            {
                return height;
            }
            if (scaleMin <= 0)
            {
                scaleMin = fakeZero;
            }
            double pixel = 0;
            // Inverse of GetYValue: value 10 with min 1, max 100 and height 200 gives
            // 200/(0-2)*(1-2) = 100.
            pixel += height / (Math.Log10(scaleMin) - Math.Log10(scaleMax)) * (Math.Log10(value) - Math.Log10(scaleMax));

            return pixel;
        }

        public double PrepareValueForFormatting(double value)
        {
            if (IsFakeZero(value))
            {
                return 0;
            }
            return value;
        }

        private bool IsFakeZero(double value)
        {
            // True only from fakeZero.Invert() up to fakeZero inclusive.
            if (value < fakeZero.Invert())
            {
                return false;
            }

            return value <= fakeZero;
        }
    }
}
