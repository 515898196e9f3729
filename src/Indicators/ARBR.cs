/*
 * Computes the ARBR indicator for a chart panel and plots two lines from it. TrueAction picks a
 * calculation path by the data source's engine. With the SpreadsFormula engine it feeds the open,
 * high, low and close series into a formula parser and reads back the "midline" and "midline2"
 * outputs. Otherwise it takes the same two outputs from QFormula. Either way the values are copied
 * point by point into line series, and PostCalculate finishes the work, with its result stored in
 * Calculated.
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
    public class ARBR : Indicator
    {
        public override string IndicatorRawName
        {
            get { return "ARBR"; }
        }
       
        public ARBR(string name, ChartPanel chartPanel)
            : base(name, chartPanel)
        {
            // StrokeColor and IndicatorColorAR start as the same orange, so the AR line looks
            // alike in both branches: in the parser branch it is drawn on the "midline" series in
            // IndicatorColorAR, and in the other branch on the indicator itself in StrokeColor.
            StrokeColor = Color.FromRgb(0xff, 0x8d, 0x1e);
            IndicatorColorAR = Color.FromRgb(0xff,0x8d,0x1e);
            IndicatorColorBR = Color.FromRgb(0x0c,0xae,0xe6);
            IndicatorType = IndicatorType.ARBR;           

            Init();
        }

        protected override bool TrueAction()
        {
            int RecordCount = dataSource.RecordCount;

            // With no records there is nothing to plot, so the method returns false without
            // assigning Calculated.
            if (RecordCount == 0)
                return false;

            if (dataSource.IndicatorEngine == IndicatorEngine.SpreadsFormula)
            {
                // Parameter 1 supplies the period N that is passed to the ARBR calculation.
                int N = base.ParamInt(1);
                string VAR1 = base.ParamStr(0);
                DataSeries OPEN = base.DataSeriesByContent("OPEN", "OPEN", RecordCount);
                // Each price series is checked right after it is fetched. The first one that fails
                // ends the calculation with false, before any parser is built.
                if (!base.TestDataSeries(OPEN, "OPEN"))
                    return false;
                DataSeries HIGH = base.DataSeriesByContent("HIGH", "HIGH", RecordCount);
                if (!base.TestDataSeries(HIGH, "HIGH"))
                    return false;
                DataSeries LOW = base.DataSeriesByContent("LOW", "LOW", RecordCount);
                if (!base.TestDataSeries(LOW, "LOW"))
                    return false;
                DataSeries CLOSE = base.DataSeriesByContent("CLOSE", "CLOSE", RecordCount);
                if (!base.TestDataSeries(CLOSE, "CLOSE"))
                    return false;
                FormulaParser fp = new FormulaParser();
                VariableCollection variableCollection = new VariableCollection();
                variableCollection.Add(OPEN);
                variableCollection.Add(HIGH);
                variableCollection.Add(LOW);
                variableCollection.Add(CLOSE);
                fp.SetVariables(variableCollection);
                SpreadsFormulaRPN sfrpn = new SpreadsFormulaRPN();
                // The returned collection holds the computed outputs keyed by name, and "midline"
                // and "midline2" are read from it below.
                VariableCollection variableCollection1 = sfrpn.ARBR(fp, variableCollection, N);
                base.ResetNegativeNumbers();
                LineSeries midline = (LineSeries)base.ItemByKey("midline");
                midline.LineColor = IndicatorColorAR;
                midline.LineWidth = StrokeThickness;
                LineSeries midline2 = (LineSeries)base.ItemByKey("midline2");
                midline2.LineColor = IndicatorColorBR;
                midline2.LineWidth = StrokeThickness;
                this.ForceLinearChart = true;
                midline.ForceLinearChart = true;
                midline2.ForceLinearChart = true;
                for (int i = 0; i < RecordCount; i++)
                {
                    // Values are read at position i + 1, so record 0 maps to position 1 and the
                    // last record, RecordCount - 1, maps to position RecordCount.
                    midline.Add(DM.IToD(i), variableCollection1.Value("midline", i + 1));
                    midline2.Add(DM.IToD(i), variableCollection1.Value("midline2", i + 1));
                }

                return Calculated=this.PostCalculate();
            }
            else
            {
                // In this branch the AR values from "midline" are added to the indicator itself.
                // Only the "midline2" series gets its colour and width set here, and QFormula's
                // arrays are read at index i, with no offset.
                Dictionary<string, double[]> result = base.QFormula.Calculate(IndicatorRawName, this);
                base.ResetNegativeNumbers();
                LineSeries midline2 = (LineSeries)base.ItemByKey("midline2");
                midline2.LineColor = IndicatorColorBR;
                midline2.LineWidth = StrokeThickness;
                for (int i = 0; i < RecordCount; i++)
                {
                    this.Add(DM.IToD(i), result["midline"][i]);
                    midline2.Add(DM.IToD(i), result["midline2"][i]);
                }
            }

            return Calculated=this.PostCalculate();
        }

        public Color IndicatorColorAR
        {
            get;
            set;
        }

        public Color IndicatorColorBR
        {
            get;
            set;
        }
    }
}
