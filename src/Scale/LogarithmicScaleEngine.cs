/*
 * Converts chart values to vertical pixels and back on a logarithmic scale for the main panel, and
 * builds the axis label list. CalculateScale sorts the range into one of three cases: all
 * positive, all negative, or crossing zero. It fixes the bounds, padding them when auto-fitting,
 * then records a zero-marker pixel and an estimated total height. The public GetYPixel and
 * GetYValue read that state, so their results depend on the last CalculateScale call. When the
 * marker lies strictly inside the height, each side of zero is converted within its own region.
 * Resize and scroll turn key or mouse movement into new bounds through GetYValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaDor;
using JalvaDor.Extensions;

namespace JalvaDor.Scale
{
    internal sealed class LogarithmicScaleEngine : IScaleEngine
    {
        /// <summary>
        /// Resize and scroll reject any new bound that fails the Between check against MinValue and
        /// MaxValue, returning false.
        /// </summary>
        public const double MaxValue = 1e+44;

        public const double MinValue = -1e+44;
        /// <summary>
        /// Fraction of the drawing height added past each end when auto-fitting a one-signed range;
        /// a height of 400 gives 20 before the helper call.
        /// </summary>
        private const double AutoFitPercentFactor = 0.05;

        private readonly ChartPanel panel;

        /// <summary>
        /// Pixel where value zero is drawn; NaN until a scale is calculated. A value strictly
        /// between 0 and the height makes IsMirrored true.
        /// </summary>
        private double yZeroMarker;

        /// <summary>
        /// Set only by CalculateMirrored and read only inside IsMirrored branches; it picks whether
        /// the region above the marker or the one below it is the smaller side.
        /// </summary>
        private bool isLowRegionMarker;

        private int labelCount;

        private double step;

        /// <summary>
        /// Pixel distance between labels; GenerateScale advances by it, and TryScrollY moves by
        /// half of it.
        /// </summary>
        private double stepHeight;

        /// <summary>
        /// Case picked by the last CalculateScale; the non-mirrored branches of GetYPixel and
        /// GetYValue switch on it.
        /// </summary>
        private LogarithmicScaleEngine.ScaleBoundsType scaleBoundsType;

        /// <summary>
        /// The same list instance is returned in every CalculationResult and cleared on each
        /// calculation, so a caller holding it sees it change.
        /// </summary>
        private IList<double> scale;

        /// <summary>
        /// Magnitude treated as zero by IsZero and substituted for non-positive bounds before
        /// conversion; recomputed only when auto-fitting, otherwise it keeps its previous value.
        /// </summary>
        private double zeroThreshold;

        /// <summary>
        /// Height the one-sided scale spans up to the zero marker; values of the opposite sign are
        /// reflected against it below or above the marker.
        /// </summary>
        private double estimatedTotalHeight;

        public bool CanApply
        {
            get
            {
                return this.panel.IsMain;
            }
        }


        /// <summary>
        /// Markers start as NaN, so IsMirrored is false and no case branch matches until
        /// CalculateScale runs.
        /// </summary>
        public LogarithmicScaleEngine(ChartPanel panel)
        {
            this.yZeroMarker = double.NaN;
            this.estimatedTotalHeight = double.NaN;
            this.scale = new List<double>();
            this.panel = panel;
        }

        public bool TryResizeYScale(ScaleResizeInfo info, out double minChanged, out double maxChanged)
        {
            // Up and Down keys give a fixed step of ±2; otherwise the mouse drag distance LastY -
            // Y is used.
            double amount = 0;
            Direction keyboardDirection = info.KeyboardDirection;
            switch (keyboardDirection)
            {
                case Direction.Up:
                    amount = 2;
                    break;
                case Direction.Down:
                    amount = -2;
                    break;
                default:
                    amount = info.LastY - info.Y;
                    break;
            }

            double divider = 1000 * (JalvaDor.Framework.Converter.IsNotStringNullConverter.Ⴀ<System.Windows.FrameworkElement>(this.panel, 211, 136) / 700);
            amount /= divider;
            // For example, amount 0.01 on a 500 px height gives a shift of 5: the new max is the
            // value at pixel 5 and the new min the value at pixel 495. A positive amount narrows
            // the range and a negative one widens it.
            double pixelShift = this.panel.PaintableHeight * amount;
            maxChanged = this.GetYValue(pixelShift, this.panel.Min, this.panel.Max, this.panel.PaintableHeight);
            minChanged = this.GetYValue(this.panel.PaintableHeight - pixelShift, this.panel.Min, this.panel.Max, this.panel.PaintableHeight);
            if (!maxChanged.Between(MinValue, MaxValue))
            {
                return false;
            }

            if (!minChanged.Between(MinValue, MaxValue))
            {
                return false;
            }

            // Widening rounds max up and min down. Narrowing does the same, except that for an
            // all-negative range ending at zero the directions are swapped.
            if (amount < 0)
            {
                maxChanged = maxChanged.RoundUp(this.panel.DecimalPrecision);
                minChanged = minChanged.RoundDown(this.panel.DecimalPrecision);
            }
            else if (this.IsFullNegativeAtZero())
            {
                maxChanged = maxChanged.RoundDown(this.panel.DecimalPrecision);
                minChanged = minChanged.RoundUp(this.panel.DecimalPrecision);
            }
            else
            {
                maxChanged = maxChanged.RoundUp(this.panel.DecimalPrecision);
                minChanged = minChanged.RoundDown(this.panel.DecimalPrecision);
            }

            double span = JalvaDor.Commands.ShowHideInspectorFormCommand.Ⴃ(maxChanged - minChanged, 890, '̰');
            // The resize succeeds only if the helper result for the new span exceeds the panel's
            // MinStep.
            return span > this.panel.MinStep;
        }

        public double GetYValue(double pixel, double scaleMin, double scaleMax, double height)
        {
            // The exact zero-marker pixel maps straight to 0.
            if (this.yZeroMarker == pixel)
            {
                return 0;
            }

            bool isNegative = false;
            double valuePixel = pixel;
            double min = scaleMin;
            double max = scaleMax;
            double regionHeight = height;
            // Mirrored case: a pixel below the marker is negative. With height 400, marker 300 and
            // the upper side larger, the region height is 100, pixel 250 becomes 50 and pixel 350
            // becomes a negative 50.
            if (this.IsMirrored(height))
            {
                isNegative = pixel > this.yZeroMarker;
                this.PrepareMaxMin(ref min, ref max);
                regionHeight = this.isLowRegionMarker ? this.yZeroMarker : height - this.yZeroMarker;
                if (pixel > this.yZeroMarker)
                {
                    valuePixel = pixel - this.yZeroMarker;
                }
                else if (!this.isLowRegionMarker)
                {
                    valuePixel = regionHeight - (this.yZeroMarker - pixel);
                }
            }
            else
            {
                switch (this.scaleBoundsType)
                {
                    case LogarithmicScaleEngine.ScaleBoundsType.Positive:
                        if (scaleMin <= 0)
                        {
                            min = this.zeroThreshold;
                        }

                        // Pixels below the marker on a positive scale are reflected: their
                        // distance past the marker is taken off estimatedTotalHeight, converted,
                        // and the result negated.
                        if (pixel > this.yZeroMarker)
                        {
                            double mirroredPixel = this.estimatedTotalHeight - (pixel - this.yZeroMarker);
                            double mirroredValue = this.GetYValue(mirroredPixel, min, max, height, false);
                            return mirroredValue * -1;
                        }

                        break;

                    case LogarithmicScaleEngine.ScaleBoundsType.Negative:
                        isNegative = true;
                        this.PrepareMaxMin(ref min, ref max);
                        // On a negative scale, pixels above the marker are measured upward from it
                        // with the inverted mapping and returned as positive values.
                        if (pixel < this.yZeroMarker)
                        {
                            double distance = (pixel - this.yZeroMarker) * -1;
                            return this.GetYValue(distance, min, max, height, true);
                        }

                        break;
                }
            }

            double yValue = this.GetYValue(valuePixel, min, max, regionHeight, isNegative);
            // The helper result at DecimalPrecision + 1 is used only for the zero test. Otherwise
            // the unadjusted yValue is returned, negated on the negative side.
            double roundedValue = JalvaDor.PaintObjects.ChartTimers.Ⴀ(yValue, this.panel.DecimalPrecision + 1, '0', 63);
            if (IsZero(roundedValue))
            {
                return 0;
            }

            return isNegative ? yValue * -1 : yValue;
        }

        public bool TryScrollY(bool isUp)
        {
            // Scrolling up takes both bounds from pixels shifted upward, beyond the top for the
            // max, and rounds them up. Scrolling down mirrors this and rounds down. The method
            // returns true once both bounds pass the range checks.
            double pixelShift = JalvaDor.Framework.Converter.EnumMatchToBooleanConverter.Ⴀ(this.stepHeight / 2, 587, 591);
            double newMin;
            double newMax;
            if (isUp)
            {
                newMin = this.GetYValue(this.panel.PaintableHeight - pixelShift, this.panel.Min, this.panel.Max, this.panel.PaintableHeight);
                newMin = newMin.RoundUp(this.panel.DecimalPrecision);
                newMax = this.GetYValue(-pixelShift, this.panel.Min, this.panel.Max, this.panel.PaintableHeight);
                newMax = newMax.RoundUp(this.panel.DecimalPrecision);
            }
            else
            {
                newMin = this.GetYValue(this.panel.PaintableHeight + pixelShift, this.panel.Min, this.panel.Max, this.panel.PaintableHeight);
                newMin = newMin.RoundDown(this.panel.DecimalPrecision);
                newMax = this.GetYValue(pixelShift, this.panel.Min, this.panel.Max, this.panel.PaintableHeight);
                newMax = newMax.RoundDown(this.panel.DecimalPrecision);
            }

            if (!newMax.Between(MinValue, MaxValue))
            {
                return false;
            }

            if (!newMin.Between(MinValue, MaxValue))
            {
                return false;
            }

            this.panel.TryRecalculateScale(newMin, newMax, false);
            return true;
        }

        public CalculationResult CalculateScale(ScaleCalculationInfo info)
        {
            if (info.IsAutoFit)
            {
                // Half of MinStep, passed through the helper, becomes the zero band used by IsZero
                // and by the conversions.
                this.zeroThreshold = JalvaDor.PaintObjects.ChartTimers.Ⴀ(this.panel.MinStep / 2, this.panel.DecimalPrecision + 1, 'Ş', 337);
            }

            this.labelCount = this.panel.CalculateLabelCount(double.NaN, 4);
            // The step is the range divided by the label count, e.g. 0 to 100 over 4 labels gives
            // 25 before RoundScaleUp and precision rounding.
            this.step = ((info.Max - info.Min) / this.labelCount).RoundScaleUp().RoundUp(this.panel.DecimalPrecision);
            this.stepHeight = TabInputText.Ⴍ(this.panel.PaintableHeight / this.labelCount, 465, 407);

            this.scale.Clear();
            ScaleBound bounds;
            // A Min inside the zero band counts as positive before the negative test, so a range
            // from zero upward never goes to the mirrored case.
            if (info.Min > 0 || IsZero(info.Min))
            {
                this.CalculatePositive(info, out bounds);
            }
            else if (info.Max < 0 || IsZero(info.Max))
            {
                this.CalculateNegative(info, out bounds);
            }
            else
            {
                this.CalculateMirrored(info, out bounds);
            }

            // Min and Max come from bounds, not info, because each Calculate method may have
            // padded or mirrored them.
            return new CalculationResult
            {
                Min = bounds.Min,
                Max = bounds.Max,
                Scale = this.scale,
                Step = this.step,
                StepHeight = this.stepHeight
            };
        }

        public double GetYPixel(double value, double scaleMin, double scaleMax, double height)
        {
            if (JalvaDor.LineStudies.Fibonacci.Ⴅ(value, 688, 737))
            {
                return 0;
            }

            // Equal bounds return 0, since the mapping divides by the difference of the
            // transformed bounds.
            if (scaleMin == scaleMax)
            {
                return 0;
            }

            // Near-zero values sit on the marker only when one is set; a NaN marker fails the
            // comparison.
            if (IsZero(value) && this.yZeroMarker >= 0)
            {
                return this.yZeroMarker;
            }

            bool isNegative = false;
            double regionValue = value;
            double min = scaleMin;
            double max = scaleMax;
            double regionHeight = height;
            // In the mirrored case a value below the zero band is inverted and converted within
            // its own side's region height.
            if (this.IsMirrored(height))
            {
                isNegative = value < this.zeroThreshold;
                this.PrepareMaxMin(ref min, ref max);
                if (isNegative)
                {
                    regionValue = value.Invert();
                }

                regionHeight = this.isLowRegionMarker ? this.yZeroMarker : height - this.yZeroMarker;
            }
            else
            {
                switch (this.scaleBoundsType)
                {
                    case LogarithmicScaleEngine.ScaleBoundsType.Positive:
                        {
                            if (scaleMin <= 0)
                            {
                                min = this.zeroThreshold;
                            }

                            // Negative values on a positive scale are placed below the marker at
                            // marker + (estimatedTotalHeight - pixel of their magnitude), the
                            // reverse of GetYValue's reflection.
                            if (value < 0)
                            {
                                double mirroredPixel = this.GetYPixel(value * -1, min, max, height, false);
                                return this.yZeroMarker + (this.estimatedTotalHeight - mirroredPixel);
                            }

                            break;
                        }

                    case LogarithmicScaleEngine.ScaleBoundsType.Negative:
                        {
                            isNegative = true;
                            this.PrepareMaxMin(ref min, ref max);
                            regionValue = value * -1;
                            // Positive values on a negative scale are placed above the marker by
                            // subtracting their inverted-mapping pixel from it.
                            if (value > 0)
                            {
                                double invertedPixel = this.GetYPixel(value, min, max, height, true);
                                return invertedPixel * -1 + this.yZeroMarker;
                            }

                            break;
                        }
                }
            }

            double regionPixel = this.GetYPixel(regionValue, min, max, regionHeight, isNegative);
            double result = regionPixel;
            // The region pixel is moved into panel coordinates. If the upper side is larger, a
            // positive value becomes marker - (regionHeight - regionPixel); e.g. marker 300,
            // region 100 and pixel 60 give 260. Negative values are shifted down by the marker.
            if (this.IsMirrored(height))
            {
                if (!this.isLowRegionMarker && value > this.zeroThreshold)
                {
                    result = this.yZeroMarker - (regionHeight - regionPixel);
                }
                else if (value < this.zeroThreshold)
                {
                    result += this.yZeroMarker;
                }
            }

            return result;
        }

        public double PrepareValueForFormatting(double value)
        {
            if (IsZero(value))
            {
                return 0;
            }

            return value;
        }

        private bool IsMirrored(double height)
        {
            // NaN fails both comparisons, and a marker at exactly 0 or at the height is not
            // treated as mirrored.
            return this.yZeroMarker > 0 && this.yZeroMarker < height;
        }

        private bool IsFullPositiveAtZero()
        {
            return IsZero(this.panel.Min) && this.panel.Max > 0;
        }

        private bool IsFullNegativeAtZero()
        {
            return IsZero(this.panel.Max) && this.panel.Min < 0;
        }

        /// <summary>
        /// Turns bounds into positive ones for one side. A range crossing zero becomes the zero
        /// band up to the larger of the two helper results. Otherwise the helper result of min
        /// becomes max and that of max becomes min.
        /// </summary>
        private void PrepareMaxMin(ref double min, ref double max)
        {
            double absMin = JalvaDor.Commands.ShowHideInspectorFormCommand.Ⴃ(min, 587, 'ȁ');
            double absMax = JalvaDor.Commands.ShowHideInspectorFormCommand.Ⴃ(max, 987, 'Α');
            if (min < 0 && max > 0)
            {
                min = this.zeroThreshold;
                max = ((absMin > absMax) ? absMin : absMax);
                return;
            }

            max = absMin;
            min = absMax;
        }

        private bool IsZero(double value)
        {
            return value >= this.zeroThreshold.Invert() && value <= this.zeroThreshold;
        }

        /// <summary>
        /// isLowRegionMarker is left unchanged, since it is only read while the marker is inside
        /// the height.
        /// </summary>
        private void Initialize()
        {
            this.yZeroMarker = double.NaN;
            this.scaleBoundsType = LogarithmicScaleEngine.ScaleBoundsType.None;
            this.estimatedTotalHeight = double.NaN;
        }

        /// <summary>
        /// Labels are taken from pixel 8 downward every stepHeight until the height is passed, so
        /// the loop needs a positive stepHeight to end.
        /// </summary>
        private void GenerateScale(ScaleCalculationInfo info)
        {
            double pixel = 8;
            double previousLabel = double.NaN;
            this.scale.Clear();
            do
            {
                double label = this.GetYValue(pixel, info.Min, info.Max, info.Height);
                if (pixel == 4)
                {
                    label = label.RoundDown(this.panel.DecimalPrecision);
                }
                else if (label > 0)
                {
                    label = label.RoundDown(this.panel.DecimalPrecision);
                }
                else
                {
                    label = label.RoundUp(this.panel.DecimalPrecision);
                }

                // DefaultIfEmpty(NaN) makes the first label always differ from lastLabel, so it is
                // always added. Later repeats of the previous label are skipped.
                double lastLabel = this.scale.DefaultIfEmpty(double.NaN).LastOrDefault();
                if (lastLabel != label)
                {
                    // When labels pass from positive to negative, a 0 label is inserted between
                    // them.
                    if (previousLabel > 0 && label < 0)
                    {
                        this.scale.Add(0);
                    }

                    this.scale.Add(label);
                    previousLabel = label;
                }

                pixel += this.stepHeight;
            }
            while (pixel <= info.Height);
        }

        private void CalculatePositive(ScaleCalculationInfo info, out ScaleBound bounds)
        {
            this.Initialize();
            this.scaleBoundsType = LogarithmicScaleEngine.ScaleBoundsType.Positive;
            if (IsZero(info.Min))
            {
                // A Min in the zero band is raised to the threshold so the logarithmic mapping
                // gets a positive bound.
                info.Min = this.zeroThreshold;
            }

            if (info.IsAutoFit)
            {
                double padding = JalvaDor.Framework.Converter.EnumMatchToBooleanConverter.Ⴀ(info.Height * AutoFitPercentFactor, 695, 691);
                // The padded max is the value at a pixel above the top and the padded min the
                // value below the bottom. The min is then kept at or above the zero threshold.
                double paddedMax = this.GetYValue(padding * -1, info.Min, info.Max, info.Height, false).RoundUp(this.panel.DecimalPrecision);
                double paddedMin = this.GetYValue(info.Height + padding, info.Min, info.Max, info.Height, false).RoundDown(this.panel.DecimalPrecision);
                if (paddedMin < this.zeroThreshold)
                {
                    paddedMin = this.zeroThreshold;
                }

                info.Min = paddedMin;
                info.Max = paddedMax;
            }

            bounds = new ScaleBound
            {
                Min = info.Min,
                Max = info.Max
            };
            // This must run before GenerateScale, because the labels come from GetYValue, which
            // reads yZeroMarker and estimatedTotalHeight.
            this.SetEstimatedTotalHeight(info);
            this.GenerateScale(info);
        }

        private void CalculateNegative(ScaleCalculationInfo info, out ScaleBound bounds)
        {
            this.Initialize();
            this.scaleBoundsType = LogarithmicScaleEngine.ScaleBoundsType.Negative;
            if (IsZero(info.Max))
            {
                info.Max = this.zeroThreshold;
            }

            if (info.IsAutoFit)
            {
                double padding = JalvaDor.Framework.Converter.EnumMatchToBooleanConverter.Ⴀ(info.Height * AutoFitPercentFactor, 413, 409);
                // These calls use the public GetYValue, so the Negative branch just selected
                // handles the signs. The padded max is capped at the zero threshold.
                double paddedMax = this.GetYValue(padding * -1, info.Min, info.Max, info.Height).RoundUp(this.panel.DecimalPrecision);
                double paddedMin = this.GetYValue(info.Height + padding, info.Min, info.Max, info.Height).RoundDown(this.panel.DecimalPrecision);
                if (paddedMax > this.zeroThreshold)
                {
                    paddedMax = this.zeroThreshold;
                }

                info.Min = paddedMin;
                info.Max = paddedMax;
            }

            bounds = new ScaleBound
            {
                Min = info.Min,
                Max = info.Max
            };
            this.SetEstimatedTotalHeight(info);
            this.GenerateScale(info);
        }

        private void SetEstimatedTotalHeight(ScaleCalculationInfo info)
        {
            // Min at zero puts the marker at the bottom. Max at zero puts it at the top.
            if (IsZero(info.Min))
            {
                this.yZeroMarker = info.Height;
                this.estimatedTotalHeight = info.Height;
                return;
            }

            if (info.Min >= 0)
            {
                // For a range above zero, the marker is the pixel of the zero threshold, below the
                // drawing area, and that distance is the total height.
                this.yZeroMarker = this.GetYPixel(this.zeroThreshold, info.Min, info.Max, info.Height);
                this.estimatedTotalHeight = this.yZeroMarker;
                return;
            }

            if (IsZero(info.Max))
            {
                this.yZeroMarker = 0;
                this.estimatedTotalHeight = info.Height;
                return;
            }

            double absMax = JalvaDor.Commands.ShowHideInspectorFormCommand.Ⴃ(info.Max, 817, 'ͻ');
            double absMin = JalvaDor.Commands.ShowHideInspectorFormCommand.Ⴃ(info.Min, 232, '¢');
            // For a negative range clear of zero, the marker comes from the inverted mapping of
            // the threshold between the helper results of max and min.
            this.yZeroMarker = this.GetYPixel(this.zeroThreshold, absMax, absMin, info.Height, true);
            this.estimatedTotalHeight = JalvaDor.Commands.ShowHideInspectorFormCommand.Ⴃ(this.yZeroMarker, 549, 'ɯ') + info.Height;
        }

        /// <summary>
        /// Searches for the larger side's region height. For example, with originalHeight 400,
        /// newHeight 200 and the shift at pixel 120, totalHeight is 80 * 2 + 120 = 280. The next
        /// height is then 200 + 60 = 260, before the helper.
        /// </summary>
        private double CalculateBiggerMirroredHeight(double shift, double scaleMax, double originalHeight, double newHeight)
        {
            newHeight = TabInputText.Ⴍ(newHeight, 636, 570);
            double yPixel = this.GetYPixel(shift, this.zeroThreshold, scaleMax, newHeight, false);
            double totalHeight = TabInputText.Ⴍ((newHeight - yPixel) * 2 + yPixel, 457, 399);
            if (totalHeight == originalHeight)
            {
                return newHeight;
            }

            double num2;
            if (totalHeight < originalHeight)
            {
                num2 = newHeight + (originalHeight - totalHeight) / 2;
            }
            else
            {
                num2 = newHeight + (totalHeight - originalHeight) / 2;
            }

            num2 = TabInputText.Ⴍ(num2, 523, 589);
            // A height without a value yields NaN. Otherwise it recurses until the
            // helper-processed height stops changing or totalHeight equals originalHeight.
            if (!num2.HasValue())
            {
                return double.NaN;
            }

            if (num2 == newHeight)
            {
                return newHeight;
            }

            return this.CalculateBiggerMirroredHeight(shift, scaleMax, originalHeight, num2);
        }

        /// <summary>
        /// A range that crosses zero is made symmetric. Both bounds become ±largerSide, the larger side's
        /// measure, and the smaller side sets where the zero marker sits.
        /// </summary>
        private void CalculateMirrored(ScaleCalculationInfo info, out ScaleBound bounds)
        {
            this.Initialize();
            this.scaleBoundsType = LogarithmicScaleEngine.ScaleBoundsType.Mirrored;
            bounds = new ScaleBound
            {
                Min = info.Min,
                Max = info.Max
            };
            double absMin = JalvaDor.Commands.ShowHideInspectorFormCommand.Ⴃ(info.Min, 707, 'ʉ');
            double absMax = JalvaDor.Commands.ShowHideInspectorFormCommand.Ⴃ(info.Max, 274, 'Ř');
            this.isLowRegionMarker = absMin < absMax;
            double shift = this.isLowRegionMarker ? absMin : absMax;
            double largerSide = this.isLowRegionMarker ? absMax : absMin;
            if (info.IsAutoFit)
            {
                // Auto-fit extends the larger side to the value 10 px above the top, over the
                // range from the zero threshold to that side.
                largerSide = this.GetYValue(-10, this.zeroThreshold, largerSide, info.Height).RoundUp(this.panel.DecimalPrecision);
            }

            info.Max = largerSide;
            bounds.Max = largerSide;
            info.Min = largerSide * -1;
            bounds.Min = largerSide * -1;
            double num4 = this.CalculateBiggerMirroredHeight(shift, largerSide, TabInputText.Ⴍ(info.Height, 867, 805), TabInputText.Ⴍ(info.Height / 2, 644, 706));
            // When the helper check on num4 holds, the method stops here. yZeroMarker stays NaN
            // from Initialize and the label list stays empty.
            if (JalvaDor.LineStudies.Fibonacci.Ⴅ(num4, 982, 903))
            {
                return;
            }

            // The region height is measured from the top when the upper side is larger, and from
            // the bottom otherwise.
            this.yZeroMarker = (this.isLowRegionMarker ? num4 : (info.Height - num4));
            this.GenerateScale(info);
        }

        private double GetYPixel(double value, double scaleMin, double scaleMax, double height, bool isInverted)
        {
            double result = 0;
            // Zero values and non-positive bounds are replaced by the threshold so the helper
            // transform only sees positive input.
            if (value == 0)
            {
                value = this.zeroThreshold;
            }

            if (scaleMin <= 0)
            {
                scaleMin = this.zeroThreshold;
            }

            if (scaleMax <= 0)
            {
                scaleMax = this.zeroThreshold;
            }

            double tMin = JalvaDor.CalculatingAlgorithms.Indicators.ChaikinMoneyFlowVolume.Ⴈ(scaleMin, 989, 919);
            double tMax = JalvaDor.CalculatingAlgorithms.Indicators.ChaikinMoneyFlowVolume.Ⴈ(scaleMax, 796, 854);
            double tValue = JalvaDor.CalculatingAlgorithms.Indicators.ChaikinMoneyFlowVolume.Ⴈ(value, 865, 811);
            double pixelsPerUnit = height / (tMin - tMax);
            // Non-inverted, scaleMax maps to pixel 0 and scaleMin to height. Inverted reverses
            // this, measuring from scaleMin.
            if (isInverted)
            {
                result += pixelsPerUnit * (tMin - tValue);
            }
            else
            {
                result += pixelsPerUnit * (tValue - tMax);
            }

            return result;
        }

        private double GetYValue(double pixel, double scaleMin, double scaleMax, double height, bool isInverted)
        {
            double num = pixel;
            if (scaleMin <= 0)
            {
                scaleMin = this.zeroThreshold;
            }

            if (scaleMax <= 0)
            {
                scaleMax = this.zeroThreshold;
            }

            double num2 = JalvaDor.CalculatingAlgorithms.Indicators.ChaikinMoneyFlowVolume.Ⴈ(scaleMin, 388, 462);
            double num3 = JalvaDor.CalculatingAlgorithms.Indicators.ChaikinMoneyFlowVolume.Ⴈ(scaleMax, 0, 74);
            // With transformed min 0, transformed max 3, height 300 and pixel 100, num is 100 * (0
            // - 3) / 300 = -1. The non-inverted result is then 10^(3 - 1) = 100.
            num *= num2 - num3;
            num /= height;
            if (isInverted)
            {
                num = BindingCulture.Ⴅ(10, num2 - num, 43, '7');
            }
            else
            {
                num = Math.Pow(10, num3 + num);
            }

            return num;
        }

        /// <summary>
        /// Initialize resets this to None, and each Calculate method then sets its own case.
        /// </summary>
        private enum ScaleBoundsType
        {
            None = 0,
            Positive = 1,
            Negative = 2,
            Mirrored = 3
        }
    }
}
