/*
 * Computes the MACDFS indicator for a chosen data series and plots it as an oscillator main series
 * with DEA and DIF child lines. TrueAction branches on the chart's engine setting. The fe_dualang
 * path clamps and validates the periods and builds a source stack over the series named by
 * parameter 0. It then gets one measure holding DEA and DIF and another holding MACDFS from an
 * AceFormulaProcessor. The other path reads all three arrays from QFormula.Calculate. Both paths
 * fill the charts per bar and finish with PostCalculate.
 */
using System.Collections.Generic;
using System.Windows.Media;
using IndicatorQFEngine;
using JalvaDor.Indicators.Helpers;

using Modulus.LibExt.FE;
using QFormula;
namespace JalvaDor.Indicators
{
    public class MACDFS : Indicator
    {
        public MACDFS(string name, ChartPanel chartPanel) : base(name, chartPanel)
        {
            PenColor = Color.FromRgb(255, 141, 30);
            IndicatorColorDEA = Color.FromRgb(12, 174, 230);
            IndicatorColorDIF = Color.FromRgb(255, 141, 30);

            IndicatorType = IndicatorType.MACDFS;
            Init();
        }

        Color _IndicatorColorDEA;
        public Color IndicatorColorDEA
        {
            get { return _IndicatorColorDEA; }
            set { _IndicatorColorDEA = value; }
        }

        Color _IndicatorColorDIF;
        public Color IndicatorColorDIF
        {
            get { return _IndicatorColorDIF; }
            set { _IndicatorColorDIF = value; }
        }

        public override string IndicatorRawName
        {
            get { return "MACDFS"; }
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
                string dataSourceName = ParamStr(0);
                int n1 = ParamInt(1);
                int n2 = ParamInt(2);
                int n3 = ParamInt(3);

                //Fix invalid parameters - upper limit:
                if (n1 > 500) n1 = 500;
                if (n2 > 500) n2 = 500;
                if (n3 > 500) n3 = 500;

                //Fix invalid parameters - lower limit:
                if (n1 < 0) n1 = 0;
                if (n2 < 0) n2 = 0;
                if (n3 < 0) n3 = 0;

                // After clamping, every period lies in 0..500, and n1 must also lie between 1 and
                // count / 2 using integer division. For example, with 25 records the limit is 12,
                // so n1 = 13 fails, and a negative n1 clamped to 0 fails as well. n2 and n3 are
                // only checked for being unequal.
                if ((n1 < 1) || (n1 > count / 2))
                {
                    ProcessError("MACD Error - Invalid parameters:" + FullName, IndicatorErrorType.ShowErrorMessage);
                    return false;
                }
                if (n2 == n3)
                {
                    ProcessError("MACD Error - Invalid parameters: N2 = N3", IndicatorErrorType.ShowErrorMessage);
                    return false;
                }
                // The series named by parameter 0 is looked up directly so the loop can skip bars
                // where it has no value.
                Series dataSource = panel.ChartStyle.GetSeriesByName(dataSourceName);
                CqmDataSourceStack cqmRuntime = BuildCQuantityMeasure("close", dataSourceName, count);
                if (!CheckEngineCreatedSuccessfully(cqmRuntime, dataSourceName))
                {
                    return false;
                }
                CAggregatedQuantityStack sourceStack = new CAggregatedQuantityStack();
                CParameterizedQuantityMeasure measure = new CParameterizedQuantityMeasure();
                measure.BindDataSource(cqmRuntime);
                sourceStack.PushQuantityMeasure(measure);

                // Both producers receive the periods in the order n3, n1, n2. The DEA/DIF measure
                // is read under the keys "DEA" and "DIF", and the MACD measure under "MACDFS".
                AceFormulaProcessor aceProcessor = new AceFormulaProcessor();
                //DEA and DIF
                CParameterizedQuantityMeasure dea = aceProcessor.ProduceDeaDifData(sourceStack, measure, n3, n1, n2, "DIF");
                //MACD
                CParameterizedQuantityMeasure macd = aceProcessor.ProduceMacdData(sourceStack, measure, n3, n1, n2, "MACDFS");

                // Reached only after validation and engine setup succeed; every early return above
                // skips it.
                EraseCalculationData();
                // DEA goes into chartFastS and DIF into chartSlowS, and each line's up and down
                // colours are set to its own primary colour.
                ILinearChart chartFastS = (ILinearChart)AddLinearChart("DEA");
                chartFastS.PrimaryData(IndicatorColorDEA, false);
                chartFastS.UpColor = IndicatorColorDEA;
                chartFastS.DownColor = IndicatorColorDEA;
                chartFastS.SetLineThickness(StrokeThickness, false);


                ILinearChart chartSlowS = (ILinearChart)AddLinearChart("DIF");
                chartSlowS.PrimaryData(IndicatorColorDIF, false);
                chartSlowS.SetLineThickness(StrokeThickness, false);
                chartSlowS.UpColor = IndicatorColorDIF;
                chartSlowS.DownColor = IndicatorColorDIF;

                // The main MACDFS series is painted as an oscillator, while the two children are
                // forced to line charts.
                ForceOscilatorPaint = true;
                chartFastS.ForceLinearChart = true;
                chartSlowS.ForceLinearChart = true;
                for (int i = 0; i < count; i++)
                {
                    // Bars where the source series has no value get no point in any of the three
                    // series. For other bars a missing DEA or DIF is plotted as 0, while the
                    // MACDFS value is passed on as returned. Engine positions are i + 1 for bar i.
                    if (dataSource[i].Value.HasValue)
                    {
                        Add(DM.ToDateTime(i), macd.Value("MACDFS", i + 1));
                        chartFastS.Add(DM.ToDateTime(i), (!dea.Value("DEA", i + 1).HasValue) ? 0 : dea.Value("DEA", i + 1));
                        chartSlowS.Add(DM.ToDateTime(i), (!dea.Value("DIF", i + 1).HasValue) ? 0 : dea.Value("DIF", i + 1));
                    }
                }

                return _calculateResult = PostCalculate();
            }
            else
            {
                // This path adds a point for every bar from the QFormula arrays, with no parameter
                // checks, no gap skipping and no zero substitution.
                Dictionary<string, double[]> o = QFormula.Calculate("MACDFS", this);
                EraseCalculationData();
                ILinearChart fastS = (ILinearChart)AddLinearChart("DEA");
                fastS.PrimaryData(IndicatorColorDEA, false);
                fastS.SetLineThickness(StrokeThickness, false);
                fastS.UpColor = IndicatorColorDEA;
                fastS.DownColor = IndicatorColorDEA;

                ILinearChart slowS = (ILinearChart)AddLinearChart("DIF");
                slowS.PrimaryData(IndicatorColorDIF, false);
                slowS.SetLineThickness(StrokeThickness, false);
                slowS.UpColor = IndicatorColorDIF;
                slowS.DownColor = IndicatorColorDIF;

                ForceOscilatorPaint = true;
                fastS.ForceLinearChart = true;
                slowS.ForceLinearChart = true;
                for (int i = 0; i < count; i++)
                {
                    Add(DM.ToDateTime(i), o["MACDFS"][i]);
                    fastS.Add(DM.ToDateTime(i), o["DEA"][i]);
                    slowS.Add(DM.ToDateTime(i), o["DIF"][i]);
                }

                return _calculateResult = PostCalculate();
            }
        }

        #endregion
    }
}
