/*
 * Computes the BBI indicator from the close series using the SpreadsFormula parser, with no branch
 * on the data source's engine. The four integer parameters go to the formula as periods. The BBI
 * output is plotted on the indicator itself, and the close values are plotted on a second series
 * keyed "midline", drawn in IndicatorColorA.
 */
using System.Windows.Media;
using JalvaDor.Controls;
using JalvaDor.Extensions;
using JalvaDor.Global;
using JalvaDor.IndicatorCalculation;
using JalvaDor.Series;
using SPREADSFormulaEngine;

namespace JalvaDor.Indicators
{
    public class BBI : Indicator
    {
        public override string IndicatorRawName
        {
           get { return "BBI"; }
        }
        public BBI(string name, ChartPanel chartPanel)
            : base(name, chartPanel)
        {
            IndicatorColorA = Color.FromRgb(0x0c, 0xae, 0xe6);
            StrokeColor = Color.FromRgb(0xff, 0x8d, 0x1e);
           
            IndicatorType = IndicatorType.BBI;
            Init();
        }

        public Color IndicatorColorA
        {
            get;
            set;
        }

        protected override bool TrueAction()
        {
            int RecordCount = dataSource.RecordCount;
            if (RecordCount == 0)
                return false;
            // Parameters 1 to 4 are passed in order as the four periods of the BBI calculation.
            int N = base.ParamInt(1);
            int N2 = base.ParamInt(2);
            int N3 = base.ParamInt(3);
            int N4 = base.ParamInt(4);
            string VAR1 = base.ParamStr(0);
            DataSeries CLOSE = base.DataSeriesByContent("CLOSE", "CLOSE", RecordCount);
            if (!base.TestDataSeries(CLOSE, "CLOSE"))
                return false;

            FormulaParser fp = new FormulaParser();
            VariableCollection variableCollection = new VariableCollection();
            variableCollection.Add(CLOSE);
            fp.SetVariables(variableCollection);
            SpreadsFormulaRPN sfrpn = new SpreadsFormulaRPN();
            VariableCollection variableCollection1 = sfrpn.BBI(fp, variableCollection, N, N2, N3, N4);
            base.ResetNegativeNumbers();
            MainSeriesKey = "midline2";
            LineSeries midLine = (LineSeries)base.ItemByKey("midline");
            midLine.LineColor = IndicatorColorA;
            midLine.LineWidth = StrokeThickness;
            this.ForceLinearChart = true;
            midLine.ForceLinearChart = true;
            for (int i = 0; i < RecordCount; i++)
            {
                // Both outputs are read at position i + 1, so record i lines up with the (i +
                // 1)-th value. The "CLOSE" output puts the price line beside the BBI line.
                this.Add(DM.IToD(i), variableCollection1.Value("BBI", i + 1));
                midLine.Add(DM.IToD(i), variableCollection1.Value("CLOSE", i + 1));
            }

          return  Calculated=PostCalculate();
        }
    }
}
