/*
 * Computes the KDJ stochastic indicator and plots it as three lines: the indicator's own series
 * plus two linear segments colored by IndicatorColorD and IndicatorColorJ. TrueAction picks a
 * calculation path from the chart's IndicatorEngine. The native path feeds open, high, low and
 * close series into the built-in KDJ formula with three integer parameters. The other path
 * delegates to QFormula.Calculate by raw name. Both paths map the output keys "KDJ", "KK" and "JJ"
 * to the three lines and finish with PostCalculate.
 */
using System.Collections.Generic;
using JalvaDor;
using System.Windows.Media;
using IUV.Engine.QFormula;

namespace JalvaDor.Indicators
{
    /// <summary>
    /// KDJ指标
    /// </summary>
    public class KDJ : Indicator
    {
        /// <summary>
        /// Backing field for the D line color. The constructor sets its default, and TrueAction
        /// copies it onto the first segment it creates, so a change applies from the next
        /// calculation.
        /// </summary>
        private Color _IndicatorColorD;
        /// <summary>
        /// 指标D的颜色
        /// </summary>
        public Color IndicatorColorD
        {
            get { return _IndicatorColorD; }
            set { _IndicatorColorD = value; }
        }
        /// <summary>
        /// Backing field for the J line color, copied onto the second segment in TrueAction in the
        /// same way as the D color.
        /// </summary>
        private Color _IndicatorColorJ;
        /// <summary>
        /// 指标J的颜色
        /// </summary>
        public Color IndicatorColorJ
        {
            get { return _IndicatorColorJ; }
            set { _IndicatorColorJ = value; }
        }
        public override string IndicatorRawName
        {
            // QFormula.Calculate uses this name as the key for the formula's parameters, data type
            // and results on the non-native path.
            get { return "KDJ"; }
        }
      
        public KDJ(string name, ChartPanel chartPanel)
            : base(name, chartPanel)
        {
            // The orange default becomes _PositiveLineColor, which the non-native path assigns to
            // both UpColor and DownColor of the main KDJ line.
            Color defaultClor1 = Color.FromRgb(255, 141, 30);
            _PositiveLineColor = defaultClor1;

            _IndicatorColorD = Color.FromRgb(12, 174, 230); //指标颜色
            _IndicatorColorJ = Color.FromRgb(233, 112, 220);

            _IndicatorType = IndicatorType.KDJ;
            Init();
        }
         

