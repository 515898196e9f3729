using JalvaDor.Extensions;
using JalvaDor.Serialization;
using DO = JalvaDor.Serialization.DataObjects;

namespace JalvaDor.Indicators
{
    /// <summary>
    /// The study in a saved chart (<see cref="DO.Indicator"/>): its type, name, panel, parameters
    /// and paint, and back (<see cref="Extensions.FromSerialized"/>).
    /// </summary>
    public abstract partial class Indicator
    {
        /// <summary>
        /// Drawn as a line whatever its line's drawing.
        /// </summary>
        public bool ForceLinearChart { get; set; }

        /// <summary>
        /// Drawn as an oscillator, around zero; the histogram of this version always stands on zero.
        /// </summary>
        public bool ForceOscilatorPaint { get; set; }

        internal override void Paint()
        {
            if (ForceLinearChart)
            {
                SeriesType = SeriesTypeEnum.stLineChart;
            }

            base.Paint();
        }

        /// <summary>
        /// The study as a chart saves it; each parameter's value as text, as a configuration saves
        /// its defaults (IndicatorConfig.CreateDefaultData), which
        /// <see cref="IndicatorParameter.ConvertParameterValue"/> reads back.
        /// </summary>
        public DO.Indicator Serialize()
        {
            var serialized = new DO.Indicator
            {
                Name = Name,
                FullName = FullName,
                Type = IndicatorType,
                PanelIndex = Panel.Index,
                OHLCType = OHLCType,
                SeriesType = SeriesType,
                StrokeColor = StrokeColor == null ? null : StrokeColor.ToString(),
                StrokePattern = StrokePattern,
                StrokeThickness = StrokeThickness,
                UpColor = UpColor == null ? null : UpColor.ToString(),
                DownColor = DownColor == null ? null : DownColor.ToString(),
                CanForceLinearChart = ForceLinearChart,
                CanForceOscilatorPaint = ForceOscilatorPaint,
                SeriesVisibilityState = SeriesVisibility == SeriesVisibility.Hidden ? SeriesVisibilityState : SeriesVisibility
            };
            for (var i = 0; i < _indicatorParams.Count; i++)
            {
                var value = _parameterValues[i];
                var text = value is double ? FormatDefinition.ReplaceDecimalSeparator(value.DefaultIfNull()) : value == null ? null : value.ToString();
                serialized.Parameters.Add(new DO.IndicatorParameter(_indicatorParams[i].ParameterType, text));
            }

            return serialized;
        }

        /// <summary>
        /// Takes the saved study's parameters, those its type still has, and its paint.
        /// </summary>
        public void Deserialize(DO.Indicator source)
        {
            foreach (var parameter in source.Parameters)
            {
                SetParameterValue(parameter.Key, parameter.Value);
            }

            this.FromSerialized(source);
        }
    }
}
