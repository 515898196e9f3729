/*
 * Computes the DMA indicator and plots two lines. The "midline2" output goes on the indicator
 * itself in StrokeColor, and the "midline" output goes on a separate series in IndicatorColorAMA.
 * TrueAction uses the SpreadsFormula parser over the close series when the data source's engine
 * selects it, and otherwise takes both outputs from QFormula. Both branches set MainSeriesKey,
 * colour and force linear charting the same way, then end in PostCalculate.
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
    public class DMA : Indicator
    {
        public Color IndicatorColorAMA
        {
            get;
            set;
        }

        public DMA(string name, ChartPanel chartPanel)
            : base(name, chartPanel)
        {
            StrokeColor = Color.FromRgb(0xff, 0x8d, 0x1e);
            IndicatorColorAMA = Color.FromRgb(0xe9, 0x70, 0xdc);
           
            IndicatorType = IndicatorType.DMA;
            Init();
        }

        protected override bool TrueAction()
        {
            int RecordCount = dataSource.RecordCount;
            if (RecordCount == 0)
                return false;
            if (dataSource.IndicatorEngine == IndicatorEngine.SpreadsFormula)
            {
                // Parameters 1, 2 and 3 are handed to the DMA calculation in that order. The third
                // is held in i, which is why the plotting loop below counts with j.
                int N=base.ParamInt(1);
                int M = base.ParamInt(2);
                int i = base.ParamInt(3);
                string VAR1 = base.ParamStr(0);
                DataSeries CLOSE = base.DataSeriesByContent("CLOSE", "CLOSE", RecordCount);
                if (!base.TestDataSeries(CLOSE, "CLOSE"))
                    return false;
                FormulaParser fp = new FormulaParser();
                VariableCollection variableCollection = new VariableCollection();
                variableCollection.Add(CLOSE);
                fp.SetVariables(variableCollection);
                SpreadsFormulaRPN sfrpn = new SpreadsFormulaRPN();
                VariableCollection variableCollection1 = sfrpn.DMA(fp, variableCollection, N, M, i);
                base.ResetNegativeNumbers();
                MainSeriesKey = "midline2";
                LineSeries midline = (LineSeries)base.ItemByKey("midline");
                midline.LineColor = IndicatorColorAMA;
                midline.LineWidth = StrokeThickness;
                this.ForceLinearChart = true;
                midline.ForceLinearChart = true;
                for (int j = 0; j < RecordCount; j++)
                {
                    // Values sit at position j + 1 in the returned collection, so record 0 is read
                    // from position 1 and record 9 from position 10.
                    this.Add(DM.IToD(j), variableCollection1.Value("midline2", j + 1));
                    midline.Add(DM.IToD(j), variableCollection1.Value("midline", j + 1));
                }

                return Calculated=PostCalculate();
            }
            else
            {
                // QFormula returns arrays keyed by output name and indexed from 0, so record i is
                // read directly at index i, unlike in the parser branch.
                Dictionary<string, double[]> result = base.QFormula.Calculate(IndicatorRawName, this);
                base.ResetNegativeNumbers();
                MainSeriesKey = "midline2";
                LineSeries midline = (LineSeries)base.ItemByKey("midline");
                midline.LineColor = IndicatorColorAMA;
                midline.LineWidth = StrokeThickness;
                this.ForceLinearChart = true;
                midline.ForceLinearChart = true;
                for (int i = 0; i < RecordCount; i++)
                {
                    this.Add(DM.IToD(i), result["midline2"][i]);
                    midline.Add(DM.IToD(i), result["midline"][i]);
                }
            }

            return Calculated=PostCalculate();
        }

        public override string IndicatorRawName
        {
          get { return "DMA"; }
        }
    }
}
