/*
 * Cycles a StockChartX through six series types, one step for each press of any of three bound
 * keys. A static ordered map pairs each SeriesTypeEnum with the command that applies it. Execute
 * looks up the chart's current type in that map, moves to the next entry and wraps to the start
 * after the last one. It then runs that entry's command with the chart as sender, so the real
 * change happens in that command.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using JalvaDor.Extensions;
using JalvaDor.Interfaces;

namespace JalvaDor.Commands
{
    public class SelectSeriesTypeCommand : CustomCommand
    {
        private static CustomCommand _instance;
        public static CustomCommand Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// The insertion order defines the cycle. Execute relies on IndexOfKey and List agreeing on
        /// that same order.
        /// </summary>
        private static SequentialDictionary<SeriesTypeEnum, CustomCommand> _seriesTypeSequence;

        static SelectSeriesTypeCommand()
        {
            if (_seriesTypeSequence == null)
            {
                _seriesTypeSequence = new SequentialDictionary<SeriesTypeEnum, CustomCommand>();
                // Reading each Instance first runs that class's static constructor, so every
                // stored command already exists and has been registered.
                _seriesTypeSequence.Add(SeriesTypeEnum.stStockBarChartHLC, SeriesTypeHLCCommand.Instance);
                _seriesTypeSequence.Add(SeriesTypeEnum.stStockBarChart, SeriesTypeOHLCCommand.Instance);
                _seriesTypeSequence.Add(SeriesTypeEnum.stCandleChart, SeriesTypeCandleCommand.Instance);
                _seriesTypeSequence.Add(SeriesTypeEnum.stHollowCandleChart, SeriesTypeHollowCandleCommand.Instance);
                _seriesTypeSequence.Add(SeriesTypeEnum.stLineChart, SeriesTypeLineCommand.Instance);
                _seriesTypeSequence.Add(SeriesTypeEnum.stHistogram, SeriesTypeHistogramCommand.Instance);
            }
        }

        public SelectSeriesTypeCommand()
            : base(CultureResource.COMMAND_SERIES_TYPE)
        {
            // All three keys trigger the same cycling step.
            KeyGestures.Add(new CustomKeyGesture(Key.Divide));
            KeyGestures.Add(new CustomKeyGesture(Key.AbntC1));
            KeyGestures.Add(new CustomKeyGesture(Key.Add));
        }

        public override void CreateInstance()
        {
            if (_instance == null)
            {
                _instance = new SelectSeriesTypeCommand();
                _instance.Register();
            }
        }

        public override void Execute(object sender)
        {
            StockChartX stockChart = null;

            if (sender is StockChartX) stockChart = sender as StockChartX;
            // Senders that are not a StockChartX, including null, do nothing.
            if (stockChart == null) return;

            // Example: with stHistogram selected, index 5 becomes 6, which equals Count. It wraps
            // to 0, so the HLC command runs next.
            SeriesTypeEnum seriesType = stockChart.SeriesTypeSelected;
            int index;

            // get command index for current seriesType
            index = _seriesTypeSequence.IndexOfKey(seriesType);

            // we need get next index
            if (++index >= _seriesTypeSequence.Count) index = 0;

            // we need get the command at index
            var command = _seriesTypeSequence.List[index];

            // at the finally execute with stockChart as sender
            command.Execute(stockChart);
        }
    }
}
