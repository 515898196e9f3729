/*
 * Draws band lines over a chosen source series as three linked series: the indicator's own series
 * and two spline render series named "DN" and "UP". TrueAction chooses its path from the data
 * context's engine. On CSLogic it checks three integer parameters, wraps the named series in a
 * one-field Recordset behind a Navigator, and runs BandsCalculator.BollingerBands. It then reads
 * the lower, upper and middle bands back for each record. On any other engine all three lines come
 * from QFormula by name, and both paths rebuild the render series before filling them and finish
 * with PostCalculate.
 */
using JalvaDor.Indicators;
using System.Windows.Media;
using JalvaDor;

// ReSharper disable once CheckNamespace
namespace JalvaDor.Indicators
{
    /// <summary>
    /// BOLLFS, 布林带
    /// </summary>
    public class BOLLFS : Indicator
    {
        /// <summary>
        /// Colour applied to the "DN" render series in both paths; TrueAction reads it when it
        /// rebuilds that series.
        /// </summary>
        private Color indicatorColorTop;
        /// <summary>
        /// Colour applied to the "UP" render series, which holds the middle band on the CSLogic
        /// path.
        /// </summary>
        private Color indicatorColorBottom;

        public override string IndicatorRawName => "BOLLFS";

        /// <summary>
        /// Initializes a new instance of the <see cref="BOLLFS"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="chartPanel">The chart panel.</param>
        public BOLLFS(string name, ChartPanel chartPanel)
            : base(name, chartPanel)
        {
            // Default colours; StrokeColor becomes the up and down colour of the indicator's own
            // series and, on the CSLogic path, the host series' stroke colour.
            StrokeColor = Color.FromRgb(255, 174, 201);
            IndicatorColorTop = Color.FromRgb(255, 201, 14);
            IndicatorColorBottom = Color.FromRgb(12, 174, 230);

            IndicatorType = IndicatorType.BOLLFS;
            Init();
        }

        /// <summary>
        /// Gets or sets the indicator color top.
        /// </summary>
        /// <value>The color of the indicator.</value>
        public Color IndicatorColorTop
        {
            get { return indicatorColorTop; }
            set
            {
                indicatorColorTop = value;
            }
        }

        public Color IndicatorColorBottom
        {
            get { return indicatorColorBottom; }
            set
            {
                indicatorColorBottom = value;
            }
        }

