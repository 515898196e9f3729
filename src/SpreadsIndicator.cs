/*
 * Produces a spread series for the chart in one of two ways. When the chart area uses the spreads
 * formula engine, TrueAction gathers the variety series, RebuildSpreadsFormula splits their codes
 * into groups A and B, and each record's values go into the engine, whose Calculate result becomes
 * that date's spread. Otherwise, entries already placed in DataSource are copied in order. Both
 * paths write through InsertSpread and end in PostCalculate, whose result is stored in _parsed and
 * returned.
 */
using IUV.Engine.SpreadsFormula;
using JalvaDor.Indicators;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using JalvaDor;

namespace JalvaDor
{
    /// <summary>
    /// 平价差指标
    /// </summary>
    public class SpreadsIndicator : Indicator
    {
        private const string Close = "平价差";

        /// <summary>
        /// Created lazily by RebuildSpreadsFormula; until then SpreadsSettingDialog does nothing.
        /// </summary>
        private ISpreadsFormulaEngine _spreadsEngine;

        /// <summary>
        /// The code list last used to build the groups, kept so a change can be detected.
        /// </summary>
        private List<string> _VarietyDataArray;

        /// <summary>
        /// Preset spread values by date, read only when the engine is not in use.
        /// </summary>
        private List<KeyValuePair<DateTime, double?>> _dataSource;

        /// <summary>
        /// 构造指标平价差
        /// </summary>
        /// <param name="name"></param>
        /// <param name="chartPanel"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SpreadsIndicator(string name, ChartPanel chartPanel)
            : base(name, chartPanel)
        {

            _VarietyDataArray = new List<string>();

            // Starts as an empty list, so Clear and the preset path meet an empty source rather
            // than null.
            DataSource = new List<KeyValuePair<DateTime, double?>>();

            Type = IndicatorType.Spreads;

            UpColor = Colors.Red;

            DownColor = Colors.Yellow;

            LineColor = Colors.White;

            Init();
        }
        /// <summary>
        /// 重新生成价差
        /// </summary>
        /// <param name="varietyDataArray"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RebuildSpreadsFormula(List<string> varietyDataArray)
        {
            if (_spreadsEngine == null)
                _spreadsEngine = new SpreadsFormulaEngine();

            // A null or empty list leaves the engine's current groups untouched.
            if (varietyDataArray == null || varietyDataArray.Count <= 0)
            {
                return;
            }

            // Groups are rebuilt only when the list of codes changes.
            if (!_VarietyDataArray.SequenceEqual(varietyDataArray))
            {
                // The stored copy is replaced before the groups are rebuilt, so a later call with
                // the same codes in the same order skips the rebuild.
                _VarietyDataArray.Clear();
                _VarietyDataArray.AddRange(varietyDataArray.ToArray());

                // One or two codes give one unit per group; with a single code, both groups get
                // that same code.
                if (varietyDataArray.Count <= 2)
                {
                    SpreadsGroupInfo groupA = new SpreadsGroupInfo()
                    {
                        Units = new List<SpreadsUnit>() { 

                            new SpreadsUnit(){
                                StockCode = varietyDataArray[0] 
                            }}
                    };

                    SpreadsGroupInfo groupB = new SpreadsGroupInfo()
                    {
                        Units = new List<SpreadsUnit>() { 

                            new SpreadsUnit(){
                                StockCode = varietyDataArray[varietyDataArray.Count == 1 ? 0 : 1] 
                            }}
                    };

                    _spreadsEngine.SetGroupInfo(groupA, groupB);
                    return;
                }

                //前一半品种为A组 其余为B组
                int half = varietyDataArray.Count % 2 != 0
                    ? varietyDataArray.Count / 2 + 1
                    : varietyDataArray.Count / 2;

                // With more than two codes, group A takes the first half rounded up: five codes
                // put indices 0-2 in A and 3-4 in B, while four codes split 2 and 2.
                SpreadsGroupInfo firstGroup = new SpreadsGroupInfo();
                firstGroup.Units = new List<SpreadsUnit>();
                for (int i = 0; i < half; i++)
                {
                    firstGroup.Units.Add(new SpreadsUnit() { StockCode = varietyDataArray[i] });
                }

                SpreadsGroupInfo secondGroup = new SpreadsGroupInfo();
                secondGroup.Units = new List<SpreadsUnit>();
                for (int i = half; i < varietyDataArray.Count; i++)
                {
                    secondGroup.Units.Add(new SpreadsUnit() { StockCode = varietyDataArray[i] });
                }

                _spreadsEngine.SetGroupInfo(firstGroup, secondGroup);
            }
        }

