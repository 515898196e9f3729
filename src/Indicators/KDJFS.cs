/*
 * Computes three lines and draws them: the indicator's own series holds the J value, and two
 * spline render series named from the K and D subscript names hold K and D. On the CSLogic engine,
 * TrueAction detaches fields 0, 1 and 4 of the named source series into a Recordset. It runs
 * KdjCalculator.Calculate with three integer parameters and copies the values back for each
 * record. On any other engine QFormula supplies the three lines by subscript name, and both paths
 * force linear charting on all three series and finish with PostCalculate.
 */
using System.Windows.Media;
using JalvaDor;

// ReSharper disable once CheckNamespace
namespace JalvaDor.Indicators
{
    /// <summary>
    /// KDJFS, 随机指标(官方)
    /// </summary>
    public class KDJFS : Indicator
    {
        /// <summary>
        /// Colour applied to the K render series in both paths.
        /// </summary>
        private Color indicatorColorD;
        /// <summary>
        /// Colour applied to the D render series in both paths.
        /// </summary>
        private Color indicatorColorJ;

        public override string IndicatorRawName => "KDJFS";

        /// <summary>
        /// Initializes a new instance of the <see cref="KDJFS"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="chartPanel">The chart panel.</param>
        public KDJFS(string name, ChartPanel chartPanel)
            : base(name, chartPanel)
        {
            // Default colours; StrokeColor becomes the up and down colour of the indicator's own
            // series, which holds the J line.
            StrokeColor = Color.FromRgb(255, 141, 30);
            IndicatorColorD = Color.FromRgb(12, 174, 230);
            IndicatorColorJ = Color.FromRgb(233, 112, 220);

            IndicatorType = IndicatorType.KDJFS;
            Init();
        }

        /// <summary>
        /// Gets or sets the indicatorColor D.
        /// </summary>
        /// <value>The color of the indicator.</value>
        public Color IndicatorColorD
        {
            get { return indicatorColorD; }
            set
            {
                indicatorColorD = value;
            }
        }
        /// <summary>
        /// Gets or sets the indicatorColor J.
        /// </summary>
        /// <value>The color of the indicator.</value>
        public Color IndicatorColorJ
        {
            get { return indicatorColorJ; }
            set
            {
                indicatorColorJ = value;
            }
        }

