/*
 * Provides a singleton command with no key gesture that resets the zoom of the StockChartX passed
 * as sender.
 */
using JalvaDor.Framework;


namespace JalvaDor.Commands
{
    using System.Windows.Input;
    using System.Windows.Media;

    public partial class ResetZoomCommand : CustomCommand
    {
        static CustomCommand _instance;
        public static CustomCommand Instance { get { return _instance; } }

        public ResetZoomCommand()
            : base(CultureResource.MENU_SCALE_RESET, Colors.Transparent, Key.None)
        {
        }

        /// <summary>
        /// Creates and registers the instance only when none exists, so repeat calls leave the
        /// registration untouched.
        /// </summary>
        public override void CreateInstance()
        {
            if (_instance == null)
            {
                _instance = new ResetZoomCommand();
                _instance.Register();
            }
        }

        public override void Execute(object sender)
        {
            var stockChart = sender as StockChartX;
            // A null sender or one that is not a chart falls through with no effect.
            if (stockChart != null)
                stockChart.ResetZoom();
        }
    }
}
