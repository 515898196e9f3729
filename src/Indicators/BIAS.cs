/*
 * Computes a three-line BIAS indicator on closing prices and plots it as one main series plus two
 * child line charts. TrueAction chooses one of two calculation paths from the chart's indicator
 * engine setting. The fe_dualang path builds a source stack over the close series and asks an
 * AceFormulaProcessor for three moving-average measures. The other path takes precomputed arrays
 * from QFormula.Calculate. Both paths then draw the same way: the main series is named BIAS1,
 * BIAS2 and BIAS3 are added as children in their own colours, and every bar is filled before
 * PostCalculate runs.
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
    public class BIAS : Indicator
    {
        /// <summary>
        /// Colours and the indicator type are assigned before Init() runs, so they are already in
        /// place when it does.
        /// </summary>
        public BIAS(string name, ChartPanel chartPanel) : base(name, chartPanel)
        {
            PenColor = Color.FromRgb(233, 112, 220);
            IndicatorColorBIAS2 = Color.FromRgb(255, 141, 30);
            IndicatorColorBIAS3 = Color.FromRgb(12, 174, 230);

            IndicatorType = IndicatorType.BIAS;
            Init();
        }

        Color _IndicatorColorBIAS2;
        public Color IndicatorColorBIAS2
        {
            get { return _IndicatorColorBIAS2; }
            set { _IndicatorColorBIAS2 = value; }
        }

        Color _IndicatorColorBIAS3;
        public Color IndicatorColorBIAS3
        {
            get { return _IndicatorColorBIAS3; }
            set { _IndicatorColorBIAS3 = value; }
        }

        public override string IndicatorRawName
        {
            get { return "BIAS"; }
        }

        #region ITrueAction Member
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool TrueAction()
        {
            // With no records there is nothing to plot; returning false here means
            // EraseCalculationData is never reached and no series is touched.
            int count = panel.ChartStyle.RecordCount;
            if (count == 0)
            {
                return false;
            }
            if (panel.ChartStyle.IndicatorEngine == IndicatorEngine.fe_dualang)
            {
                // Parameters 1 to 3 are the three periods and are passed to the engine without
                // range checks; slot 0 is not read, and the source is fixed to the close series
                // "C".
                int n1 = ParamInt(1);
                int n2 = ParamInt(2);
                int n3 = ParamInt(3);
                CqmDataSourceStack cqmRuntime = BuildCQuantityMeasure("close", "C", count);
                if (!CheckEngineCreatedSuccessfully(cqmRuntime, "C"))
                {
                    return false;
                }
                CAggregatedQuantityStack sourceStack = new CAggregatedQuantityStack();
                CParameterizedQuantityMeasure measure = new CParameterizedQuantityMeasure();
                measure.BindDataSource(cqmRuntime);
                sourceStack.PushQuantityMeasure(measure);

                //Produce MA results
                AceFormulaProcessor aceMAProcessor = new AceFormulaProcessor();
                // Each call uses the same stack and bound measure with a different period, and
                // each result exposes its values under the key "BIAS".
                CParameterizedQuantityMeasure ma_1_res = aceMAProcessor.ProduceMAData(sourceStack, measure, n1);
                CParameterizedQuantityMeasure ma_2_res = aceMAProcessor.ProduceMAData(sourceStack, measure, n2);
                CParameterizedQuantityMeasure ma_3_res = aceMAProcessor.ProduceMAData(sourceStack, measure, n3);

                // Called only once the engine setup has succeeded; the early returns above never
                // reach it.
                EraseCalculationData();

                _mainSeriesName = "BIAS1"; //BIAS1 is the main data.
                ILinearChart chartBIAS2 = (ILinearChart)AddLinearChart("BIAS2");
                chartBIAS2.PrimaryData(IndicatorColorBIAS2, false);
                chartBIAS2.SetLineThickness(StrokeThickness, false);

                ILinearChart chartBIAS3 = (ILinearChart)AddLinearChart("BIAS3");
                chartBIAS3.PrimaryData(IndicatorColorBIAS3, false);
                chartBIAS3.SetLineThickness(StrokeThickness, false);

                ForceLinearChart = true;
                chartBIAS2.ForceLinearChart = true;
                chartBIAS3.ForceLinearChart = true;

                // Engine measures are read at position i + 1 for bar i, so bar 0 takes the value
                // stored at position 1.
                for (int i = 0; i < count; i++)
                {

                    Add(DM.ToDateTime(i), ma_1_res.Value("BIAS", i + 1));
                    chartBIAS2.Add(DM.ToDateTime(i), ma_2_res.Value("BIAS", i + 1));
                    chartBIAS3.Add(DM.ToDateTime(i), ma_3_res.Value("BIAS", i + 1));

                }

                return _calculateResult = PostCalculate();
            }
            else
            {
                // QFormula returns one array per series, keyed BIAS1 to BIAS3 and indexed by bar
                // from zero, so no offset is applied in the loop below.
                Dictionary<string, double[]> o = QFormula.Calculate(IndicatorRawName, this);
                EraseCalculationData();

                _mainSeriesName = "BIAS1";
                ILinearChart chartBIAS2 = (ILinearChart)AddLinearChart("BIAS2");
                chartBIAS2.PrimaryData(IndicatorColorBIAS2, false);
                chartBIAS2.SetLineThickness(StrokeThickness, false);

                ILinearChart chartBIAS3 = (ILinearChart)AddLinearChart("BIAS3");
                chartBIAS3.PrimaryData(IndicatorColorBIAS3, false);
                chartBIAS3.SetLineThickness(StrokeThickness, false);

                ForceLinearChart = true;
                chartBIAS2.ForceLinearChart = true;
                chartBIAS3.ForceLinearChart = true;

                for (int i = 0; i < count; i++)
                {
                    Add(DM.ToDateTime(i), o["BIAS1"][i]);
                    chartBIAS2.Add(DM.ToDateTime(i), o["BIAS2"][i]);
                    chartBIAS3.Add(DM.ToDateTime(i), o["BIAS3"][i]);
                }

                return _calculateResult = PostCalculate();
            }
        }

        #endregion
    }
}