        protected override bool TrueAction()
        {
            int recordCount = DataContext.RecordCount;
            // An empty data context returns false before any render series is destroyed.
            if (recordCount == 0) return false;

            if (DataContext.IndicatorEngine == IndicatorEngine.CSLogic)
            {
                // Parameter 0 names the source series; parameters 1 to 3 go to KdjCalculator
                // without any range check in this method.
                string paramName = ParamStr(0);
                int param1 = ParamInt(1);
                int param2 = ParamInt(2);
                int param3 = ParamInt(3);

                // The host series is fetched by name for the null test on each record in the loop
                // below.
                var hostSeries = DataContext.GetSeriesByName(paramName);
                // Fields 0, 1 and 4 of the named series are detached, and each is registered for
                // display; any failed registration ends the calculation with false.
                var series = DetachNamedSeriesByIndex(0, paramName, recordCount);
                if (!AddToDispSeries(series, paramName)) return false;

                var seriesLow = DetachNamedSeriesByIndex(1, paramName, recordCount);
                if (!AddToDispSeries(seriesLow, paramName)) return false;

                var seriesClose = DetachNamedSeriesByIndex(4, paramName, recordCount);
                if (!AddToDispSeries(seriesClose, paramName)) return false;

                // The Recordset holds the fields in the order 0, 1, 4 and goes to KdjCalculator
                // both directly and through the Navigator.
                var md = new Navigator();
                var sfi = new Recordset();
                sfi.AddField(series);
                sfi.AddField(seriesLow);
                sfi.AddField(seriesClose);
                md.SetRecordset(sfi);

                var calTs = new KdjCalculator();
                var calc = calTs.Calculate(md, sfi, param1, param2, param3);

                // Earlier render series are removed before the K and D series are added again.
                DestroyRenderSeries();

                SeriesTypeName = SeriesType.Candle;
                UpColor = StrokeColor;
                DownColor = StrokeColor;

                var snKDJ_K = (SplineSeries)AddNewRenderSeries(SubscriptNames[(int)CalcData.Subscript.KDJ_K]);
                snKDJ_K.UpColor = IndicatorColorD;
                snKDJ_K.DownColor = IndicatorColorD;
                snKDJ_K.SetAllColor(IndicatorColorD, false);
                snKDJ_K.SetLineThickness(StrokeThickness, false);

                var snKDJ_D = (SplineSeries)AddNewRenderSeries(SubscriptNames[(int)CalcData.Subscript.KDJ_D]);
                snKDJ_D.UpColor = IndicatorColorJ;
                snKDJ_D.DownColor = IndicatorColorJ;
                snKDJ_D.SetAllColor(IndicatorColorJ, false);
                snKDJ_D.SetLineThickness(StrokeThickness, false);
                // Linear charting is forced on the indicator's own series and on both render
                // series.
                ForceLinearChart = true;
                snKDJ_K.ForceLinearChart = true;
                snKDJ_D.ForceLinearChart = true;
                for (int i = 0; i < recordCount; i++)
                {
                    var value = hostSeries[i].Value;
                    // A record whose host value is null gets no point; other records read the
                    // result at position i + 1 and take their timestamps from DM.
                    if (value != null)
                    {
                        // J goes to the indicator's own series, while K and D go to their render
                        // series.
                        SetTimedData(DM.GetTimeStamp(i), calc.Value(SubscriptNames[(int)CalcData.Subscript.KDJ_J], i + 1));
                        snKDJ_K.SetTimedData(DM.GetTimeStamp(i), calc.Value(SubscriptNames[(int)CalcData.Subscript.KDJ_K], i + 1));
                        snKDJ_D.SetTimedData(DM.GetTimeStamp(i), calc.Value(SubscriptNames[(int)CalcData.Subscript.KDJ_D], i + 1));
                    }
                }

                return Calculated = PostCalculate();
            }
            else
            {
                // On the formula path, the three lines are read from QFormula by their subscript
                // names, and every record gets a point with no null test on the host series.
                var formulaResult = QFormula.Calculate(IndicatorRawName, this);
                DestroyRenderSeries();
                SeriesTypeName = SeriesType.Candle;
                UpColor = StrokeColor;
                DownColor = StrokeColor;
                var snKDJ_K = (SplineSeries)AddNewRenderSeries(SubscriptNames[(int)CalcData.Subscript.KDJ_K]);
                snKDJ_K.SetAllColor(IndicatorColorD, false);
                snKDJ_K.SetLineThickness(StrokeThickness, false);
                snKDJ_K.UpColor = IndicatorColorD;
                snKDJ_K.DownColor = IndicatorColorD;

                var snKDJ_D = (SplineSeries)AddNewRenderSeries(SubscriptNames[(int)CalcData.Subscript.KDJ_D]);
                snKDJ_D.SetAllColor(IndicatorColorJ, false);
                snKDJ_D.SetLineThickness(StrokeThickness, false);
                snKDJ_D.UpColor = IndicatorColorJ;
                snKDJ_D.DownColor = IndicatorColorJ;
                ForceLinearChart = true;
                snKDJ_K.ForceLinearChart = true;
                snKDJ_D.ForceLinearChart = true;
                for (int i = 0; i < recordCount; i++)
                {
                    SetTimedData(DM.GetTimeStamp(i), formulaResult[SubscriptNames[(int)CalcData.Subscript.KDJ_J]][i]);
                    snKDJ_K.SetTimedData(DM.GetTimeStamp(i), formulaResult[SubscriptNames[(int)CalcData.Subscript.KDJ_K]][i]);
                    snKDJ_D.SetTimedData(DM.GetTimeStamp(i), formulaResult[SubscriptNames[(int)CalcData.Subscript.KDJ_D]][i]);
                }
                // The PostCalculate result is stored in Calculated and also returned.
                return Calculated = PostCalculate();
            }
        }
    }
}
