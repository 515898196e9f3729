/*
 * Registers one Ctrl+C command in the line studies category that copies the chart's selected line
 * study into that chart's line study clipboard. CreateInstance builds and registers the shared
 * instance, and Instance returns null until it has run. CanExecute and Execute both require the
 * sender to be a StockChartX with a study selected.
 */
using System.Windows.Input;
using JalvaDor.LineStudies;
using JalvaDor.Framework;


namespace JalvaDor.Commands
{
    public class CopyStudyCommand : CustomCommand
    {
        static CustomCommand _instance;

        public static CustomCommand Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// The label and Ctrl+C gesture are the same as the markers copy command; only the category
        /// argument differs.
        /// </summary>
        public CopyStudyCommand() : base(CultureResource.MENU_COPY_VALUES, "", new CustomKeyGesture(Key.C, ModifierKeys.Control, CultureResource.MENU_LINE_STUDIES_CATEGORY)) { }


        public override void CreateInstance()
        {
            if (_instance == null)
            {
                _instance = new CopyStudyCommand();
                // Registration happens once, because a second CreateInstance call finds the
                // instance already set.
                _instance.Register();

            }
        }

        public override bool CanExecute(object sender)
        {
            var chart = sender as StockChartX;
            if (chart != null && chart.LineStudySelected != null)
                return true;
            else
                return false;
        }

        public override void Execute(object sender)
        {
            var chart = sender as StockChartX;
            if (chart != null)
            {
                // The selection is checked again rather than relying on CanExecute, so a call with
                // nothing selected does nothing.
                if (chart.LineStudySelected != null)
                    chart.LineStudyClipBoard.Copy(chart.LineStudySelected);
            }
        }
    }
}
