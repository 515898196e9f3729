/*
 * Carries the chart to paste into and a callback that gives the index of the right-clicked panel,
 * which PasteLineStudyCommand treats as no panel when it is -1.
 */
namespace JalvaDor.Commands
{
    using System;

    public class PasteLineStudyCommandParameter
    {
        public Func<int> GetCurrentPanelRightClickIndexFunc;

        public PasteLineStudyCommandParameter(StockChartX chart, Func<int> getCurrentPanelRightClickIndexFunc)
        {
            this.Chart = chart;
            this.GetCurrentPanelRightClickIndexFunc = getCurrentPanelRightClickIndexFunc;
        }

        public StockChartX Chart { get; set; }
    }
}
