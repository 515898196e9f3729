/*
 * Keeps one shared formula engine in a static field and turns an indicator's first string
 * parameter into a request for it, filled with the whole data history of the chart that owns the
 * indicator. Calculate can only return a result after SetIQFormulaEngine has supplied an
 * initialized engine.
 */
using IUV.Engine.IQFormula;
using System.Linq;

namespace JalvaDor.Indicators
{
    public static class IQFormula
    {
        private static IQFormulaEngine formuleEngine = null;

        public static void SetIQFormulaEngine(IQFormulaEngine engine)
        {
            formuleEngine = engine;
        }


        /// <summary>
        /// Returns null while no engine is set or the engine reports it is not initialized, so
        /// callers must handle a null result.
        /// </summary>
        public static FormulaResult Calculate(string name, Indicator indicator)
        {
            if (formuleEngine == null || !formuleEngine.Initialized)
            {
                return null;
            }

            string formula = indicator.ParamStr(0);
            StockChartX owner = indicator._chartPanel._chartX;
            FormulaConfig config = new FormulaConfig();
            config.formula = new Formula();
            config.formula.formula = formula;
            config.calendar = owner._dataManager.GetAllDateTime();

            // A chart without a Close series gets Last and Avg arrays instead of the four OHLC
            // arrays; Volume is added in both cases.
            if (owner.GetSeriesByName(JalvaDor.Literal.OHLC.Close) == null)
            {
                config.type = FormulaType.KLOnly.ToString();
                config.last = owner._dataManager.GetAllData(JalvaDor.Literal.OHLC.Last);
                config.avg = owner._dataManager.GetAllData(JalvaDor.Literal.OHLC.Avg);
            }
            else
            {
                config.type = FormulaType.KLOnly.ToString();
                config.open = owner._dataManager.GetAllData(JalvaDor.Literal.OHLC.Open);
                config.high = owner._dataManager.GetAllData(JalvaDor.Literal.OHLC.High);
                config.low = owner._dataManager.GetAllData(JalvaDor.Literal.OHLC.Low);
                config.close = owner._dataManager.GetAllData(JalvaDor.Literal.OHLC.Close);              
            }
            config.volume = owner._dataManager.GetAllData(JalvaDor.Literal.OHLC.Volume);

            return formuleEngine.Calculate(config);
        }
    }
}
