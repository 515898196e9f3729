/*
 * Defines the F12 command that switches a StockChartX into its no-gaps view mode. CreateInstance
 * builds and registers one shared instance. CanExecute needs the chart to have data loaded, be in
 * the Ready status and not be loaded with no data. Execute calls SetNoGapsViewMode only when the
 * sender is a chart.
 */
using System.Windows.Input;
using JalvaDor.Resources;

namespace JalvaDor.Commands
{
    [Register(false)]
    public partial class NoGapsViewModeCommand : CustomCommand
    {
        private static CustomCommand _instance;

        public static CustomCommand Instance
        {
            get { return _instance; }
        }

        public NoGapsViewModeCommand()
            : base(CultureResource.GAPS_TEXT, "", new CustomKeyGesture(Key.F12, ModifierKeys.None, ""))
        {

        }

        public override void CreateInstance()
        {
            if (_instance == null)
            {
                _instance = new NoGapsViewModeCommand();
                _instance.Register();
            }
        }

        public override bool CanExecute(object sender)
        {
            var result = base.CanExecute(sender);
            var stockChart = sender as StockChartX;
            // For a chart sender, the base result is replaced rather than combined with these
            // checks. Any other sender keeps the base answer.
            if (stockChart is StockChartX)
            {
                result = stockChart.IsDataLoaded && (sender as StockChartX).Status == ChartStatus.Ready
                         && !stockChart.IsLoadedWithNoData;
            }
            return result;
        }

        public override void Execute(object sender)
        {
            var stockChart = sender as StockChartX;
            if (stockChart != null)
                stockChart.SetNoGapsViewMode();
        }


    }
}