        /// <summary>
        /// 开盘区间颜色
        /// </summary>
        public Color IndicatorColorOpen { get; set; }

        /// <summary>
        /// 收盘区间颜色
        /// </summary>
        public Color IndicatorColorClose { get; set; }
        /// <summary>
        /// 价差公式设置对话框
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SpreadsSettingDialog()
        {
            if (_spreadsEngine == null)
            {
                return;
            }
            // When the engine's dialog returns true, the series is recomputed and the chart area
            // updated; false leaves the series unchanged.
            if (_spreadsEngine.SpreadsSettingDialog())
            {
                TrueAction();
                StockChart.ChartArea.Update();
            }
        }

        /// <summary>
        /// 价差数据
        /// </summary>
        public List<KeyValuePair<DateTime, double?>> DataSource
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _dataSource; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _dataSource = value; }
        }

        /// <summary>
        /// Empties the preset data and, when a series with this indicator's name exists, clears its
        /// values through DM.ClearValues at SeriesIndex.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            if (DataSource != null)
            {
                DataSource.Clear();
            }

            if (StockChart.ChartArea.GetSeriesByName(Name) != null)
            {
                DM.ClearValues(SeriesIndex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool TrueAction()
        {
            // With no records there is nothing to align spreads to, so the method returns false
            // without touching the series.
            int len = StockChart.ChartArea.RecordCount;

            if (len == 0) //没有数据直接返回
                return false;

            if (StockChart.ChartArea.UseSpreadsFormulaEngine)
            {
                // codes are filled in the same order as varietyData, so codes[j] and
                // varietyData[j] refer to the same variety in the loop below.
                var varietyData = StockChart.ChartArea.GetAllVarietyData().ToList();

                if (varietyData == null || varietyData.Count <= 0)
                    return false;

                List<string> codes = new List<string>();
                List<Series> series = new List<Series>();

                foreach (var item in varietyData)
                {
                    series.Add(item);
                    codes.Add(item.VarietyInfo.ProdCode);
                }

                this.RebuildSpreadsFormula(codes);

                for (int i = 0; i < len; i++)
                {
                    for (int j = 0; j < codes.Count; j++)
                    {
                        // Each code goes to both groups with its High value at this record and the
                        // record's date; a missing High becomes 0 through GetValueOrDefault.
                        _spreadsEngine.GroupA.UpdateUnit(codes[j], varietyData[j].High[i].Value.GetValueOrDefault(), DM.GetDate(i));
                        _spreadsEngine.GroupB.UpdateUnit(codes[j], varietyData[j].High[i].Value.GetValueOrDefault(), DM.GetDate(i));
                    }

                    var spread = _spreadsEngine.Calculate();

                    // A null result means no spread is inserted for this date.
                    if (spread != null)
                        InsertSpread(DM.GetDate(i), spread.Value);
                }
            }
            else
            {
                var dataSource = this.DataSource;
                // The preset path sets ForceLinearChart before copying.
                ForceLinearChart = true;

                if (dataSource != null && dataSource.Count > 0)
                {
                    for (int i = 0; i < len; i++)
                    {
                        //理论上代码都会执行改分支
                        if (i < DataSource.Count)
                        {
                            // Entries are copied by position up to the smaller of RecordCount and
                            // DataSource.Count, each under its own date rather than the record's;
                            // for example, 100 records and 60 entries insert 60 spreads.
                            InsertSpread(DataSource[i].Key, DataSource[i].Value);
                        }
                    }
                }
            }

            //修正Y轴
            return _parsed = PostCalculate();
        }
    }
}
