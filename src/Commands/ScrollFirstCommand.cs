
/*
 * Defines a command that moves a StockChartX to its first record. It is enabled only while the
 * chart reports being loaded with no data.
 */
namespace JalvaDor.Commands
{
    using System;
    using System.Windows.Input;
    using System.Windows.Media;

    [Register(false)]
    public class ScrollFirstCommand : CustomCommand
    {
        static CustomCommand _instance;
        public static CustomCommand Instance { get { return _instance; } }

        public ScrollFirstCommand()
            : base(CultureResource.FIND_FIRST_RECORD, Colors.Transparent)
        {
            // Adds a gesture with no key, no modifiers and empty display text, so the command
            // holds a gesture entry without a usable shortcut.
            KeyGestures.Add(new CustomKeyGesture(Key.None,ModifierKeys.None,String.Empty));
        }

        public override void CreateInstance()
        {
            if (_instance == null)
            {
                _instance = new ScrollFirstCommand();
            }
            // Register runs on every call, even after the instance already exists.
            _instance.Register();
        }

        public override void Execute(object sender)
        {
            var stockChart = sender as StockChartX;
            if (stockChart != null)
                stockChart.FindFirstRecord();
        }

        /// <summary>
        /// Returns false for any sender that is not a StockChartX. For a chart, it returns the
        /// value of IsLoadedWithNoData.
        /// </summary>
        public override bool CanExecute(object sender)
        {
            var stockChart = sender as StockChartX;
            if (stockChart != null)
            {
                return stockChart.IsLoadedWithNoData;
            }
            return false;
        }
    }
}
