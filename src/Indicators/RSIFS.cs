/*
 * Computes a relative strength index for three periods and plots the results as the indicator's
 * own line plus two linear segments colored by IndicatorColorRSI2 and IndicatorColorRSI3. On the
 * native engine, TrueAction validates the three periods against the record count, runs the
 * built-in RSI formula once per period over the source series named by parameter 0, and adds
 * points only for bars whose source value is non-null. Otherwise it reads "RSI", "RSI2" and "RSI3"
 * arrays from QFormula.Calculate. Both paths end with PostCalculate.
 */
using System.Collections.Generic;
using JalvaDor;
using System.Windows.Media;
using IUV.Engine.QFormula;
using IUV.Engine.SpreadsFormula;

namespace JalvaDor.Indicators
{
    /// <summary>
    /// 相对强度指数 (RSI)
    /// </summary>
    public class RSIFS : Indicator
    {
        /// <summary>
        /// Backing field for the second RSI line color, copied onto the first segment in
        /// TrueAction.
        /// </summary>
        private Color _IndicatorColorRSI2;
        /// <summary>
        /// RSI2指标颜色
        /// </summary>
        public Color IndicatorColorRSI2
        {
            get { return _IndicatorColorRSI2; }
            set { _IndicatorColorRSI2 = value; }
        }
        /// <summary>
        /// Backing field for the third RSI line color, copied onto the second segment in
        /// TrueAction.
        /// </summary>
        private Color _IndicatorColorRSI3;
        /// <summary>
        /// RSI3指标颜色
        /// </summary>
        public Color IndicatorColorRSI3
        {
            get { return _IndicatorColorRSI3; }
            set { _IndicatorColorRSI3 = value; }
        }
        /// <summary>
        /// 指标原名
        /// </summary>
        public override string IndicatorRawName
        {
            // QFormula.Calculate looks up this raw name, not the class name, on the non-native
            // path.
            get { return "RelativeStrengthIndex"; }
        }

