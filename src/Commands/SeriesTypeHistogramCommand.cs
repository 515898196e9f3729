/*
 * Switches a StockChartX to histogram display and then refreshes the labels of panel 0. The static
 * constructor creates and registers the single instance when the class is first used, for example
 * when Instance is read, so CreateInstance stays empty.
 */
using JalvaDor.Extensions;
using JalvaDor.Interfaces;

namespace JalvaDor.Commands
{
    public class SeriesTypeHistogramCommand : CustomCommand
    {
        private static CustomCommand _instance;
        public static CustomCommand Instance
        {
            get
            {
                return _instance;
            }
        }

        static SeriesTypeHistogramCommand()
        {
            _instance = new SeriesTypeHistogramCommand();
            _instance.Register();
        }

        public SeriesTypeHistogramCommand()
            : base(SeriesTypeEnum.stHistogram.ToStringCulture(), CultureResource.COMMAND_IMG_ADD_HISTOGRAM)
        {
        }
        public override void CreateInstance()
        {
            // Necessary because of the static constructor
        }

        public override void Execute(object sender)
        {
            // Using as followed by the null check rejects both null and non-chart senders, just
            // like the is test in the other series commands.
            var stockChart = sender as StockChartX;

            if (stockChart == null) return;
            stockChart.SeriesTypeSelected = SeriesTypeEnum.stHistogram;
            stockChart.UpdatePanelLabels(stockChart.GetPanelByIndex(0));
        }
    }
}
