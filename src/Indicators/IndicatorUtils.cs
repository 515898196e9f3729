using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JalvaDor.Framework.Extensions;

namespace JalvaDor.Indicators
{
    /// <summary>
    /// Provide helper methods to deal with indicator.
    /// </summary>
    public static partial class IndicatorUtils
    {
        #region Indicator Methods
        /// <summary>
        /// Gets a unique indicator name based on an indicator collection's indicator type and count.
        /// </summary>
        /// <param name="indicatorType">The indicator's type.</param>
        /// <param name="indicatorCollection">The indicator collection</param>
        /// <returns>A unique indicator name.</returns>
        public static string GetIndicatorName(IndicatorType indicatorType, IEnumerable<Indicator> indicatorCollection)
        {
            // Tries "<Type> 1", "<Type> 2", and so on until no indicator of the same type has that
            // FullName, ignoring case. For example, existing "Macd 1" and "MACD 2" give "Macd 3".
            // A null collection throws.
            string result = null;
            int ordinal = 1;
            var indicatorTypeStr = indicatorType.ToString();
            // This query is deferred, so each pass of the loop enumerates the collection again.
            var existingIndicators = indicatorCollection.Where(t => t.IndicatorType == indicatorType);
            bool done = false;

            while (!done)
            {
                result = indicatorTypeStr + " " + ordinal;
                // With no indicator of this type, the first candidate "<Type> 1" is taken at once.
                if (existingIndicators.Count() == 0)
                {
                    done = true;
                }
                else if (existingIndicators.Where(t => string.Equals(t.FullName, result, StringComparison.InvariantCultureIgnoreCase)).Count() == 0)
                {
                    done = true;
                }
                else
                {
                    ordinal++;
                }
            }
            return result;
        }

        /// <summary>
        /// Determine whether an indicator type is registered or not.
        /// </summary>
        /// <param name="indicatorCLRType">The CLR type of an indicator.</param>
        /// <returns></returns>
        public static bool IsIndicatorRegistered(Type indicatorCLRType)
        {
            RegisterAttribute rag;
            bool result = false;

            // The base type is checked first, so a class that is not an indicator returns false
            // even if it carries the attribute.
            if (indicatorCLRType.HasBaseType(typeof(Indicator)))
            {
                if (indicatorCLRType.HasAttribute(typeof(RegisterAttribute)))
                {
                    rag = indicatorCLRType.GetCustomAttribute(typeof(RegisterAttribute)) as RegisterAttribute;
                    // If the attribute lookup yields nothing of the expected type, the result
                    // stays false.
                    if (rag != null)
                    {
                        result = rag.Register;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Determine whether an indicator type is visible on UI or not.
        /// </summary>
        /// <param name="indicatorCLRType">The CLR type of an indicator.</param>
        /// <returns></returns>
        public static bool IsIndicatorVisibleOnUI(Type indicatorCLRType)
        {
            UIVisibleAttribute uiVisibleAttr;
            bool result = false;

            // The same rules apply here: the type must be an indicator and must carry the
            // attribute set to visible.
            if (indicatorCLRType.HasBaseType(typeof(Indicator)))
            {
                if (indicatorCLRType.HasAttribute(typeof(UIVisibleAttribute)))
                {
                    uiVisibleAttr = indicatorCLRType.GetCustomAttribute(typeof(UIVisibleAttribute)) as UIVisibleAttribute;
                    if (uiVisibleAttr != null)
                    {
                        result = uiVisibleAttr.Visible;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Try to get the indicator type based on indicator's CLR type.
        /// </summary>
        /// <param name="indicatorCLRType">The CLR type of an indicator.</param>
        /// <param name="indicatorType">The output indicator type.</param>
        /// <returns></returns>
        public static bool TryGetIndicatorType(Type indicatorCLRType, out IndicatorType indicatorType)
        {
            bool fetched;

            // The class name must match an IndicatorType member exactly. TryParse is called
            // without ignoreCase, so "Macd" does not map to "MACD".
            fetched = Enum.TryParse<IndicatorType>(indicatorCLRType.Name, out indicatorType);
            if (!fetched)
            {
                // The out value is reset to Unknown so callers never see a partial parse result.
                indicatorType = IndicatorType.Unknown;
            }
            return fetched;
        }

        /// <summary>
        /// Filled once on first use and shared by all callers. The fill is not locked, and the
        /// returned list can be modified by callers.
        /// </summary>
        private static IList<Type> _indicators;
        /// <summary>
        /// Gets the indicators that can be run.
        /// </summary>
        /// <returns></returns>
        public static IList<Type> GetRunnableIndicators()
        {
            if (_indicators == null)
            {
                // Takes every concrete indicator class carrying RegisterAttribute, whatever the
                // attribute's Register value is. Abstract indicators are skipped.
                var types = System.Reflection.Assembly.GetExecutingAssembly().GetTypes().Where(t => t.HasBaseType(typeof(Indicator)) && t.HasAttribute(typeof(RegisterAttribute)) && !t.IsAbstract);

                _indicators = new List<Type>();
                foreach (var type in types)
                {
                    if (type.HasBaseType(typeof(Indicator)))
                    {
                        _indicators.Add(type);
                    }
                }
            }
            return _indicators;
        }

        /// <summary>
        /// Gets the symbols that should be excluded during indicator calculation.
        /// </summary>
        /// <param name="cfg">The indicator configuration.</param>
        /// <param name="parameter">The indicator parameter.</param>
        /// <returns></returns>
        public static IEnumerable<string> GetExcludedSymbols(IndicatorConfig cfg, IndicatorParameter parameter)
        {
            List<string> result;

            // The loop body runs at most once. A break leaves with the built list, and any null
            // along the chain from cfg to MainSymbol falls through to an empty list.
            while (true)
            {
                if (cfg != null)
                {
                    if (cfg.Source != null)
                    {
                        if (cfg.Source.ChartX != null)
                        {
                            if (cfg.Source.ChartX.MainSymbol != null)
                            {
                                // An empty or null main symbol code excludes nothing.
                                if (string.IsNullOrEmpty(cfg.Source.ChartX.MainSymbol.Code))
                                {
                                    result = new List<string>();
                                    break;
                                }
                                else
                                {
                                    result = new List<string>();
                                    result.Add(cfg.Source.ChartX.MainSymbol.Code);
                                    break;
                                }
                            }
                        }
                    }
                }
                return new List<string>();
            }
            return result;
        }

        /// <summary>
        /// The values of the study's parameters that <paramref name="filter"/> picks, as their
        /// labels show them, in brackets and apart by commas.
        /// </summary>
        public static string FormatLabelPeriodic(Indicator indicator, Func<IndicatorParameter, bool> filter)
        {
            return "(" + string.Join(", ", indicator.IndicatorParams.Where(filter).Select(p => p.GetLabelText(indicator.GetParameterValue(p.ParameterType)))) + ")";
        }
        #endregion

        internal static void SetSnapsToDevicePixelsProperty<T>(T visual, bool value, short key1, short key2) where T : System.Windows.UIElement
        {
            // The property is changed only when the selector is zero; any other key pair leaves
            // the visual untouched.
            if (((key1 ^ key2) - 116) == 0)
            {
                visual.SnapsToDevicePixels = value;
            }
        }
    }
}
