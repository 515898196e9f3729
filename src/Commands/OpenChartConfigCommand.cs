/*
 * Defines the command that opens the chart configuration window on a chosen tab. ItemType is fixed
 * at construction and picks the tab: the parameterless constructor selects Option, and subclasses
 * pass their own tab. Execute shows InstrumentConfigForm only for a StockChartX sender.
 */
using JalvaDor.Resources;
using System.Windows.Controls;
using System.Windows.Input;

namespace JalvaDor.Commands
{
    public class OpenChartConfigCommand : CustomCommand
    {
        private static CustomCommand _instance;
        public static CustomCommand Instance
        {
            get { return _instance; }
        }

        private TabItemType itemType;
        public TabItemType ItemType
        {
            get { return itemType; }
            private set { itemType = value; }
        }

        public OpenChartConfigCommand() : this(CultureResource.GLOB_CHART_PROPERTIES, TabItemType.Option)
        {

        }

        public OpenChartConfigCommand(string name, TabItemType itemType)
            : base(CultureResource.COMMAND_OPTIONS, name, Key.None)
        {
            ItemType = itemType;
        }

        public override void CreateInstance()
        {
            if (_instance == null)
                _instance = new OpenChartConfigCommand();
            // Register runs on every call here, even when the shared instance already exists.
            _instance.Register();
        }

        public override void Execute(object sender)
        {
            var stockChart = sender as StockChartX;
            if (stockChart != null)
            {
                var type = ItemType;
                // A None type falls back to Option, so the window still opens on a concrete tab.
                if (type == TabItemType.None)
                    type = TabItemType.Option;

                InstrumentConfigForm.ShowWindow(stockChart, type);
            }
        }

        public override bool CanExecute(object sender)
        {
            // A chart sender is answered only by CanChangeConfig and skips the base check. Any
            // other sender uses the base result.
            if (sender is StockChartX)
                return (sender as StockChartX).CanChangeConfig;

            return base.CanExecute(sender);
        }
    }
}
