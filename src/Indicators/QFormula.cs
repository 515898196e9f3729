/*
 * Holds one process-wide QFormulaEngine and exposes static lookups plus a Calculate method that
 * indicators call on their non-native path. SetFormulaEngine must run before any other member,
 * since the other members dereference the stored engine directly. Calculate takes the formula's
 * parameters, then gathers from the indicator's chart the price, volume, open interest, date and
 * time arrays that the formula's data type requests, and hands them to the engine. Formula changes
 * and deletions in the engine are forwarded as the static FormulaChanged event.
 */
using System;
using System.Runtime.CompilerServices;
using IUV.Engine.QFormula;

namespace JalvaDor.Indicators
{
    public static class QFormula
    {
        /// <summary>
        /// The single shared engine; it stays null until SetFormulaEngine is called.
        /// </summary>
        private static QFormulaEngine m_QFormulaEngine;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetFormulaEngine(QFormulaEngine engine)
        {
            // Detaching from the previous engine stops it from raising FormulaChanged here after
            // it has been replaced.
            if(m_QFormulaEngine != null)
            {
                m_QFormulaEngine.FormulaChanged -= QFormula_FormulaChanged;
                m_QFormulaEngine.DeleteFormula -= QFormula_FormulaChanged;
            }
            m_QFormulaEngine = engine;
            // Removing before adding means that passing the same engine twice still leaves one
            // subscription per event, so listeners get one notification per change.
            m_QFormulaEngine.FormulaChanged -= QFormula_FormulaChanged;
            m_QFormulaEngine.FormulaChanged += QFormula_FormulaChanged;
            m_QFormulaEngine.DeleteFormula -= QFormula_FormulaChanged;
            m_QFormulaEngine.DeleteFormula += QFormula_FormulaChanged;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void QFormula_FormulaChanged(object sender, EventArgs e)
        {
            // Both FormulaChanged and DeleteFormula are routed here, so deleting a formula is also
            // reported as FormulaChanged.
            OnFormulaChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Collections.Generic.List<IndicatorParam> GetIndicatorParams(string name)
        {
            // An unknown name yields null rather than an empty list; when the name is found, the
            // lookup runs twice.
            if(m_QFormulaEngine.GetIndicatorItemByName(name) != null)
            {
                return m_QFormulaEngine.GetIndicatorItemByName(name).Params;
            }
            return null;
        }

        /// <summary>
        /// 返回全部指标
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FormulaIndexRoot GetAllIndicator()
        {
            // Returns null when the engine has no index root, the same as passing the engine's
            // result through.
            if(m_QFormulaEngine.GetFormulaIndexRoot() != null)
            {
                return m_QFormulaEngine.GetFormulaIndexRoot();
            }
            return null;
        }

        /// <summary>
        /// 计算公式
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Collections.Generic.Dictionary<string, double[]> Calculate(string name, Indicator indicator)
        {
            StockChartX m_ChartControl = indicator.ChartControl;

            // The parameters are copied into a new dictionary, so the one passed to CalcFormula is
            // a separate instance from the dictionary the engine returned.
            var parameters = m_QFormulaEngine.GetParamByName(name);
            var tempPara = new System.Collections.Generic.Dictionary<string, double>();
            foreach(var p in parameters)
            {
                tempPara.Add(p.Key, p.Value);
            }

            var seriesDic = new System.Collections.Generic.Dictionary<string, double[]>();

            // The formula's QuoteDataType flags decide which input arrays are supplied. For
            // example, a formula flagged High, Low and Close gets only "HIGH", "LOW" and "CLOSE"
            // entries.
            var quoteDataType = m_QFormulaEngine.GetDataTypeByName(name);
            var tempDouble = new double[] { };
            if(quoteDataType.HasFlag(QuoteDataType.Date))
            {
                seriesDic.Add("DATE", m_ChartControl.dataManager.GetAllDate());
            }

            if(quoteDataType.HasFlag(QuoteDataType.Time))
            {
                seriesDic.Add("TIME", m_ChartControl.dataManager.GetAllTime());
            }

            if(quoteDataType.HasFlag(QuoteDataType.Open))
            {
                // When the chart has no OPEN data, AVGPRICE is substituted, and HIGH, LOW and
                // CLOSE below fall back the same way, so price-based formulas still receive an
                // array.
                tempDouble = m_ChartControl.dataManager.GetAllData("OPEN");
                if(tempDouble.Length == 0)
                {
                    tempDouble = m_ChartControl.dataManager.GetAllData("AVGPRICE");
                }
                seriesDic.Add("OPEN", tempDouble);
            }

            if(quoteDataType.HasFlag(QuoteDataType.High))
            {
                tempDouble = m_ChartControl.dataManager.GetAllData("HIGH");
                if(tempDouble.Length == 0)
                {
                    tempDouble = m_ChartControl.dataManager.GetAllData("AVGPRICE");
                }
                seriesDic.Add("HIGH", tempDouble);
            }

            if(quoteDataType.HasFlag(QuoteDataType.Low))
            {
                tempDouble = m_ChartControl.dataManager.GetAllData("LOW");
                if(tempDouble.Length == 0)
                {
                    tempDouble = m_ChartControl.dataManager.GetAllData("AVGPRICE");
                }
                seriesDic.Add("LOW", tempDouble);
            }

            if(quoteDataType.HasFlag(QuoteDataType.Close))
            {
                tempDouble = m_ChartControl.dataManager.GetAllData("CLOSE");
                if(tempDouble.Length == 0)
                {
                    tempDouble = m_ChartControl.dataManager.GetAllData("AVGPRICE");
                }
                seriesDic.Add("CLOSE", tempDouble);
            }

            if(quoteDataType.HasFlag(QuoteDataType.Volume))
            {
                // Missing volume becomes an all-zero array of RecordCount length instead of a
                // price substitute; with 100 records, the formula gets 100 zeros.
                tempDouble = m_ChartControl.dataManager.GetAllData("VOL");
                if(tempDouble.Length == 0)
                {
                    tempDouble = new Double[m_ChartControl.dataManager.RecordCount];
                }
                seriesDic.Add("VOL", tempDouble);
            }

            if(quoteDataType.HasFlag(QuoteDataType.OpenInterest))
            {
                // Open interest follows the same zero-fill rule as volume.
                tempDouble = m_ChartControl.dataManager.GetAllData("OPI");
                if(tempDouble.Length == 0)
                {
                    tempDouble = new Double[m_ChartControl.dataManager.RecordCount];
                }
                seriesDic.Add("OPI", tempDouble);
            }
            // The result is keyed by the formula's output names, which callers such as KDJ and
            // RSIFS index directly by string.
            return m_QFormulaEngine.CalcFormula(name, tempPara, seriesDic);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Collections.Generic.Dictionary<string, double> GetParamByName(string name)
        {
            return m_QFormulaEngine.GetParamByName(name);
        }

        /// <summary>
        /// This is a static event, so subscribers stay attached for the life of the process unless
        /// they remove themselves.
        /// </summary>
        public static event EventHandler FormulaChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OnFormulaChanged()
        {
            // Handlers receive a fresh object as sender, which carries no information about the
            // engine. The null-conditional operator skips raising the event when nobody is
            // subscribed.
            FormulaChanged?.Invoke(new object(), EventArgs.Empty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static QFormulaEngine GetFormulaEngine()
        {
            return m_QFormulaEngine;
        }
    }
}
