using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using JalvaDor.Indicators.Parameters;

namespace JalvaDor.Indicators
{
    /// <summary>
    /// The study's parameters: those its type registers (<see cref="Init"/>), each with the study's
    /// own value, read by <see cref="GetParameterValue(ParameterType)"/>; a configuration
    /// (<see cref="IndicatorConfig"/>) is applied through <see cref="UpdateParameters"/> and
    /// <see cref="ConfigChanged"/>.
    /// </summary>
    public abstract partial class Indicator
    {
        private readonly List<IndicatorParameter> _indicatorParams = new List<IndicatorParameter>();
        private readonly List<object> _parameterValues = new List<object>();
        private LineConfig _lineParams;

        /// <summary>
        /// The parameters of the study, a dependent parameter after the one it depends on.
        /// </summary>
        public List<IndicatorParameter> IndicatorParams
        {
            get { return _indicatorParams; }
        }

        /// <summary>
        /// The line of the study: its drawing, colour, width and pattern.
        /// </summary>
        public LineConfig LineParams
        {
            get { return _lineParams; }
            set
            {
                _lineParams = value;
                if (value == null)
                {
                    return;
                }

                SeriesType = value.IsHistogram ? value.LineDrawing : SeriesTypeEnum.stLineChart;
                StrokeColor = new SolidColorBrush(value.LineColor);
                StrokeThickness = value.LineWidth;
                StrokePattern = value.LineStyle;
            }
        }

        /// <summary>
        /// The scale a panel of the study starts with.
        /// </summary>
        public ScaleConfig DefaultScaleConfig
        {
            get { return IndicatorParameterFactory.CreateScaleConfig(); }
        }

        /// <summary>
        /// Creates a study of <paramref name="indicatorType"/>, the class its type registered, on
        /// <paramref name="panel"/>; null for a type that none registers.
        /// </summary>
        public static Indicator Create(IndicatorType indicatorType, string name, ChartPanel panel)
        {
            var registered = StockChartX_IndicatorsParameters.Indicators.FirstOrDefault(i => i.IndicatorType == indicatorType);
            return registered == null ? null : (Indicator)Activator.CreateInstance(registered.CLRIndicatorType, name, panel);
        }

        /// <summary>
        /// The name a parameter type shows with.
        /// </summary>
        public static string GetParamName(ParameterType parameterType)
        {
            return parameterType.ToStringCulture();
        }

        /// <summary>
        /// The category a parameter shows under when it names none: the lines under the drawing,
        /// the others under the parameters.
        /// </summary>
        public static string GetDefaultParameterCategory(ParameterType parameterType)
        {
            var parameters = StockChartX_IndicatorsParameters.Indicators.SelectMany(i => i.Parameters).Where(p => p.ParameterType == parameterType);
            return parameters.Any(p => p.ValueType == typeof(LineConfig)) ? CultureResource.PROPERTY_CATEGORY_DRAWING : CultureResource.PROPERTY_CATEGORY_PARAMETER;
        }

        /// <summary>
        /// Takes the parameters the study's type registered, each at its default value.
        /// </summary>
        protected void Init()
        {
            _indicatorParams.Clear();
            _parameterValues.Clear();
            foreach (var parameter in StockChartX_IndicatorsParameters.GetIndicatorParameters(IndicatorType))
            {
                _indicatorParams.Add(parameter);
                _parameterValues.Add(parameter.DefaultValue);
            }
        }

        /// <summary>
        /// The value of the parameter of <paramref name="parameterType"/>; where another parameter
        /// stands for it under an alias and is the one shown, that one's. Null when the study has
        /// neither.
        /// </summary>
        public object GetParameterValue(ParameterType parameterType)
        {
            var index = _indicatorParams.FindIndex(p => p.ParameterType == parameterType);
            var aliases = Enumerable.Range(0, _indicatorParams.Count).Where(i => _indicatorParams[i].AliasParameterType == parameterType).ToList();
            if (aliases.Count > 0 && (index < 0 || !IsParameterShown(_indicatorParams[index])))
            {
                var shown = aliases.Where(i => IsParameterShown(_indicatorParams[i])).ToList();
                if (shown.Count > 0 || index < 0)
                {
                    index = shown.Count > 0 ? shown[0] : aliases[0];
                }
            }

            return index < 0 ? null : _parameterValues[index];
        }

