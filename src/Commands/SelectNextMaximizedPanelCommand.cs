/*
 * Lets a keyboard shortcut move the maximized-panel selection of a StockChartX forward by calling
 * SelectNextAvailableMaximizedPanel with Navigation.Next. CreateInstance builds and registers one
 * shared instance. CanExecute turns the command off while the chart has only one panel.
 */
using System.Windows.Input;
using JalvaDor.Interfaces;

namespace JalvaDor.Commands
{
    public class SelectNextMaximizedPanelCommand : CustomCommand
    {
        private static CustomCommand _instance;
        /// <summary>
        /// Stays null until CreateInstance has run for the first time.
        /// </summary>
        public static CustomCommand Instance
        {
            get
            {
                return _instance;
            }
        }

        public SelectNextMaximizedPanelCommand()
            : base(CultureResource.COMMAND_NEXT_PANEL)
        {
            KeyGestures.Add(new CustomKeyGesture(Key.OemCloseBrackets));
        }
        public override void CreateInstance()
        {
            if (_instance == null)
            {
                _instance = new SelectNextMaximizedPanelCommand();
                _instance.Register();
            }
        }

        public override bool CanExecute(object sender)
        {
            var result = base.CanExecute(sender);
            StockChartX stockChart;

            // A sender that is not a StockChartX gets the base result alone. A chart with
            // PanelsCount 1 disables the command, because there is no other panel to move to.
            return (result && ((stockChart = sender as StockChartX) == null || stockChart.PanelsCount > 1));
        }

        public override void Execute(object sender)
        {
            const Navigation navigation = Navigation.Next;

            // Any other sender, including null, leaves everything unchanged.
            if (!(sender is StockChartX)) return;

            var stockChart = sender as StockChartX;

            stockChart.SelectNextAvailableMaximizedPanel(navigation);
        }
    }
}
