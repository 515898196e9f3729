/*
 * Computes the DPO indicator and plots it as the indicator's main line, with the "midline2" output
 * as a second line in IndicatorColorMADPO. The data source's engine selects the calculation: the
 * SpreadsFormula parser over the close series, or QFormula otherwise. Both branches mark "DPO" as
 * MainSeriesKey, style the second series and force a linear chart. They then copy every record's
 * values before calling PostCalculate.
 */
using System.Collections.Generic;
using System.Windows.Media;
using JalvaDor.Controls;
using JalvaDor.Extensions;
using JalvaDor.Global;
using JalvaDor.IndicatorCalculation;
using JalvaDor.Series;
using SPREADSFormulaEngine;

namespace JalvaDor.Indicators
{
    public class DPO : Indicator
    {
        public Color IndicatorColorMADPO
        {
            get;
            set;
        }

        public DPO(string name, ChartPanel chartPanel)
            : base(name, chartPanel)
        {
           StrokeColor = Color.FromRgb(0xff, 0x8d, 0x1e);
           IndicatorColorMADPO = Color.FromRgb(0x0c, 0xae, 0xe6);            
           
            IndicatorType = IndicatorType.DPO;
           Init();
        }

        protected override bool TrueAction()
        {
            int RecordCount = dataSource.RecordCount;
            // An empty data source returns false at once, without touching Calculated or any
            // series.
            if (RecordCount == 0)
                return false;

            if (dataSource.IndicatorEngine == IndicatorEngine.SpreadsFormula)
            {
                // Parameters 1 to 3 become N, M1 and M2 for the DPO calculation.
                int N= base.ParamInt(1);
                int M1 = base.ParamInt(2);
                int M2 = base.ParamInt(3);
                string VAR1 = base.ParamStr(0);
                DataSeries CLOSE = base.DataSeriesByContent("CLOSE", "CLOSE", RecordCount);
                // If the close series fails its check, the method returns false before any parser
                // or series is touched.
                if (!base.TestDataSeries(CLOSE, "CLOSE"))
                    return false;
                FormulaParser fp = new FormulaParser();
                VariableCollection variableCollection = new VariableCollection();
                variableCollection.Add(CLOSE);
                fp.SetVariables(variableCollection);
                SpreadsFormulaRPN sfrpn = new SpreadsFormulaRPN();
                VariableCollection variableCollection1 = sfrpn.DPO(fp, variableCollection, N, M1, M2);
                base.ResetNegativeNumbers();
                MainSeriesKey = "DPO";
                LineSeries midline2 = (LineSeries)base.ItemByKey("midline2");
                midline2.LineColor = IndicatorColorMADPO;
                midline2.LineWidth = StrokeThickness;
                this.ForceLinearChart = true;
                midline2.ForceLinearChart = true;
                for (int i = 0; i < RecordCount; i++)
                {
                    // The parser's collection is read at i + 1, so a data source of 3 records
                    // reads positions 1, 2 and 3.
                    this.Add(DM.IToD(i), variableCollection1.Value("DPO", i + 1));
                    midline2.Add(DM.IToD(i), variableCollection1.Value("midline2", i + 1));
                }

                return Calculated=PostCalculate();
            }
            else
            {
                // Arrays from QFormula are zero-based, so the loop reads index i for record i. The
                // "DPO" array feeds the main line and "midline2" feeds the second series.
                Dictionary<string, double[]> result = base.QFormula.Calculate(IndicatorRawName, this);
                base.ResetNegativeNumbers();
                MainSeriesKey = "DPO";
                LineSeries midline2 = (LineSeries)base.ItemByKey("midline2");
                midline2.LineColor = IndicatorColorMADPO;
                midline2.LineWidth = StrokeThickness;
                this.ForceLinearChart = true;
                midline2.ForceLinearChart = true;
                for (int i = 0; i < RecordCount; i++)
                {
                    this.Add(DM.IToD(i), result["DPO"][i]);
                    midline2.Add(DM.IToD(i), result["midline2"][i]);
                }
            }

            return Calculated=PostCalculate();
        }

        public override string IndicatorRawName
        {
           get { return "DPO"; }
        }
    }
}
