/*
 * Provides a singleton command, bound to Ctrl+Backspace, that tells a StockChartX sender to remove
 * its indicators and line studies. CreateInstance builds the instance once, and Execute acts only
 * when the sender is a chart.
 */
using JalvaDor.Framework;
using JalvaDor.Indicators;

namespace JalvaDor.Commands
{
    using System.Windows.Input;
    using System.Windows.Media;

    public class RemoveIndicatorPanelsCommand : CustomCommand
    {
        static CustomCommand _instance;
        public static CustomCommand Instance { get { return _instance; } }

        public RemoveIndicatorPanelsCommand()
            : base(CultureResource.MENU_REMOVE_INDICATOR_PANELS, Colors.Transparent, new CustomKeyGesture(Key.Back, ModifierKeys.Control, ";"))
        {
        }

        /// <summary>
        /// Register is called on every invocation, not only on the one that creates the instance.
        /// </summary>
        public override void CreateInstance()
        {
            if (_instance == null)
            {
                _instance = new RemoveIndicatorPanelsCommand(); 
            }
            _instance.Register();
        }

        public override void Execute(object sender)
        {
            var stockChartX = sender as StockChartX;

            // Any other sender, including null, is ignored.
            if (stockChartX != null)
                stockChartX.RemoveIndicatorAndLineStudy();
        }
    }
}
