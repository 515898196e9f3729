/*
 * Defines a command that asks a StockChartX to include an indicator of the type the command
 * carries. The shared instance built by CreateInstance uses the add-indicator resource text and
 * carries IndicatorType.Unknown. The three-argument constructor builds instances for a given type.
 */
using System.Windows;
using System.Windows.Controls;

namespace JalvaDor.Commands
{
    public class IndicatorTypeCommand : CustomCommand
    {
        #region Construction And Initializaion

        private static CustomCommand _instance;

        public IndicatorType IndicatorType { get; private set; }

        public static CustomCommand Instance
        {
            get { return _instance; }
        }

        public IndicatorTypeCommand()
            : base(Application.Current.FindResource("Resources_StockChart_GroupAddIndicator") as string)
        {
            IndicatorType = IndicatorType.Unknown;
        }

        public IndicatorTypeCommand(string text, string name, IndicatorType indicatorType)
            : base(text, name)
        {
            IndicatorType = indicatorType;
        }

        public override void CreateInstance()
        {
            if (_instance == null)
            {
                _instance = new IndicatorTypeCommand();
            }
            // Register runs on every CreateInstance call, not just when the instance is first
            // built.
            _instance.Register();
        }

        #endregion

        #region Public Methods
        public override void Execute(object sender)
        {
            var chart = sender as StockChartX;
            if (chart != null)
            {
                // Senders that are not a StockChartX are ignored.
                chart.ProcessIndicatorInclusion(IndicatorType);
            }
        }

        #endregion
    }
}
