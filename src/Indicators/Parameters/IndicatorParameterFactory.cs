/*
 * Builds the IndicatorParameter objects that describe an indicator's editable settings: periods,
 * scales, source series, lines, multipliers, labels, yes/no switches and enum choices. Each one
 * gets a name, a parameter type, a default value, its value type and, where set, a validator that
 * limits the choices. Composite builders chain the simpler ones. For example, CreateMaxMinLines
 * feeds CreateOnlyLineChart and CreatePeriod into CreateYesNoOption, and the line builders all
 * route through the four-argument CreateLine. Some parameters carry DependentParams whose
 * IsVisible rule is tied to a value of their owner, and default colours come from
 * GetBrushDefaultColor, which reads ResourceColorScheme.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using JalvaDor.PriceStyles;
using JalvaDor.Resources;

namespace JalvaDor.Indicators.Parameters
{
    public static partial class IndicatorParameterFactory
    {
        /// <summary>
        /// Selects the histogram colour in GetBrushDefaultColor; Unknown means no histogram
        /// override, so the choice falls through to the stair flag and then the parameter type.
        /// </summary>
        public enum HistogramType
        {
            Unknown = 0,
            Up = 1,
            Down = 2,
        }

        /// <summary>
        /// Returns a yes/no switch, default No, that owns a period and a max/min line as
        /// dependents, and each dependent gets an equality rule on Yes as its IsVisible. With the
        /// defaults the period starts at 10 within a range of 3 to 500.
        /// </summary>
        public static IndicatorParameter CreateMaxMinLines(int defaultPeriod = 10, double minRange = 3, double maxRange = 500)
        {
            // Line-chart only, coloured by the MaxMinLine case of GetBrushDefaultColor.
            var line = CreateOnlyLineChart(ParameterType.MaxMinLine);
            var period = CreatePeriod(ParameterType.MaxMinPeriods, defaultPeriod, minRange, maxRange);

            // CreateYesNoOption sets IsVisible on both dependents and copies them into a new list,
            // period first and line second.
            return CreateYesNoOption(ParameterType.MaxMinLinesVisible, YesNoOption.No, new List<IndicatorParameter> { period, line });
        }

        /// <summary>
        /// Integer period parameter: defaultValue is boxed as int, while minRange, maxRange and
        /// step are doubles handed to NumericalRange unchanged. ShowInLabel is false, and Text and
        /// Description stay null unless given.
        /// </summary>
        public static IndicatorParameter CreatePeriod(ParameterType parameterType = ParameterType.ptPeriods, int defaultValue = 14, double minRange = 3, double maxRange = 500, string text = null, string description = null, double step = Double.NaN)
        {
            var result =  new IndicatorParameter()
            {
                Name = Indicator.GetParamName(parameterType),
                ParameterType = parameterType,
                DefaultValue = defaultValue,
                ShowInLabel = false,
                ValueType = typeof(int),
            };

            // step defaults to NaN and is passed through as is; the last constructor argument is
            // null.
            result.Range = new NumericalRange(minRange, maxRange, step, null);

             // Assigned after the initializer, so a null argument leaves these properties null.
             result.Text = text;
             result.Description = description;

            return result;
        }

        /// <summary>
        /// Scale with at most two elements, no grid and MaxMin labels; the optional filter is
        /// passed through as the ScaleLabelModeValidator.
        /// </summary>
        public static IndicatorParameter CreateMaxMinScale(EnumValidationCallback scaleLabelModeFilter = null)
        {
            // MinValue and MaxValue are set to the extreme double values and Values starts as an
            // empty list, as in CreateScaleConfig.
            var scaleConfig = new ScaleConfig() 
                                  {
                                      MinValue = double.MinValue, 
                                      MaxValue = double.MaxValue, 
                                      MaxElements = 2, 
                                      GridVisible = YesNoOption.No,
                                      ReadyOnlyValues = false,
                                      Values = new List<double>(),
                                      LabelMode = LabelMode.MaxMin
                                  };

            return CreateScaleParameter(scaleConfig, scaleLabelModeFilter);
        }
        
        /// <summary>
        /// Default scale: up to 10 elements, grid shown, Auto labels. Each call returns a new
        /// object with its own Values list, so parameters built from it share no state.
        /// </summary>
        public static ScaleConfig CreateScaleConfig()
        {
            var scaleConfig = new ScaleConfig()
            {
                MinValue = double.MinValue,
                MaxValue = double.MaxValue,
                MaxElements = 10,
                GridVisible = YesNoOption.Yes,
                ReadyOnlyValues = false,
                Values = new List<double>(),
                LabelMode = LabelMode.Auto
            };
            return scaleConfig;
        }
        
        /// <summary>
        /// A null scaleConfig is replaced by a fresh CreateScaleConfig result. A supplied one is
        /// stored by reference, so later changes to it show through DefaultValue.
        /// </summary>
        public static IndicatorParameter CreateScaleParameter(ScaleConfig scaleConfig = null, EnumValidationCallback scaleLabelModeFilter = null)
        {
            // TwinParameter false and an empty OwnerName are set explicitly here.
            var result = new IndicatorParameter()
            {
                Name = CultureResource.INDICATOR_PARAMETER_SCALE,
                ParameterType = ParameterType.ptIndicatorScale,
                DefaultValue = scaleConfig ?? CreateScaleConfig(),
                ValueType = typeof(ScaleConfig),
                TwinParameter = false,
                OwnerName = String.Empty,
                ScaleLabelModeValidator = scaleLabelModeFilter
            };

            return result;
        }

        /// <summary>
        /// Source series parameter whose validator admits six series: Close, TypicalPrice,
        /// WeightedClose, Open, High and Low. The default is stored as given, whether or not it is
        /// in that list.
        /// </summary>
        public static IndicatorParameter CreateSourceSeries(SeriesTypeOHLC defaultValue = SeriesTypeOHLC.Close, ParameterType parameterType = ParameterType.ptSourceSeries, string description = null)
        {
            var result = new IndicatorParameter()
            {
                Name = CultureResource.INDICATOR_PARAMETER_SOURCE_SERIES,
                ParameterType = parameterType,
                DefaultValue = defaultValue,
                ValueType = typeof(SeriesTypeOHLC),
                EnumValidator = ValidationRuleFactory.EnumList(new object[] { SeriesTypeOHLC.Close, SeriesTypeOHLC.TypicalPrice, SeriesTypeOHLC.WeightedClose, SeriesTypeOHLC.Open, SeriesTypeOHLC.High, SeriesTypeOHLC.Low })
            };
            // Only a non-null description overwrites Description; an empty string does overwrite
            // it.
            if (description != null)
                result.Description = description;
            return result;
        }

        /// <summary>
        /// Yes/no switch, default Yes, with its description taken from the culture resources.
        /// </summary>
        public static IndicatorParameter CreateRealTime(YesNoOption defaultValue = YesNoOption.Yes)
        {
            var result = new IndicatorParameter()
            {
                Name = CultureResource.INDICATOR_PARAMETER_REALTIME,
                ParameterType = ParameterType.ptRealTime,
                DefaultValue = defaultValue,
                ValueType = typeof(YesNoOption),
                EnumValidator = ValidationRuleFactory.CreateYesNoEnumList(),
                Description = CultureResource.DESCRIPTION_INDICATOR_REALTIME
            };

            return result;
        }

        /// <summary>
        /// Same shape as CreateRealTime, but the default is No and the type is
        /// ParameterType.Symmetrize.
        /// </summary>
        public static IndicatorParameter CreateSymmetrize(YesNoOption defaultValue = YesNoOption.No)
        {
            var result = new IndicatorParameter()
            {
                Name = CultureResource.INDICATOR_PARAMETER_SYMMETRIZE,
                ParameterType = ParameterType.Symmetrize,
                DefaultValue = defaultValue,
                ValueType = typeof(YesNoOption),
                EnumValidator = ValidationRuleFactory.CreateYesNoEnumList(),
                Description = CultureResource.INDICATOR_PARAMETER_SYMMETRIZE_DESCRIPTION
            };

            return result;
        }

        /// <summary>
        /// Base line builder behind the other CreateLine overloads and behind CreateOnlyLineChart
        /// and CreateOnlyHistogramLine. With no lineConfig it makes a line chart coloured by
        /// GetDefaultColor for parameterType. The drawing validator allows line, histogram and
        /// up/down histogram.
        /// </summary>
        public static IndicatorParameter CreateLine(ParameterType parameterType = ParameterType.ptIndicatorLine, LineConfig lineConfig = null, string label = "", string description = "")
        {
            // A caller's lineConfig is used as is, and the same instance becomes DefaultValue. Its
            // ParameterType, drawing and colour are not touched here, even if they differ from
            // parameterType.
            lineConfig = lineConfig ?? new LineConfig()
                                           {
                                               ParameterType = parameterType, 
                                               LineDrawing = SeriesTypeEnum.stLineChart, 
                                               LineColor = GetDefaultColor(parameterType, IndicatorType.Unknown)
                                           };

            // A null or empty label falls back to the parameter's name, and the result serves as
            // both Name and Text.
            if(string.IsNullOrEmpty(label))
                label = Indicator.GetParamName(parameterType);

            var result = new IndicatorParameter()
            {
                Name = label,
                ParameterType = parameterType,
                ShowInLabel = false,
                DefaultValue = lineConfig,
                ValueType = typeof(LineConfig),
                LineConfigDrawingValidator = ValidationRuleFactory.EnumList(new object[]
                                                                                                {
                                                                                                    SeriesTypeEnum.stLineChart,
                                                                                                    SeriesTypeEnum.stHistogram, 
                                                                                                    SeriesTypeEnum.stHistogramUpDown
                                                                                                }),
                Text = label,
                Description = description
            };

            return result;
        }

        /// <summary>
        /// A line in <paramref name="color"/>.
        /// </summary>
        public static IndicatorParameter CreateLine(ParameterType parameterType, LineConfig lineConfig, string label, Color color)
        {
            // Calls the four-argument overload with an empty description, then overwrites
            // LineColor on the DefaultValue config, which is the caller's own lineConfig when one
            // was passed.
            var result = CreateLine(parameterType, lineConfig, label);
            ((LineConfig)result.DefaultValue).LineColor = color;
            return result;
        }

        /// <summary>
        /// A line whose up and down histogram bars take <paramref name="lineColorUp"/> and
        /// <paramref name="lineColorDown"/>.
        /// </summary>
        public static IndicatorParameter CreateLine(ParameterType parameterType, LineConfig lineConfig, Color lineColorUp, Color lineColorDown)
        {
            // Label and description default to empty, so the name comes from GetParamName.
            var result = CreateLine(parameterType, lineConfig);
            var line = (LineConfig)result.DefaultValue;
            // Only the up and down colours are set; LineColor stays at its default or at the
            // caller's value.
            line.LineColorUp = lineColorUp;
            line.LineColorDown = lineColorDown;
            return result;
        }

        /// <summary>
        /// Line restricted to line-chart drawing: the three-item validator from CreateLine is
        /// replaced by a one-item list.
        /// </summary>
        public static IndicatorParameter CreateOnlyLineChart(ParameterType parameterType = ParameterType.ptIndicatorLine, LineConfig lineConfig = null, string label = "", Color? color = null, string description = "")
        {
            var result = CreateLine(parameterType, lineConfig, label, description);

            result.LineConfigDrawingValidator = ValidationRuleFactory.EnumList(new object[] { SeriesTypeEnum.stLineChart });

            // The default colour for parameterType is written over LineColor whether the config
            // came from the caller or was built by CreateLine, so a colour carried by a caller's
            // config is replaced.
            var defaultColor = GetDefaultColor(parameterType, IndicatorType.Unknown);

            var config = result.DefaultValue as LineConfig; //It can not be null
            config.LineColor = defaultColor;
            // Reassigning DefaultValue stores the same object again, since config is a reference
            // to it.
            result.DefaultValue = config;

            return result;
        }

        /// <summary>
        /// Narrows the drawing validator to histogram and up/down histogram; everything else comes
        /// from CreateLine.
        /// </summary>
        public static IndicatorParameter CreateOnlyHistogramLine(ParameterType parameterType = ParameterType.ptIndicatorLine, LineConfig lineConfig = null, string label = "")
        {
            var result = CreateLine(parameterType, lineConfig, label);

            result.LineConfigDrawingValidator = ValidationRuleFactory.EnumList(new object[] { SeriesTypeEnum.stHistogram, SeriesTypeEnum.stHistogramUpDown });

            return result;
        }

        /// <summary>
        /// Double-valued multiplier shown with the standard P0 format, under which 1 renders as 100
        /// percent and 0.5 as 50 percent. The default range is 0.01 to 100.
        /// </summary>
        public static IndicatorParameter CreateMultiplier(string label = "", double defaultValue = 1, double minRange = 0.01, double maxRange = 100)
        {
            // An empty or null label takes the name of ParameterType.Multiplier.
            if (String.IsNullOrEmpty(label))
                label = Indicator.GetParamName(ParameterType.Multiplier);

            var result = new IndicatorParameter
            {
                Name = label,
                ParameterType = ParameterType.Multiplier,
                DefaultValue = defaultValue,
                ShowInLabel = false,
                ValueType = typeof(double),
                LabelFormat = "P0",
                Range = new NumericalRange(minRange, maxRange)
            };

            return result;
        }

        /// <summary>
        /// A multiplier of <paramref name="parameterType"/>, named after it.
        /// </summary>
        public static IndicatorParameter CreateMultiplier(ParameterType parameterType, double defaultValue = 1, double minRange = 0.01, double maxRange = 100)
        {
            // Passing a string selects the label overload. Its ParameterType.Multiplier is then
            // replaced, so both the name and the type come from parameterType.
            var result = CreateMultiplier(Indicator.GetParamName(parameterType), defaultValue, minRange, maxRange);
            result.ParameterType = parameterType;
            return result;
        }

        /// <summary>
        /// Text label parameter whose default is an empty string; its begin-edit processor comes
        /// from MaxStringLength with 12.
        /// </summary>
        public static IndicatorParameter CreateLabel(string defaultValue = "", string text = null, string description = null)
        {
            var result = new IndicatorParameter()
            {
                Name = CultureResource.INDICATOR_PARAMETER_LABEL,
                ParameterType = ParameterType.ptIndicatorLabel,
                DefaultValue = defaultValue,
                ValueType = typeof(string),
                BeginEditProcessor = EditProcessorFactory.MaxStringLength(12)
            };

            result.Text = text;
            result.Description = description;
            return result;
        }

        /// <summary>
        /// Generic yes/no switch. When dependentParams has items, each one's IsVisible is replaced
        /// by an equality rule on activateDependentsValue, or on Yes when that is null, and the
        /// owner keeps a copy of the list. Example: dependents [a] with activateDependentsValue No
        /// give a an Equality(No) rule.
        /// </summary>
        public static IndicatorParameter CreateYesNoOption(ParameterType parameterType,
                                                           YesNoOption defaultValue,
                                                           IList<IndicatorParameter> dependentParams = null,
                                                           YesNoOption? activateDependentsValue = null)
        {
            var yesNoParam = new IndicatorParameter()
                                 {
                                     Name = Indicator.GetParamName(parameterType),
                                     ParameterType = parameterType,
                                     DefaultValue = defaultValue,
                                     ValueType = typeof(YesNoOption),
                                     OwnerName = String.Empty,
                                     EnumValidator = ValidationRuleFactory.EnumList<YesNoOption>(),
                                 };

            // A null or empty list skips this block, so DependentParams is not assigned.
            if (dependentParams != null && dependentParams.Count > 0)
            {
                foreach (var dependentParam in dependentParams)
                {
                    // The passed parameters are changed in place, so an object that already had a
                    // visibility rule from another owner loses it.
                    dependentParam.IsVisible
                        = ValidationRuleFactory.Equality(activateDependentsValue.HasValue
                                                             ? activateDependentsValue.Value
                                                             : YesNoOption.Yes);
                }
                // The new list isolates DependentParams from later adds or removals on the
                // caller's list, but the parameter objects themselves are shared.
                yesNoParam.DependentParams = new List<IndicatorParameter>(dependentParams);
            }

            return yesNoParam;
        }

        /// <summary>
        /// Enum choice with no EnumValidator set; CreateTypeCalcPercentageOrAbsolute below follows
        /// the same pattern.
        /// </summary>
        public static IndicatorParameter CreateTypeCalc(PercentageOrDiference defaultValue = PercentageOrDiference.Percentage)
        {
            var result = new IndicatorParameter()
            {
                Name = Indicator.GetParamName(ParameterType.ptTypeCalc),
                ParameterType = ParameterType.ptTypeCalc,
                DefaultValue = defaultValue,
                ValueType = typeof(PercentageOrDiference),
            };
            return result;
        }

        public static IndicatorParameter CreateTypeCalcPercentageOrAbsolute(PercentageOrAbsolute defaultValue = PercentageOrAbsolute.Absolute)
        {
            var result = new IndicatorParameter()
            {
                Name = Indicator.GetParamName(ParameterType.ptTypeCalcPercentageOrAbsolute),
                ParameterType = ParameterType.ptTypeCalcPercentageOrAbsolute,
                DefaultValue = defaultValue,
                ValueType = typeof(PercentageOrAbsolute),
            };
            return result;
        }

        /// <summary>
        /// The validator lists every Level value except Unknown, in the order Enum.GetValues
        /// returns them.
        /// </summary>
        public static IndicatorParameter CreateLevels(Level defaultValue = Level.Infinite)
        {
            var result = new IndicatorParameter()
            {
                Name = Indicator.GetParamName(ParameterType.ptLevel),
                ParameterType = ParameterType.ptLevel,
                DefaultValue = defaultValue,
                ValueType = typeof(Level),
                EnumValidator = ValidationRuleFactory.EnumList(Enum.GetValues(typeof(Level)).OfType<Level>().Where(item => item != Level.Unknown))
            };
            return result;
        }

        /// <summary>
        /// Same pattern for ResistanceAndSupportMethod: default Narrow, with Unknown left out of
        /// the validator.
        /// </summary>
        public static IndicatorParameter CreateResitanceAndSupportMethod(ResistanceAndSupportMethod defaultValue = ResistanceAndSupportMethod.Narrow)
        {
            var result = new IndicatorParameter()
                             {
                                 Name = Indicator.GetParamName(ParameterType.ptResistanceAndSupport),
                                 ParameterType = ParameterType.ptResistanceAndSupport,
                                 DefaultValue = defaultValue,
                                 ValueType = typeof(ResistanceAndSupportMethod),
                                 EnumValidator =
                                     ValidationRuleFactory.EnumList(
                                         Enum.GetValues(typeof (ResistanceAndSupportMethod)).OfType<ResistanceAndSupportMethod>().Where(
                                             item => item != ResistanceAndSupportMethod.Unknown))
                             };
            return result;
        }

        /// <summary>
        /// The validator allows exactly Percentage and Log.
        /// </summary>
        public static IndicatorParameter CreateTypeCalcPercentageOrLog(PercentageOrLog defaultValue = PercentageOrLog.Percentage)
        {
            var result = new IndicatorParameter()
                             {
                                 Name = Indicator.GetParamName(ParameterType.ptTypeCalcPercentageOrLog),
                                 ParameterType = ParameterType.ptTypeCalcPercentageOrLog,
                                 DefaultValue = defaultValue,
                                 ValueType = typeof (PercentageOrLog),
                                 EnumValidator = ValidationRuleFactory.EnumList(new object[] { PercentageOrLog.Percentage, PercentageOrLog.Log })
                             };
            return result;
        }

        /// <summary>
        /// Intraday normalization choice, default LastPeriod, with two dependents. The reference
        /// date is visible for FixedDate and the fixed value for FixedValue.
        /// </summary>
        public static IndicatorParameter CreateIntradayOptions()
        {
            var dependent1Param = new IndicatorParameter()
                                  {
                                      Name =
                                          Indicator.GetParamName(
                                              ParameterType.ptReferenceDateIntraday),
                                      ParameterType =
                                          ParameterType.ptReferenceDateIntraday
                                  };
            // MaxDateFilter is a lambda that is read each time it is invoked, so it follows the
            // current date. DefaultValue below is fixed when this method runs.
            dependent1Param.Editor = new CustomCalendarEditor
                                         {
                                             MaxDateFilter = () => DateTime.Today.AddDays(-1),
                                             ShowToday = false,
                                             ShowTodayCircle = false
                                         };

            // Midnight of the day before creation; DateTime.Today already has no time part.
            dependent1Param.DefaultValue = DateTime.Today.Date.AddDays(-1);
            dependent1Param.ValueType = typeof (DateTime);
            dependent1Param.AutoOpenEditor = false;
            // Visibility rule equal to FixedDate, one of the owner's Normalization values.
            dependent1Param.IsVisible = ValidationRuleFactory.Equality(Normalization.FixedDate);

            // Built through CreateMultiplier, so it keeps the P0 format; the range is widened to
            // 100000 and the parameter type is changed afterwards.
            var dependent2Param = CreateMultiplier(Indicator.GetParamName(ParameterType.ptFixedValueIntraday), 1, 0.01, 100000);
            dependent2Param.ParameterType = ParameterType.ptFixedValueIntraday;
            dependent2Param.IsVisible = ValidationRuleFactory.Equality(Normalization.FixedValue);

            // The EnumValidator excludes only NoNormalization, so every other Normalization value
            // is admitted.
            var result = new IndicatorParameter()
            {
                Name = Indicator.GetParamName(ParameterType.ptIntradayOption),
                ParameterType = ParameterType.ptIntradayOption,
                DefaultValue = Normalization.LastPeriod,
                ValueType = typeof(Normalization),
                EnumValidator = ValidationRuleFactory.EnumList(Enum.GetValues(typeof(Normalization)).OfType<Normalization>().Where(item => item != Normalization.NoNormalization)),
                DependentParams = new List<IndicatorParameter>()
                    {
                        dependent1Param, dependent2Param
                    }
            };

            return result;
        }

        /// <summary>
        /// EOD counterpart of CreateIntradayOptions using the EOD parameter types. Its validator
        /// instead lists five values explicitly, so a Normalization member outside that list is not
        /// admitted here.
        /// </summary>
        public static IndicatorParameter CreateEODOptions()
        {
            var dependent1Param = new IndicatorParameter()
                                  {
                                      Name =
                                          Indicator.GetParamName(
                                              ParameterType.ptReferenceDateEOD),
                                      ParameterType =
                                          ParameterType.ptReferenceDateEOD
                                  };
            dependent1Param.Editor = new CustomCalendarEditor
                                         {
                                             MaxDateFilter = () => DateTime.Today.AddDays(-1),
                                             ShowToday = false,
                                             ShowTodayCircle = false
                                         };

            dependent1Param.DefaultValue = DateTime.Today.Date.AddDays(-1);
            dependent1Param.ValueType = typeof (DateTime);
            dependent1Param.AutoOpenEditor = false;
            dependent1Param.IsVisible = ValidationRuleFactory.Equality(Normalization.FixedDate);

            var dependent2Param = CreateMultiplier(Indicator.GetParamName(ParameterType.ptFixedValueEOD), 1, 0.01, 100000);
            dependent2Param.ParameterType = ParameterType.ptFixedValueEOD;
            dependent2Param.IsVisible = ValidationRuleFactory.Equality(Normalization.FixedValue);

            var result = new IndicatorParameter()
            {
                Name = Indicator.GetParamName(ParameterType.ptEODOption),
                ParameterType = ParameterType.ptEODOption,
                DefaultValue = Normalization.LastPeriod,
                ValueType = typeof(Normalization),
                EnumValidator = ValidationRuleFactory.EnumList(
                    new object[] { Normalization.LastPeriod, Normalization.EndLastMonth, Normalization.EndLastYear, Normalization.FixedDate, Normalization.FixedValue }), DependentParams = new List<IndicatorParameter>()
                    {
                        dependent1Param,
                        dependent2Param
                    }
            };
            return result;
        }

        /// <summary>
        /// Shortcut for callers that need a Color. It never passes histogram or stair arguments, so
        /// those branches are not reached from here. The cast requires the scheme to return a
        /// SolidColorBrush, otherwise InvalidCastException is thrown.
        /// </summary>
        public static Color GetDefaultColor(ParameterType parameterType, IndicatorType indicatorType = IndicatorType.Unknown)
        {
            return ((SolidColorBrush)GetBrushDefaultColor(parameterType, indicatorType)).Color;
        }

        /// <summary>
        /// Picks a brush in order of precedence: a ParabolicSAR indicator, then a known histogram
        /// type, then a stair flag, then the parameter type. Example: ParameterType.Pivot with
        /// HistogramType.Down returns NegativeHistogram, not Pivot.
        /// </summary>
        public static Brush GetBrushDefaultColor(ParameterType parameterType, IndicatorType indicatorType = IndicatorType.Unknown, HistogramType histogramType = HistogramType.Unknown, bool? isUpperStair = null)
        {
            // Fallback for parameter types that the switch does not list.
            Brush result = ResourceColorScheme.Get(ResourceColorScheme.ColorKey.Studies1stLine);

            if (indicatorType == IndicatorType.ParabolicSAR)
                return ResourceColorScheme.Get(ResourceColorScheme.ColorKey.Parabolic);

            // Any histogramType other than Unknown and Up maps to the negative colour.
            if (histogramType != HistogramType.Unknown)
            {
                if (histogramType == HistogramType.Up)
                    return ResourceColorScheme.Get(ResourceColorScheme.ColorKey.PositiveHistogram);
                return ResourceColorScheme.Get(ResourceColorScheme.ColorKey.NegativeHistogram);
            }

            // true picks UpperStair and false picks LowerStair; null moves on to the switch.
            if (isUpperStair.HasValue)
            {
                return ResourceColorScheme.Get(isUpperStair.Value
                                                   ? ResourceColorScheme.ColorKey.UpperStair
                                                   : ResourceColorScheme.ColorKey.LowerStair);
            }

            switch (parameterType)
            {
                // These cases set the same brush as the fallback.
                case ParameterType.ptIndicatorLine:
                case ParameterType.MovingAverageLine1:
                case ParameterType.KLine:
                case ParameterType.MACDLine:
                case ParameterType.DonchianChannelLine:
                case ParameterType.MassIndexLine:
                case ParameterType.DeMarkTDILine:
                case ParameterType.ChaikinOscillatorLine:
                case ParameterType.VolumeIndexLine:
                case ParameterType.DetrendedPriceOscillatorLine:
                case ParameterType.ChaikinAD:
                case ParameterType.VolatilityHistoric:
                case ParameterType.VolatilityBands:
                    result = ResourceColorScheme.Get(ResourceColorScheme.ColorKey.Studies1stLine);
                    break;

                case ParameterType.MovingAverageLine2:
                case ParameterType.SignalLine:
                case ParameterType.AdditionalLine1:
                case ParameterType.DonchianChannelAverageLine:
                case ParameterType.MaxMinLine:
                    result = ResourceColorScheme.Get(ResourceColorScheme.ColorKey.Studies2stLine);
                    break;

                case ParameterType.MovingAverage3:
                case ParameterType.AdditionalLine2:
                    result = ResourceColorScheme.Get(ResourceColorScheme.ColorKey.Studies3stLine);
                    break;

                case ParameterType.MovingAverage4:
                    result = ResourceColorScheme.Get(ResourceColorScheme.ColorKey.Studies4stLine);
                    break;

                // MovingAverageLine, unlike MovingAverageLine1 and MovingAverageLine2, uses the
                // MovingAverages key.
                case ParameterType.MovingAverageLine:
                    result = ResourceColorScheme.Get(ResourceColorScheme.ColorKey.MovingAverages);
                    break;

                case ParameterType.ZigZag:
                    result = ResourceColorScheme.Get(ResourceColorScheme.ColorKey.ZigZag);
                    break;
                case ParameterType.Pivot:
                    result = ResourceColorScheme.Get(ResourceColorScheme.ColorKey.Pivot);
                    break;
                case ParameterType.PivotR3:
                    result = ResourceColorScheme.Get(ResourceColorScheme.ColorKey.PivotR3);
                    break;
                case ParameterType.PivotR2:
                    result = ResourceColorScheme.Get(ResourceColorScheme.ColorKey.PivotR2);
                    break;
                case ParameterType.PivotR1:
                    result = ResourceColorScheme.Get(ResourceColorScheme.ColorKey.PivotR1);
                    break;
                case ParameterType.PivotS1:
                    result = ResourceColorScheme.Get(ResourceColorScheme.ColorKey.PivotS1);
                    break;
                case ParameterType.PivotS2:
                    result = ResourceColorScheme.Get(ResourceColorScheme.ColorKey.PivotS2);
                    break;
                case ParameterType.PivotS3:
                    result = ResourceColorScheme.Get(ResourceColorScheme.ColorKey.PivotS3);
                    break;
                // The main symbol line takes the chart line colour rather than a studies colour.
                case ParameterType.ptMainSymbolLine:
                    result = ResourceColorScheme.Get(ResourceColorScheme.ColorKey.ColorChartLine);
                    break;
            }

            return result;
        }
        
        /// <summary>
        /// Formula choice, default DeferredValue; the validator allows DeferredValue and
        /// DeferredAverage.
        /// </summary>
        public static IndicatorParameter CreateFormula()
        {
            var result = new IndicatorParameter()
            {
                Name = CultureResource.INDICATOR_PARAMETER_FORMULA,
                ParameterType = ParameterType.ptFormula,
                DefaultValue = Formula.DeferredValue,
                ValueType = typeof(Formula),
                OwnerName = String.Empty,
                EnumValidator = ValidationRuleFactory.EnumList(new object[] { Formula.DeferredValue, Formula.DeferredAverage })
            };

            return result;
        }

        /// <summary>
        /// Default Close; every ApplyOver value except Unknown is allowed.
        /// </summary>
        public static IndicatorParameter CreateApplyOver()
        {
            var result = new IndicatorParameter()
            {
                Name = CultureResource.INDICATOR_PARAMETER_APPLY_OVER,
                ParameterType = ParameterType.ptApplyOver,
                DefaultValue = ApplyOver.Close,
                ValueType = typeof(ApplyOver),
                OwnerName = String.Empty,
                EnumValidator =
                    ValidationRuleFactory.EnumList(
                        Enum.GetValues(typeof (ApplyOver)).OfType<ApplyOver>().Where(item => item != ApplyOver.Unknown))
            };
            return result;
        }

        /// <summary>
        /// Default TrueRange; the validator allows TrueRange and TradingRange.
        /// </summary>
        public static IndicatorParameter CreateVolatility()
        {
            var result = new IndicatorParameter
                             {
                                 Name = CultureResource.INDICATOR_PARAMETER_VOLATILITY,
                                 ParameterType = ParameterType.ptVolatility,
                                 DefaultValue = Volatility.TrueRange,
                                 ValueType = typeof (Volatility),
                                 OwnerName = String.Empty,
                                 EnumValidator =
                                     ValidationRuleFactory.EnumList(
                                         new object[] {Volatility.TrueRange, Volatility.TradingRange})
                             };
            return result;
        }
    }
}
