/*
 * Switches a StockChartX to the stStockBarChart series type and then refreshes the labels of panel
 * 0. The static constructor creates and registers the single instance the first time the class is
 * used, for example when Instance is read.
 */
using JalvaDor.Extensions;
using JalvaDor.Interfaces;

namespace JalvaDor.Commands
{
    public class SeriesTypeOHLCCommand : CustomCommand
    {
        private static CustomCommand _instance;
        public static CustomCommand Instance
        {
            get
            {
                return _instance;
            }
        }

        static SeriesTypeOHLCCommand()
        {
            _instance = new SeriesTypeOHLCCommand();
            _instance.Register();
        }

        public SeriesTypeOHLCCommand()
            : base(SeriesTypeEnum.stStockBarChart.ToStringCulture(), CultureResource.COMMAND_IMG_ADD_OHLC)
        {
        }
        /// <summary>
        /// Has no work to do, because the static constructor has already set _instance.
        /// </summary>
        public override void CreateInstance()
        {
            // Necessary because of the static constructor
        }

        public override void Execute(object sender)
        {
            // Senders that are not a StockChartX are ignored.
            if (!(sender is StockChartX)) return;

            var stockChart = sender as StockChartX;

            stockChart.SeriesTypeSelected = SeriesTypeEnum.stStockBarChart;
            stockChart.UpdatePanelLabels(stockChart.GetPanelByIndex(0));
        }
    }
}
