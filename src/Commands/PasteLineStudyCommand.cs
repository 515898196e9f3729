/*
 * Provides a single Ctrl+V command that pastes the chart's line study clipboard into a panel,
 * built and registered once by CreateInstance. Execute accepts either a
 * PasteLineStudyCommandParameter, which picks the panel through its right-click callback, or a
 * bare StockChartX, which pastes into its current panel.
 */
namespace JalvaDor.Commands
{
    using JalvaDor;
    using System.Windows.Input;

    public class PasteLineStudyCommand : CustomCommand
    {
        private static CustomCommand _instance;

        public PasteLineStudyCommand() : base(CultureResource.MENU_PASTE_LINE_STUDY, null, new CustomKeyGesture(Key.V, ModifierKeys.Control))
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
                _instance = new PasteLineStudyCommand();
                _instance.Register();
            }
        }

        public override bool CanExecute(object sender) => 
            true;

        public override void Execute(object sender)
        {
            PasteLineStudyCommandParameter parameter = sender as PasteLineStudyCommandParameter;
            if (parameter != null && parameter.Chart != null)
            {
                int currentPanelRightClickIndex = parameter.GetCurrentPanelRightClickIndexFunc();
                // -1 means no panel was right-clicked, so nothing is pasted.
                if (currentPanelRightClickIndex == -1)
                {
                    return;
                }
                ChartPanel panel = parameter.Chart.GetPanelByIndex(currentPanelRightClickIndex);
                parameter.Chart.LineStudyClipBoard.Paste(panel);
                // Returning here keeps the parameter path out of the StockChartX cast below. A
                // parameter with a null Chart does fall through, but that cast fails, so nothing
                // happens.
                return;
            }

            StockChartX chart = sender as StockChartX;
            if (chart != null)
            {
                chart.LineStudyClipBoard.Paste(chart.CurrentPanel);
            }
        }
    }
}
