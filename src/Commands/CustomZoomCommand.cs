/*
 * Registers one Ctrl+Z command in the external settings category that asks the sender chart to run
 * its custom zoom. CreateInstance creates and registers the shared instance only while it is null.
 */
using System.Windows.Input;

namespace JalvaDor.Commands
{
    public class CustomZoomCommand : CustomCommand
    {
        static CustomCommand _instance;
        public static CustomCommand Instance
        {
            get
            {
                return _instance;
            }
        }

        public CustomZoomCommand() : base(CultureResource.MENU_ZOOM, "", new CustomKeyGesture(Key.Z, ModifierKeys.Control, CultureResource.MENU_EXTERNAL_SETTINGS_CATEGORY)) { }


        public override void CreateInstance()
        {
            if (_instance == null)
            {
                _instance = new CustomZoomCommand();
                _instance.Register();
            }
        }

        public override void Execute(object sender)
        {
            var chart = sender as StockChartX;
            // The is test is false for null, so a sender that is not a StockChartX is ignored.
            if (chart is StockChartX)
            {
                chart.ExecuteCustomZoom();
            }
        }
    }
}
