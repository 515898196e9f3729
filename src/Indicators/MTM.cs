/*
 * Computes the MTM indicator and a companion MAMTM series on closing prices, plotting MTM as the
 * main series and MAMTM as one child line. On the fe_dualang engine it binds the close series "C"
 * into a source stack and gets a single measure holding both outputs from
 * AceFormulaProcessor.ProduceMTMData. Otherwise it reads both arrays from QFormula.Calculate.
 * Either way the charts are filled bar by bar and finalised with PostCalculate.
 */
using System.Collections.Generic;
using System.Windows.Media;
using JalvaDor.Indicators.Helpers;
using IndicatorQFEngine;
using Modulus.LibExt.FE;
using QFormula;
using System.Runtime.CompilerServices;

namespace JalvaDor.Indicators
{
    public class MTM : Indicator
    {
        Color _IndicatorColorMAMTM;
        /// <summary>
        /// The main pen colour and the MAMTM colour are set before Init() runs.
        /// </summary>
        public MTM(string name, ChartPanel chartPanel) : base(name, chartPanel)
        {
            PenColor = Color.FromRgb(255, 141, 30);
            IndicatorColorMAMTM = Color.FromRgb(12, 174, 230);

            IndicatorType = IndicatorType.MTM;
            Init();
        }

        public Color IndicatorColorMAMTM
        {
            get { return _IndicatorColorMAMTM; }
            set { _IndicatorColorMAMTM = value; }
        }

        public override string IndicatorRawName
        {
            get { return "MTM"; }
        }
        #region ITrueAction Member

        protected override bool TrueAction()
        {
            int count = panel.ChartStyle.RecordCount;
            if (count == 0)
            {
                return false;
            }
            if (panel.ChartStyle.IndicatorEngine == IndicatorEngine.fe_dualang)
            {
                // Parameter 1 is n and parameter 2 is m, both passed unchecked to ProduceMTMData;
                // slot 0 is not read, and the source is fixed to "C".
                int n = ParamInt(1);
                int m = ParamInt(2);
                CqmDataSourceStack cqmRuntime = BuildCQuantityMeasure("close", "C", count);
                if (!CheckEngineCreatedSuccessfully(cqmRuntime, "C"))
                {
                    return false;
                }
                CAggregatedQuantityStack sourceStack = new CAggregatedQuantityStack();
                CParameterizedQuantityMeasure measureMTM = new CParameterizedQuantityMeasure();
                measureMTM.BindDataSource(cqmRuntime);
                sourceStack.PushQuantityMeasure(measureMTM);

                AceFormulaProcessor aceProcessor = new AceFormulaProcessor();
                // One measure carries both outputs, read below under the keys "MTM" and "MAMTM".
                CParameterizedQuantityMeasure mtm_result = aceProcessor.ProduceMTMData(sourceStack, measureMTM, n, m);

                // Reached only when the engine was created; an empty record set or a failed check
                // returns false first.
                EraseCalculationData();

                _mainSeriesName = "MTM";
                ILinearChart chartMTM = (ILinearChart)AddLinearChart("MAMTM");
                chartMTM.PrimaryData(IndicatorColorMAMTM, false);
                chartMTM.SetLineThickness(StrokeThickness, false);

                ForceLinearChart = true;
                chartMTM.ForceLinearChart = true;

                // Engine values are read at i + 1 for bar i, while the QFormula path below indexes
                // its arrays from zero.
                for (int i = 0; i < count; i++)
                {
                    Add(DM.ToDateTime(i), mtm_result.Value("MTM", i + 1));
                    chartMTM.Add(DM.ToDateTime(i), mtm_result.Value("MAMTM", i + 1));
                }

                return _calculateResult = PostCalculate();
            }
            else
            {
                Dictionary<string, double[]> mtm_result = QFormula.Calculate("MTM", this);
                EraseCalculationData();

                _mainSeriesName = "MTM";
                ILinearChart chartMTM = (ILinearChart)AddLinearChart("MAMTM");
                chartMTM.PrimaryData(IndicatorColorMAMTM, false);
                chartMTM.SetLineThickness(StrokeThickness, false);

                ForceLinearChart = true;
                chartMTM.ForceLinearChart = true;

                for (int i = 0; i < count; i++)
                {
                    Add(DM.ToDateTime(i), mtm_result["MTM"][i]);
                    chartMTM.Add(DM.ToDateTime(i), mtm_result["MAMTM"][i]);
                }

                return _calculateResult = PostCalculate();
            }
        }

        #endregion
    }
}
