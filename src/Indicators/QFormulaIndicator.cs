/*
 * Draws a formula indicator as one line per named result series and keeps the chart's child series
 * in step with the names the formula calculation returns. TrueAction drops series no longer in the
 * results, sets each line's colour and thickness from the parameter table or an eight-colour
 * palette, then writes every result value against the chart's dates before PostCalculate.
 */
using System;
using IUV.Engine.QFormula;
using System.Collections.Generic;
using System.Windows.Media;
using System.Linq;

namespace JalvaDor.Indicators
{
    public class QFormulaIndicator : Indicator
    {
        public override string IndicatorRawName
        {
            get { return IndicatorName; }
        }

        /// <summary>
        /// Fallback palette, indexed modulo its length either by the result's position or by the
        /// hash of its name.
        /// </summary>
        public static Color[] ColorTable = new[]
        {
            Color.FromRgb(255, 255, 255),
            Color.FromRgb(255, 255, 11),
            Color.FromRgb(255, 128, 255),
            Color.FromRgb(48, 164, 49),
            Color.FromRgb(0, 178, 240),
            Color.FromRgb(247, 255, 145),
            Color.FromRgb(121, 146, 177),
            Color.FromRgb(253, 67, 50)
        };

        private string indicatorName;
        public string IndicatorName
        {
            get { return indicatorName; }
            private set { indicatorName = value; }
        }

        public QFormulaIndicator(string name, string key, ChartPanel chartPanel)
            : base(key, chartPanel) {
            IndicatorType = JalvaDor.IndicatorType.QFormula;

            IndicatorName = name;

            Init();
        }

        protected override bool TrueAction()
        {
            int tickNum = _chartPanel._chartX.RecordCount;
            if (tickNum == 0) return false;

            //Get all current calculate result
            Dictionary<string, double[]> results = Indicators.QFormula.Calculate(IndicatorName, this);
            List<Indicator> lineIndicators = new List<Indicator>();
            GetSeriesCount();
            List<string> resultNames = results.Keys.ToList();
            bool checkKL = false;

            List<string> seriesNames = ChartSeries.Select(a => a.Name).ToList();
            // checkKL ends true when at least one series was removed and this is the KL indicator.
            for (int i = 0; i < seriesNames.Count; i++)
            {
                if (!resultNames.Exists(a => a.Equals(seriesNames[i])))
                {
                    RemoveSeries(seriesNames[i]);
                    checkKL = IndicatorName == JalvaDor.Literal.KL;
                }
            }

            // For KL, any mismatch clears all remaining series; for example, series A, B, C
            // against results A, B removes C, then A and B, and the loop below obtains every line
            // again.
            if (checkKL)
            {
                seriesNames = ChartSeries.Select(a => a.Name).ToList();
                foreach (var name in seriesNames)
                {
                    RemoveSeries(name);
                }
            }

            for (int i = 0; i < results.Count; i++)
            {
                string key = resultNames[i];

                Indicator lineIndicator = GetOrCreateSeries(key);

                if (paramTable == null)
                {
                    // The colour cycles by position: the tenth result, with i = 9, takes index 9 %
                    // 8 = 1, the (255, 255, 11) entry.
                    lineIndicator.StrokeColor = ColorTable[i % ColorTable.Length];
                    lineIndicator.StrokeThickness = StrokeThickness;
                }
                else
                {
                    // KL matches parameters by position while the table is long enough, then by
                    // name. With three parameters, results 0 to 2 use paramTable[0] to
                    // paramTable[2], and result 3 is looked up by its key.
                    IndicatorParam param = (IndicatorName == JalvaDor.Literal.KL && i < paramTable.Count) ? paramTable[i] : paramTable.Find(a => a.Name == key);

                    if (param != null)
                    {
                        // An empty colour string picks from the palette by name hash, so the
                        // colour follows the name rather than the position.
                        lineIndicator.StrokeColor = param.Color == "" ? ColorTable[Math.Abs(key.GetHashCode()) % ColorTable.Length] : (Color)ColorConverter.ConvertFromString(param.Color);
                        lineIndicator.StrokeThickness = param.Size;
                    }
                    else
                    {
                        lineIndicator.StrokeColor = ColorTable[Math.Abs(key.GetHashCode()) % ColorTable.Length];
                        lineIndicator.StrokeThickness = StrokeThickness;
                    }
                }
                lineIndicator.ForceLinearChart = true;
                lineIndicators.Add(lineIndicator);
            }
            lineIndicators.Add(this);
            //Output
            for (int i = 0; i < tickNum; i++)
            {
                for (int j = 0; j < results.Count; j++)
                {
                    lineIndicators[j].AddValue(DM.GetDateByStep(i),
                        results[resultNames[j]][i]);
                }
            }

            return FillOutput = PostCalculate();
        }
    }
}