        protected override bool TrueAction()
        {
            // An empty data context returns false before any render series is destroyed, so the
            // existing lines are left untouched.
            int recordCount = DataContext.RecordCount;
            if (recordCount == 0) return false;

            if (DataContext.IndicatorEngine == IndicatorEngine.CSLogic)
            {
                // Parameter 1 must lie in 1..recordCount/2 and is also the count of leading
                // records left empty below; with 100 records it may be 1 to 50, and with one
                // record (1/2 = 0) no value passes.
                if (ParamInt(1) < 1 || ParamInt(1) > recordCount / 2)
                {
                    ProcessError("Invalid value of parameter 1 : " + FullName, IndicatorErrorType.ShowErrorMessage);
                    return false;
                }
                // Parameter 2 is accepted in 0..10 and parameter 3 in 0..7, and parameter 3 is
                // later cast to IndicatorType for BollingerBands; each failed check reports
                // through ProcessError and returns false before the render series are touched.
                if (ParamInt(2) < 0 || ParamInt(2) > 10)
                {
                    ProcessError("Invalid value of parameter 2 : " + FullName, IndicatorErrorType.ShowErrorMessage);
                    return false;
                }
                if (ParamInt(3) < 0 || ParamInt(3) > 7)
                {
                    ProcessError("Invalid value of parameter 3 : " + FullName, IndicatorErrorType.ShowErrorMessage);
                    return false;
                }

                // Parameter 0 names the source series, which is detached at index 0 and registered
                // for display; a failed registration ends the calculation with false.
                var series0 = DetachNamedSeriesByIndex(0, ParamStr(0), recordCount);
                if (!AddToDispSeries(series0, ParamStr(0))) return false;

                // BandsCalculator works through a Navigator, so the single source field is first
                // placed in a Recordset.
                var md = new Navigator();
                var sfi = new Recordset();
                sfi.AddField(series0);
                md.SetRecordset(sfi);

                var calwa = new BandsCalculator();
                var calc = calwa.BollingerBands(md, series0, ParamInt(1), ParamInt(2), (IndicatorType)ParamInt(3));

                // Earlier render series are removed here, before "DN" and "UP" are added again.
                DestroyRenderSeries();
                // The host series supplies the timestamp and the null test for each record in the
                // loop below.
                var hostSeries = DataContext.GetSeriesByName(ParamStr(0));

                SeriesTypeName = SeriesType.Candle;
                UpColor = StrokeColor;
                DownColor = StrokeColor;
                hostSeries.StrokeColor = StrokeColor;

                // snDn receives the lower band in the top colour; snUp below receives the middle
                // band in the bottom colour.
                var snDn = (SplineSeries)AddNewRenderSeries("DN");
                snDn.UpColor = IndicatorColorTop;
                snDn.DownColor = IndicatorColorTop;
                snDn.SetAllColor(IndicatorColorTop, true);
                snDn.SetLineThickness(StrokeThickness, false);
                snDn.SetChartDrawTypeCurve(DrawCurve, false);

                var snUp = (SplineSeries)AddNewRenderSeries("UP");
                snUp.UpColor = IndicatorColorBottom;
                snUp.DownColor = IndicatorColorBottom;
                snUp.SetAllColor(IndicatorColorBottom, true);
                snUp.SetLineThickness(StrokeThickness, false);
                snUp.SetChartDrawTypeCurve(DrawCurve, false);

                // Records before index ParamInt(1) get null on all three lines; with parameter 1 =
                // 20, records 0 to 19 stay empty and the first values appear at record 20.
                int startPosition = ParamInt(1);
                for (int i = 0; i < recordCount; i++)
                {
                    var value = hostSeries[i].Value;
                    // A record whose host value is null gets no point on any of the three series.
                    if (value != null)
                    {
                        double? bolldn, bollup, bollmb;
                        if (i < startPosition)
                        {
                            bolldn = null;
                            bollup = null;
                            bollmb = null;
                        }
                        else
                        {
                            // The calculation result is read at position i + 1 for host record i.
                            bolldn = calc.Value(SubscriptNames[(int)CalcData.Subscript.LOWERBAND], i + 1);
                            bollup = calc.Value(SubscriptNames[(int)CalcData.Subscript.UPPERBAND], i + 1);
                            bollmb = calc.Value(SubscriptNames[(int)CalcData.Subscript.MIDDLEBAND], i + 1);
                        }
                        // The indicator's own series holds the upper band, "DN" the lower band and
                        // "UP" the middle band.
                        SetTimedData(hostSeries[i].TimeStamp, bollup);
                        snDn.SetTimedData(hostSeries[i].TimeStamp, bolldn);
                        snUp.SetTimedData(hostSeries[i].TimeStamp, bollmb);
                    }
                }
                // The PostCalculate result is stored in Calculated and also returned.
                return Calculated = PostCalculate();
            }
            else
            {
                // On the formula path, QFormula returns lines keyed by name, and the loop reads
                // the keys "BOLLFS", "DN" and "UP"; no parameter check is made on this path.
                var formulaResult = QFormula.Calculate(IndicatorRawName, this);
                DestroyRenderSeries();
                UpColor = StrokeColor;
                DownColor = StrokeColor;

                var snDn = (SplineSeries)AddNewRenderSeries("DN");
                snDn.SetAllColor(IndicatorColorTop, true);
                snDn.SetLineThickness(StrokeThickness, false);
                snDn.SetChartDrawTypeCurve(DrawCurve, false);
                snDn.UpColor = IndicatorColorTop;
                snDn.DownColor = IndicatorColorTop;

                var snUp = (SplineSeries)AddNewRenderSeries("UP");
                snUp.SetAllColor(IndicatorColorBottom, true);
                snUp.SetLineThickness(StrokeThickness, false);
                snUp.SetChartDrawTypeCurve(DrawCurve, false);
                snUp.UpColor = IndicatorColorBottom;
                snUp.DownColor = IndicatorColorBottom;

                // Every record gets a point here, timestamped through DM rather than the host
                // series, with no null test and no empty leading records.
                for (int i = 0; i < recordCount; i++)
                {
                    SetTimedData(DM.GetTimeStamp(i), formulaResult[IndicatorRawName][i]);
                    snDn.SetTimedData(DM.GetTimeStamp(i), formulaResult["DN"][i]);
                    snUp.SetTimedData(DM.GetTimeStamp(i), formulaResult["UP"][i]);
                }
                return Calculated = PostCalculate();
            }
        }
    }
}