        /// <summary>
        /// The value of the study's parameter at <paramref name="index"/>; its default where it
        /// has none and <paramref name="defaultIfNull"/>.
        /// </summary>
        public object GetParameterValue(int index, bool defaultIfNull)
        {
            var value = _parameterValues[index];
            return value == null && defaultIfNull ? _indicatorParams[index].DefaultValue : value;
        }

        /// <summary>
        /// Sets the parameter of <paramref name="parameterType"/>, the value first converted to the
        /// parameter's type (a text as saved, for instance).
        /// </summary>
        public void SetParameterValue(ParameterType parameterType, object value)
        {
            var index = _indicatorParams.FindIndex(p => p.ParameterType == parameterType);
            if (index >= 0)
            {
                _parameterValues[index] = value == null ? null : _indicatorParams[index].ConvertParameterValue(value, _parameterValues[index]);
            }
        }

        /// <summary>
        /// Takes the values of <paramref name="config"/>'s parameters.
        /// </summary>
        public void UpdateParameters(IndicatorConfig config)
        {
            for (var i = 0; i < _indicatorParams.Count; i++)
            {
                if (config.ContainsParameter(_indicatorParams[i]))
                {
                    _parameterValues[i] = config[_indicatorParams[i]];
                }
            }
        }

        /// <summary>
        /// The line of a line parameter: the study's value of it, as a line.
        /// </summary>
        public LineConfig GetParamLine(IndicatorParameter parameter)
        {
            var index = _indicatorParams.IndexOf(parameter);
            var value = index < 0 ? null : _parameterValues[index];
            var text = value as string;
            return text != null ? LineConfig.FromString(text, parameter.DefaultValue as LineConfig) : value as LineConfig;
        }

        /// <summary>
        /// Gives the twin line of <paramref name="ownerName"/> its line.
        /// </summary>
        public void SetLineConfig(string ownerName, LineConfig lineConfig)
        {
            var twin = LinkedSeries.OfType<Indicator>().FirstOrDefault(t => t.Name == ownerName || t.VisibleName == ownerName);
            if (twin != null)
            {
                twin.LineParams = lineConfig;
            }
        }

        /// <summary>
        /// Reads the parameters again (<see cref="OnConfigChanged"/>), calculating the study over
        /// again when <paramref name="recalculate"/> and repainting the chart when
        /// <paramref name="update"/>; its label follows.
        /// </summary>
        public void ConfigChanged(bool recalculate, bool update)
        {
            OnConfigChanged();
            if (recalculate)
            {
                Reset();
                Calculate();
            }

            if (ChartX == null)
            {
                return;
            }

            ChartX.UpdatePanelLabels(Panel);
            if (recalculate && ChartX.ShowTableValues)
            {
                ChartX.FillTableValues();
            }

            if (update)
            {
                ChartX.Update(true);
            }
        }

        /// <summary>
        /// Reads the study's parameters into its settings.
        /// </summary>
        public virtual void OnConfigChanged()
        {
        }

        /// <summary>
        /// The symbols a parameter of symbols offers: the chart's main symbol.
        /// </summary>
        public IList<string> EnumSymbols()
        {
            return ChartX == null || ChartX.MainSymbol.IsEmpty ? new List<string>() : new List<string> { ChartX.MainSymbol.Code };
        }

        /// <summary>
        /// The main symbol's series a parameter of series offers.
        /// </summary>
        public IList<SeriesTypeOHLC> GetEnumSeriesList()
        {
            return ChartX == null ? new List<SeriesTypeOHLC>() : ChartX.GetAllChartPanels().SelectMany(p => p.SeriesCollection)
                .Where(s => s.Symbol == ChartX.MainSymbol).Select(s => s.OHLCType).ToList();
        }

        /// <summary>
        /// The names of the volume series a parameter of volumes offers.
        /// </summary>
        public IList<string> EnumVolumeSeries()
        {
            return GetEnumSeriesList().Where(t => t == SeriesTypeOHLC.Volume).Select(t => t.ToStringCulture()).ToList();
        }

        /// <summary>
        /// Whether the parameter shows in the study's configuration now.
        /// </summary>
        private bool IsParameterShown(IndicatorParameter parameter)
        {
            return parameter.IsVisible(new IndicatorConfig(this), parameter.RootParam);
        }
    }
}
