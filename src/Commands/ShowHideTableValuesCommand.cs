/*
 * Toggles table values on a chart through a command bound to the Insert key with no modifiers.
 * CreateInstance builds and registers one shared instance, which Instance exposes, and the command
 * is enabled only when the sender is a StockChartX whose status is Ready.
 */
using System.Windows.Input;
namespace JalvaDor.Commands
{
    public partial class ShowHideTableValuesCommand : CustomCommand
    {
        /// <summary>
        /// Null until CreateInstance first runs, so Instance returns null before that.
        /// </summary>
        private static CustomCommand _instance;
        public static CustomCommand Instance
        {
            get
            {
                return _instance;
            }
        }

        public ShowHideTableValuesCommand()
            : base(CultureResource.MENU_DATA_TABLE, ColorExtensions.Ⴈ(null, 724108328, 6, 20),
                  new CustomKeyGesture(Key.Insert, ModifierKeys.None,
                      LineStudyLockUnlockAllCommand.
                          Ⴍ(1268037577, typeof(CrossPositionControl), 5)))
        {
        }

        public override void CreateInstance()
        {
            // Repeat calls return here, so registration happens once.
            if (_instance != null)
            {
                return;
            }

            _instance = new ShowHideTableValuesCommand();
            _instance.Register();
        }

        public override bool CanExecute(object sender)
        {
            var chart = sender as StockChartX;
            // A null or non-chart sender fails this test and gets false.
            if (chart is StockChartX)
            {
                return chart.Status == ChartStatus.Ready;
            }

            return false;
        }

        public override void Execute(object sender)
        {
            var chart = sender as StockChartX;
            // Other senders are ignored, so nothing happens for them.
            if (chart is StockChartX)
            {
                chart.ShowHideTableValues();
            }
        }
    }

}
