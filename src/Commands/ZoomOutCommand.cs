/*
 * Zooms a StockChartX out by one step, reachable through the minus key and the keypad subtract
 * key. Execution gives up when the sender is not a chart or the chart is still processing received
 * series, then raises a preview that listeners may cancel before the zoom runs.
 */
using System.Windows.Input;
using JalvaDor.Chart.EventArgs;

namespace JalvaDor.Commands
{
    public class ZoomOutCommand : CustomCommand
    {
        #region private members

        private static CustomCommand _instance;
        #endregion

        #region public properties

        public static CustomCommand Instance
        {
            get
            {
                return _instance;
            }
        }

        #endregion

        #region constructor

        public ZoomOutCommand()
            : base(CultureResource.MENU_SCALE_ZOOM_LESS, "CMD_ZOOM_OUT")
        {
            KeyGestures.Add(new CustomKeyGesture(Key.OemMinus, ModifierKeys.None, "−"));
            KeyGestures.Add(new CustomKeyGesture(Key.Subtract, ModifierKeys.None, "W"));
        }

        #endregion

        #region public methods
        public override void CreateInstance()
        {
            if (null == _instance)
            {
                _instance = new ZoomOutCommand();
            }

            _instance.Register();
        }

        public override void Execute(object sender)
        {
            StockChartX stockChart = sender as StockChartX;
            if (null == stockChart)
            {
                return;
            }
            // Requests arriving while received series are being processed are dropped, not queued.
            if (stockChart.IsProcessingReceivedSeries)
            {
                return;
            }

            if (null != stockChart)
            {
                // The step of 1 sent to the preview matches the step passed to ZoomOut below, so
                // listeners see the amount actually applied.
                ZoomEventArgs zoomEventArgs = new ZoomEventArgs(1, System.Windows.HorizontalAlignment.Right);
                stockChart.OnPreviewZoomOut(zoomEventArgs);
                if (zoomEventArgs.IsCanceled)
                {
                    return;
                }

                stockChart.ZoomOut(1);
            }
        }

        #endregion
    }
}
