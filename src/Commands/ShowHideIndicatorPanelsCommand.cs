/*
 * Asks a StockChartX to show or hide its indicator panels by calling ShowHideIndicatorPanels with
 * true. Any other sender is ignored. CreateInstance creates the instance only once, but it calls
 * Register on every call.
 */
using JalvaDor.Extensions;
using JalvaDor.Interfaces;

namespace JalvaDor.Commands
{
    public class ShowHideIndicatorPanelsCommand : CustomCommand
    {
        private static CustomCommand _instance;
        /// <summary>
        /// Stays null until CreateInstance runs for the first time.
        /// </summary>
        public static CustomCommand Instance
        {
            get
            {
                return _instance;
            }
        }

        public ShowHideIndicatorPanelsCommand()
            : base(CultureResource.COMMAND_SHOW_HIDE_INDICATOR_PANELS, CultureResource.COMMAND_IMG_SHOW_HIDE_INDICATORS)
        {
        }
        public override void CreateInstance()
        {
            if (_instance == null)
            {
                _instance = new ShowHideIndicatorPanelsCommand();
            }
            // Sits outside the null check, so Register runs on every call, not only the first.
            _instance.Register();
        }
        
        public override void Execute(object sender)
        {
            StockChartX stockChart = null;

            if (sender is StockChartX) stockChart = sender as StockChartX;
            if (stockChart == null) return;
            
            stockChart.ShowHideIndicatorPanels(true);
        }
    }
}
