/*
 * Provides a single copy-image menu command with no key gesture. CreateInstance builds and
 * registers it once, and Instance stays null until then.
 */
namespace JalvaDor.Commands
{
    using JalvaDor;
    using System.Windows.Input;

    public class CopyChartAsImageCommand : CustomCommand
    {
        private static CustomCommand _instance;

        public CopyChartAsImageCommand() : base(CultureResource.MENU_COPY_IMAGE, null, Key.None)
        {
        }

        public static CustomCommand Instance
        {
            get { return _instance; }
        }

        public override void CreateInstance()
        {
            if (_instance == null)
            {
                _instance = new CopyChartAsImageCommand();
                _instance.Register();
            }
        }

        public override void Execute(object sender)
        {
            // A sender that is not a StockChartX is ignored and nothing is copied.
            StockChartX chart = sender as StockChartX;
            if (chart != null)
            {
                chart.CopyImage();
            }
        }
    }
}
