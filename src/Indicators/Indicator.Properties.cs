using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using StockChartXDevExpress;

namespace JalvaDor.Indicators
{
    /// <summary>
    /// What the study's properties form (<see cref="IndicatorPropertiesXtraForm"/>) reads and writes:
    /// the study's own parameters, their descriptions and the moving averages a parameter offers.
    /// </summary>
    public abstract partial class Indicator
    {
        private static SortedList<string, IndicatorType> _maTypes;

        /// <summary>
        /// The moving averages (IndicatorType 0 to 7) by caption.
        /// </summary>
        public static SortedList<string, IndicatorType> MATypes
        {
            get { return _maTypes ?? (_maTypes = new SortedList<string, IndicatorType>(Enumerable.Range(0, 8).Cast<IndicatorType>().ToDictionary(t => t.ToStringCulture()))); }
        }

        /// <summary>
        /// The description of a parameter type: the first that a registered study gives it.
        /// </summary>
        public static string GetParamDescription(ParameterType parameterType)
        {
            return StockChartX_IndicatorsParameters.Indicators.SelectMany(i => i.Parameters)
                .Where(p => p.ParameterType == parameterType).Select(p => p.Description).FirstOrDefault(d => !string.IsNullOrEmpty(d));
        }

        /// <summary>
        /// Takes the values of the form's editors as the study's parameters (a moving average by
        /// its caption, points or percent as 1 or 2), the form's colour and thickness as those of
        /// its line, and calculates the study again. A study left in error throws its message,
        /// which the form shows at the edited control.
        /// </summary>
        public void CalculateIndicator(IndicatorPropertiesXtraForm form)
        {
            for (var i = 0; i < _indicatorParams.Count; i++)
            {
                var value = form.GetComboValues(i) ?? form.GetTextValue(i);
                if (value == null)
                {
                    continue;
                }

                var parameterType = _indicatorParams[i].ParameterType;
                if (parameterType == ParameterType.ptMAType || parameterType == ParameterType.ptPctDMAType)
                {
                    value = form.GetIndicatorType(i);
                }
                else if (parameterType == ParameterType.ptPointsOrPercent)
                {
                    value = Equals(value, Bars.PointsValue) ? 1 : 2;
                }

                _parameterValues[i] = _indicatorParams[i].ConvertParameterValue(value, _parameterValues[i]);
            }

            var lineIndex = _indicatorParams.FindIndex(p => !p.TwinParameter && p.ValueType == typeof(LineConfig));
            if (lineIndex >= 0)
            {
                _parameterValues[lineIndex] = new LineConfig(GetParamLine(_indicatorParams[lineIndex]) ?? new LineConfig())
                {
                    LineColor = form.Color,
                    LineWidth = (int)Math.Round(form.Tickness)
                };
            }
            else
            {
                StrokeColor = new SolidColorBrush(form.Color);
                StrokeThickness = form.Tickness;
            }

            ConfigChanged(true, true);
            if (HasError)
            {
                throw new InvalidOperationException(ErrorMessage);
            }
        }
    }
}