        //计算逻辑重写
        protected override bool TrueAction()
        {
            int recordCount = _ChartControl.RecordCount;
            // With no records there is nothing to plot, so the calculation returns false before
            // any series lookup or segment creation.
            if (recordCount == 0)
            {
                return false;
            }
            //从界面获得参数
            if (_ChartControl.IndicatorEngine == Engine.Native)
            {
                // The three integer parameters go to the KDJ formula in the order n1, n2, n3; no
                // range check is made on them here.
                int  n1 = ParamInt(1);
                int  n2 = ParamInt(2);
                int  n3 = ParamInt(3);
                ParamStr(0);
               
                // Each required price series must exist; a failed CheckSeries returns false before
                // any engine work. The locals seriesSRC and seriesClose hold HIGH and LOW
                // respectively.
                Series seriesSRC = _ChartControl.GetSeriesByName("HIGH");
                if (!CheckSeries(seriesSRC, "HIGH")) return false;
                Series seriesClose = _ChartControl.GetSeriesByName("LOW");
                if (!CheckSeries(seriesClose, "LOW")) return false;
                Series seriesCLOSE = _ChartControl.GetSeriesByName("CLOSE");
                if (!CheckSeries(seriesCLOSE, "CLOSE")) return false;


                Series seriesOpen = _ChartControl.GetSeriesByName(DefaultOpenName);
                if (!CheckSeries(seriesOpen, DefaultOpenName)) return false;


                ParamDic paramDic = new ParamDic();
                SeriesCollection seriesCollection= new SeriesCollection();
                // The collection order is open, HIGH, LOW, CLOSE, and the same collection is
                // passed both inside paramDic and directly to CalculateSeries.
                seriesCollection.Add(seriesOpen);
                seriesCollection.Add(seriesSRC);
                seriesCollection.Add(seriesClose);
                seriesCollection.Add(seriesCLOSE);
                paramDic.Add(seriesCollection);




                IFormulaItem functionKDJ = FormulaHelper.CreateFormulaItem(FormulaKernel.KDJ, "functionKDJ");
                IEngine engine = functionKDJ.CalculateSeries(paramDic, seriesCollection,n1, n2, n3, "");

                //初始化线段
                _ChartControl.TempIndicatorClear();
                // The indicator and both segments are all forced to the linear chart type, so the
                // three lines render the same way.
                this.ChartType = ChartType.Linear;
                LinearSegment seg1 = (LinearSegment) this.CreateSegment(SegmentType.Linear, Name);
                seg1.UpColor = IndicatorColorD;
                seg1.StrokeThickness = StrokeThickness;
                LinearSegment seg2 = (LinearSegment)this.CreateSegment(SegmentType.Linear, Name);
                seg2.UpColor = IndicatorColorJ;
                seg2.StrokeThickness = StrokeThickness;

                this.ForceLinearChart = true;
                seg1.ForceLinearChart = true;
                seg2.ForceLinearChart = true;
                //循环增加计算结果
                for (int icounter = 0; icounter < recordCount; icounter++)
                {
                    // Engine groups are numbered from 1, so bar icounter reads group icounter + 1;
                    // the first bar (icounter 0) reads group 1.
                    IGroupItem oGroup = engine.GetGroup(icounter + 1);
                    // The "as double?" conversion turns any FRV that is not a double into null,
                    // which is then added as a null point instead of throwing.
                    double? value = oGroup.Item("KDJ").FRV as double?;
                    double? valueSeg1 = oGroup.Item("KK").FRV as double?;
                    double? valueSeg2 = oGroup.Item("JJ").FRV as double?;

                    // Each value is paired with the chart's EDSeries entry at the same index,
                    // which keeps all three lines aligned bar for bar.
                    this.Add(_ChartControl.EDSeries[icounter], value);
                    //add segments
                    seg1.Add(_ChartControl.EDSeries[icounter], valueSeg1);
                    seg2.Add(_ChartControl.EDSeries[icounter], valueSeg2);
                
                }
            
                bool bReturn = this.PostCalculate();
                return bReturn;

            }
            else 
            {
                // This path needs QFormula.Calculate to return arrays under "KDJ", "KK" and "JJ"
                // holding at least recordCount values each, because the loop below indexes them
                // without checks.
                Dictionary<string, double[]> dResult = QFormula.Calculate(this.IndicatorRawName, this);
                this.ForceLinearChart = true;
                this.DownColor = this.PositiveLineColor;
                this.UpColor = this.PositiveLineColor;
                LinearSegment seg1 = (LinearSegment)this.CreateSegment(SegmentType.Linear, Name);
                seg1.UpColor = IndicatorColorD;
                seg1.StrokeThickness = StrokeThickness;
                LinearSegment seg2 = (LinearSegment)this.CreateSegment(SegmentType.Linear, Name);
                seg2.UpColor = IndicatorColorJ;
                seg2.StrokeThickness = StrokeThickness;
                for (int icounter = 0; icounter < recordCount; icounter++)
                {
                    this.Add(_ChartControl.EDSeries[icounter], dResult["KDJ"][icounter]);
                    seg1.Add(_ChartControl.EDSeries[icounter], dResult["KK"][icounter]);
                    seg2.Add(_ChartControl.EDSeries[icounter], dResult["JJ"][icounter]);


                }

                bool bReturn= this.PostCalculate();
                return bReturn;
            }
      
             
        }
          
    }
}
