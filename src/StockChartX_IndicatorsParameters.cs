using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using JalvaDor.Commands;
using JalvaDor.Indicators;

namespace JalvaDor
{
    /// <summary>
    /// The registry of the studies: each study class of the assembly registers, once, the
    /// parameters it takes with their defaults (its static RegisterParams), its name and its
    /// shortcut; the chart creates studies, and their configurations take their parameters, from
    /// here.
    /// </summary>
    public static class StockChartX_IndicatorsParameters
    {
        private const string RegisterParamsMethod = "RegisterParams";
        private static readonly List<IndicatorParameters> _indicators = new List<IndicatorParameters>();
        private static bool _registered;

        /// <summary>
        /// The registered studies.
        /// </summary>
        public static IEnumerable<IndicatorParameters> Indicators
        {
            get
            {
                RegisterAll();
                return _indicators;
            }
        }

        /// <summary>
        /// Registers the study class <paramref name="indicatorCLRType"/> under the indicator type of
        /// its name, shown as <paramref name="description"/>, with <paramref name="parameters"/>
        /// and their dependent parameters, each after the one it depends on (their lines that follow
        /// the colour scheme in its colours), and the shortcut of its ShortCut attribute. A type
        /// registered again replaces its entry.
        /// </summary>
        public static void RegisterIndicatorParameters(Type indicatorCLRType, string description, List<IndicatorParameter> parameters)
        {
            IndicatorType indicatorType;
            IndicatorUtils.TryGetIndicatorType(indicatorCLRType, out indicatorType);
            var flat = new List<IndicatorParameter>();
            AddWithDependents(flat, parameters);
            foreach (var parameter in flat)
            {
                // A line takes a drawing its parameter allows, and when it follows the colour
                // scheme, the scheme's colours for its drawing, parameter and study; the default
                // read is a copy, so it is put back.
                var line = parameter.DefaultValue as LineConfig;
                if (line != null && parameter.LineConfigDrawingValidator != null)
                {
                    line.LineDrawingValidator = parameter.LineConfigDrawingValidator(null, parameter);
                }

                if (line != null && !line.IsCustomizedColor)
                {
                    line.UpdateDefaultColor(parameter.ParameterType, indicatorType);
                }

                if (line != null)
                {
                    parameter.DefaultValue = line;
                }
            }

            var shortCut = (ShortCutAttribute)Attribute.GetCustomAttribute(indicatorCLRType, typeof(ShortCutAttribute));
            _indicators.RemoveAll(i => i.IndicatorType == indicatorType);
            _indicators.Add(new IndicatorParameters(description)
            {
                IndicatorType = indicatorType,
                CLRIndicatorType = indicatorCLRType,
                Parameters = flat,
                ShortCut = shortCut == null ? null : new CustomKeyGesture(shortCut.Key, shortCut.Modifiers, shortCut.DisplayString)
            });
        }

        /// <summary>
        /// The parameters <paramref name="indicatorType"/> registered; none for a type that is not
        /// registered.
        /// </summary>
        public static List<IndicatorParameter> GetIndicatorParameters(IndicatorType indicatorType)
        {
            var registered = _indicators.FirstOrDefault(i => i.IndicatorType == indicatorType)
                ?? Indicators.FirstOrDefault(i => i.IndicatorType == indicatorType);
            return registered == null ? new List<IndicatorParameter>() : registered.Parameters;
        }

        /// <summary>
        /// Has each runnable study class that has a RegisterParams method register, the first time
        /// only.
        /// </summary>
        private static void RegisterAll()
        {
            if (_registered)
            {
                return;
            }

            _registered = true;
            foreach (var type in IndicatorUtils.GetRunnableIndicators())
            {
                var method = type.GetMethod(RegisterParamsMethod, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { typeof(Type) }, null);
                if (method != null)
                {
                    method.Invoke(null, new object[] { type });
                }
            }
        }

        private static void AddWithDependents(List<IndicatorParameter> flat, IEnumerable<IndicatorParameter> parameters)
        {
            foreach (var parameter in parameters)
            {
                flat.Add(parameter);
                if (parameter.DependentParams != null)
                {
                    AddWithDependents(flat, parameter.DependentParams);
                }
            }
        }
    }
}
