/*
 * Builds IndicatorParameter descriptions for a moving-average selector and the settings that go
 * with it. The full additional-average builder creates period, shift and line-config parameters
 * and sets each one's visibility from the HiddenProperties flags. It then passes them as the
 * dependents of a selector parameter of type AdditionalMovingAverage, using the list-taking
 * CreateMovingAverage overload. CreateShift and CreateLineConfig can also be used on their own.
 * The two kinds of selector differ in whether None is offered: the plain selector leaves it out,
 * while the dependent-carrying selector keeps it, so the average can be switched off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaDor.Indicators;
using JalvaDor.PriceStyles;
using JalvaDor.LineStudies;
using JalvaDor.Framework.Extensions;
using JalvaDor;
using JalvaDor.PaintObjects;
using System.Windows;
using System.Windows.Media;
using System.Linq.Expressions;

namespace JalvaDor.Indicators.Parameters
{
    public static class MovingAverageParameterFactory
    {
        /// <summary>
        /// The bits combine. For example, Period | Shift (value 3) hides period and shift but
        /// leaves the line config visible, and All (-1) has every bit set, so every mask test below
        /// is nonzero.
        /// </summary>
        [Flags]
        public enum HiddenProperties
        {
            None = 0,
            All = -1,
            Period = 1 << 0,
            Shift = 1 << 1,
            LineConfig = 1 << 2
        }

        /// <summary>
        /// A new array is built on each read, so callers cannot change the shared list. The array
        /// order is the order of the choices, and None is included.
        /// </summary>
        private static MovingAverageType[] DefaultMovingAverageSelection
        {
            get
            {
                return new[]
                {
                    MovingAverageType.None, MovingAverageType.Simple, 
                    MovingAverageType.Exponential, MovingAverageType.Damped,
                    MovingAverageType.Weighted, MovingAverageType.Triangular
                };
            }
        }
        
        /// <summary>
        /// minRange and maxRange bound only the period parameter. visibleByDefault set to false
        /// overrides defaultValue and starts the selector at None.
        /// </summary>
        public static IndicatorParameter CreateAddictionalMovingAverage(MovingAverageType defaultValue = MovingAverageType.None, int defaultPeriod = 14, LineConfig defaultLineColorMovingAverage = null, double minRange = 3, double maxRange = 500,
          LinePattern defaultLineStyle = LinePattern.Solid, string label = "", string description = "", string periodLabel = null, string periodDescription = null,
          HiddenProperties hiddenProperties = HiddenProperties.None, string labelMovingAverageLine = "", bool visibleByDefault = true, Color? markColor = null)
        {
            // Dependents are added in a fixed order: period, shift, line config.
            var dependentParameters = new List<IndicatorParameter>(3);

            var periodParameter = IndicatorParameterFactory.CreatePeriod(ParameterType.ptPeriodsMM, defaultPeriod, minRange, maxRange, periodLabel, periodDescription);

            // If the Period bit is clear, visibility comes from a rule built by
            // ValidationRuleFactory.Difference from MovingAverageType.None; if it is set, the
            // parameter is always hidden.
            if ((hiddenProperties & HiddenProperties.Period) == 0)
            periodParameter.IsVisible = ValidationRuleFactory.Difference(MovingAverageType.None);
            else
                periodParameter.IsVisible = ValidationRuleFactory.SetBoolean(false);

            dependentParameters.Add(periodParameter);

            // The shift always uses ptShiftMM, with its default of 0.0 and its range of -100 to
            // 100.
            var shiftParameter = CreateShift(ParameterType.ptShiftMM);

            if ((hiddenProperties & HiddenProperties.Shift) == 0)
            shiftParameter.IsVisible = ValidationRuleFactory.Difference(MovingAverageType.None);
            else
                shiftParameter.IsVisible = ValidationRuleFactory.SetBoolean(false);

            dependentParameters.Add(shiftParameter);

            // hasScaleMarker is passed as false, so this line config gets no scale-marker
            // validator.
            var lineConfigParameter = CreateLineConfig(ParameterType.MovingAverageLine, defaultLineStyle, false);
            lineConfigParameter.TwinParameter = true;

            if ((hiddenProperties & HiddenProperties.LineConfig) == 0)
            lineConfigParameter.IsVisible = ValidationRuleFactory.Difference(MovingAverageType.None);
            else
                lineConfigParameter.IsVisible = ValidationRuleFactory.SetBoolean(false);

            // This replaces the whole default LineConfig, so defaultLineStyle is dropped whenever
            // a config object is supplied.
            if (defaultLineColorMovingAverage != null)
            lineConfigParameter.DefaultValue = defaultLineColorMovingAverage;

            // Runs after the replacement, so markColor overrides the colour of whichever default
            // is in place. When the caller passed defaultLineColorMovingAverage, this sets the
            // colour on that same object.
            if (markColor.HasValue)
                ((LineConfig)lineConfigParameter.DefaultValue).LineColor = markColor.Value;

            // With an empty label, the parameter keeps the text that follows from its name.
            if (!string.IsNullOrEmpty(labelMovingAverageLine))
            lineConfigParameter.Text = labelMovingAverageLine;

            dependentParameters.Add(lineConfigParameter);

            // Not shown by default, the average starts off.
            if (!visibleByDefault)
                defaultValue = MovingAverageType.None;

            // The period, shift and line config travel only as DependentParams of this selector.
            return CreateMovingAverage(ParameterType.AdditionalMovingAverage, dependentParameters, defaultValue, label, description);           
        }
        
        /// <summary>
        /// The additional moving average with the settings of <paramref name="parameterType"/> hidden.
        /// </summary>
        public static IndicatorParameter CreateAddictionalMovingAverage(HiddenProperties parameterType)
        {
            // All other arguments keep their defaults: period 14 within 3 to 500, a solid line,
            // the selector starting at None, and no labels.
            return CreateAddictionalMovingAverage(hiddenProperties: parameterType);
        }

        public static IndicatorParameter CreateShift(ParameterType parameterType = ParameterType.ptShiftMM)
        {
          // A plain double with no validator of its own; the range is attached just below.
          IndicatorParameter parameter = new 
                                IndicatorParameter()
                                    {
                                        Name = Indicator.GetParamName(parameterType), 
                                        ParameterType = parameterType,
                                        DefaultValue = 0.0,
                                        ShowInLabel = false,
                                        ValueType = typeof(double)
                                    };

            parameter.Range = new NumericalRange(-100, 100);
            return parameter;
        }

        public static IndicatorParameter CreateLineConfig(ParameterType parameterType = ParameterType.MovingAverageLine,
          LinePattern defaultLineStyle = LinePattern.Solid, bool hasScaleMarker = false)
        {
            // The default colour is looked up per parameter type, so each numbered line type can
            // get its own colour.
            var  movingAverageLine = new IndicatorParameter
                           {
                               Name = Indicator.GetParamName(parameterType), ParameterType = parameterType,
                          ShowInLabel = false,
                               DefaultValue = new LineConfig
                                            {
                                        LineColor = IndicatorParameterFactory.GetDefaultColor(parameterType),
                                        LineStyle = defaultLineStyle
                                            },
                        ValueType = typeof (LineConfig),
                        LineConfigDrawingValidator = ValidationRuleFactory.EnumList(new object[] { SeriesTypeEnum.stLineChart })
                           };

            // When asked for, offers Hidden and Visible as the scale-marker choices.
            if (hasScaleMarker)
                movingAverageLine.ShowScaleMarkerValidator = ValidationRuleFactory.EnumList(
                    new object[] { ShowScaleMarkerStyle.Hidden, ShowScaleMarkerStyle.Visible });
            return movingAverageLine;
        }

        public static IndicatorParameter CreateMovingAverage(string label = "", ParameterType parameterType = ParameterType.MovingAverage
          , MovingAverageType defaultMovingAverageType = MovingAverageType.Simple, string description = "")
        {
            // A non-empty label becomes the Name itself; otherwise the name comes from the
            // parameter type. None is filtered out of the enum validator, leaving five choices,
            // Simple through Triangular, so this selector cannot be switched off.
            var parameter = new IndicatorParameter
            {
                Name = !string.IsNullOrEmpty(label) ? label : Indicator.GetParamName(parameterType),
                ParameterType = parameterType,
                DefaultValue = defaultMovingAverageType,
                ValueType = typeof(MovingAverageType),
                OwnerName = string.Empty,
                EnumValidator = ValidationRuleFactory.EnumList<MovingAverageType>(DefaultMovingAverageSelection.Where(item => item != MovingAverageType.None))
            };

            if (!string.IsNullOrEmpty(description)) 
                parameter.Description = description;

            return parameter;
        }

        public static IndicatorParameter CreateMovingAverage(ParameterType parameterType, MovingAverageType defaultMovingAverageType)
        {
            // Passing an empty label makes Name fall back to
            // Indicator.GetParamName(parameterType).
            return CreateMovingAverage(string.Empty, parameterType, defaultMovingAverageType);
        }

        public static IndicatorParameter CreateMovingAverage(ParameterType type, List<IndicatorParameter> dependentParameters, MovingAverageType defaultValue = MovingAverageType.None, string label = "", string description = "")
        {
            // Unlike the label-first overload, Name always comes from the type and the label only
            // sets Text. The validator keeps all six choices, including None.
            var param = new IndicatorParameter
            {
                Name = Indicator.GetParamName(type),
                ParameterType = type,
                DefaultValue = defaultValue,
                ValueType = typeof(MovingAverageType),
                EnumValidator = ValidationRuleFactory.EnumList<MovingAverageType>(DefaultMovingAverageSelection),
                DependentParams = dependentParameters
            };

            if (!string.IsNullOrEmpty(label)) param.Text = label;
            if (!string.IsNullOrEmpty(description)) param.Description = description;

            return param;
        }
    }
}