        public RSIFS(string name, ChartPanel chartPanel)
            : base(name, chartPanel)
        {
            Color defaultClor1 = Color.FromRgb(255, 141, 30);
            _PositiveLineColor = defaultClor1;
            // The main line and RSI2 share the same orange default, so the first two lines draw in
            // the same color until one of them is changed.
            _IndicatorColorRSI2 = Color.FromRgb(255, 141, 30); //指标颜色
            _IndicatorColorRSI3 = Color.FromRgb(12, 174, 230);

            _IndicatorType = IndicatorType.RelativeStrengthIndex;
            Init();

        }
        //计算逻辑重写
        protected override bool TrueAction()
        {
            int recordCount = _ChartControl.RecordCount;
            // With no records, the calculation returns false before any parameters are read.
            if (recordCount == 0)
            {
                return false;
            }

            //计算准备好数据，界面参数
            if (_ChartControl.IndicatorEngine == Engine.Native)
            {
                //取指标参数
                int n1= ParamInt(1);
                // Each period must lie between 1 and recordCount/2 inclusive, using integer
                // division. With 25 records, the upper bound is 12, so a period of 13 shows an
                // error message and returns false.
                if (n1< 1 || n1 > recordCount / 2)
                {
                    ProcessError("超出公式限制: 参数1的值必须在(1,recordCount/2)之间! [" +
                                 FullName + "]", IndicatorErrorType.ShowErrorMessage);
                    return false;
                }
                int n2 = ParamInt(2);
                if (n2 < 1 || n2 > recordCount / 2)
                {
                    ProcessError("超出公式限制: 参数2的值必须在(1,recordCount/2)之间! [" + FullName + "]", Indicator.IndicatorErrorType.ShowErrorMessage);
                    return false;
                }
                int n3 = ParamInt(3);
                if (n3 < 1 || n3 > recordCount / 2)
                {
                    ProcessError("超出公式限制: 参数3的值必须在(1,recordCount/2)之间! [" + FullName + "]", Indicator.IndicatorErrorType.ShowErrorMessage);
                    return false;
                }

                // SrcSeries selects the series that is checked below, fed to the engines and used
                // to drive the plotting loop.
                string SrcSeries = ParamStr(0);
             
                Series series = _ChartControl.GetSeriesByName(SrcSeries);
                if (!CheckSeries(series, SrcSeries)) return false;


                ParamDic paramDic = new ParamDic();
                SeriesCollection seriesCollection = new SeriesCollection();
                seriesCollection.Add(series);
                paramDic.Add(seriesCollection);


                IFormulaItem functionRSI = FormulaHelper.CreateFormulaItem(FormulaKernel.RSI, FullName);
                // One formula item is evaluated three times, once per period. This gives three
                // independent engines, all read later under the same FullName key.
                IEngine engine1 = functionRSI.CalculateSeries(paramDic, seriesCollection, n1, FullName);
                IEngine engine2 = functionRSI.CalculateSeries(paramDic, seriesCollection, n2, FullName);
                IEngine engine3 = functionRSI.CalculateSeries(paramDic, seriesCollection, n3, FullName);                             

                // The main RSI line takes PositiveLineColor for both directions, so it draws as a
                // single color.
                this.DownColor = this.PositiveLineColor;
                this.UpColor = this.PositiveLineColor;

                LinearSegment seg1 = (LinearSegment)this.CreateSegment(SegmentType.Linear, Name);
                seg1.UpColor = IndicatorColorRSI2;
                seg1.StrokeThickness = StrokeThickness;
                LinearSegment seg2 = (LinearSegment)this.CreateSegment(SegmentType.Linear, Name);
                seg2.UpColor = IndicatorColorRSI3;
                seg2.StrokeThickness = StrokeThickness;
                if (Segments.Count > 2)
                {
                    this.Segments.Remove(1);
                    this.Segments.Remove(2);
                }

                Series srcSeries = _ChartControl.GetSeriesByName(SrcSeries);
                round = 2;
                double? value = 0.0;
                // This loop runs over the source series' count rather than recordCount. A bar
                // whose source value is null gets no point on any of the three lines.
                for (int icounter = 0; icounter < srcSeries.Count; icounter++)
                {
                    double? valueSrc = srcSeries[icounter].Value;
                    if (valueSrc != null )
                    {
                        // Engine positions start at 1, so bar icounter reads icounter + 1, and a
                        // null result is plotted as 0.0 instead of being left empty.
                        value = engine1.Value(FullName, icounter + 1);
                        value = value == null ? 0.0 : value;
                        this.Add(_ChartControl.EDSeries[icounter], value);

                        // RSI2 and RSI3 apply the same null-to-zero rule, which keeps all three
                        // lines holding the same number of points.
                        double? rsi2Value = engine2.Value(FullName, icounter + 1);
                        rsi2Value = rsi2Value == null ? 0.0 : rsi2Value;
                        seg1.Add(_ChartControl.EDSeries[icounter], rsi2Value);

                        double? rsi3Value = engine3.Value(FullName, icounter + 1);
                        rsi3Value = rsi3Value == null ? 0.0 : rsi3Value;
                        seg2.Add(_ChartControl.EDSeries[icounter], rsi3Value);
                    }                  
                }

                bool bReturn = this.PostCalculate();
                return bReturn;
            }
            else
            {
                //取公式引擎数据
                Dictionary<string, double[]> dResult = QFormula.Calculate(this.IndicatorRawName, this);

                // The result arrays are plain doubles, so unlike the native path there is no
                // null-to-zero step and no skipping of bars.
                this.DownColor = this.PositiveLineColor;
                this.UpColor = this.PositiveLineColor;
                LinearSegment seg1 = (LinearSegment)this.CreateSegment(SegmentType.Linear, Name);
                seg1.UpColor = IndicatorColorRSI2;
                seg1.StrokeThickness = StrokeThickness;
                LinearSegment seg2 = (LinearSegment)this.CreateSegment(SegmentType.Linear, Name);
                seg2.UpColor = IndicatorColorRSI3;
                seg2.StrokeThickness = StrokeThickness;
                // Every bar up to recordCount gets a point, and the "RSI", "RSI2" and "RSI3"
                // arrays are indexed directly, so each must hold at least recordCount values.
                for (int icounter = 0; icounter < recordCount; icounter++)
                {
                this.Add(_ChartControl.EDSeries[icounter], dResult["RSI"][icounter]);
                seg1.Add(_ChartControl.EDSeries[icounter], dResult["RSI2"][icounter]);
                seg2.Add(_ChartControl.EDSeries[icounter], dResult["RSI3"][icounter]);
                    
                }

                bool bReturn = this.PostCalculate();
                return bReturn;
            }
             
        }
    }
}
