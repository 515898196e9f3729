/*
 * Registers one Ctrl+C command in the markers category that has the sender chart copy its table of
 * values to the clipboard. CreateInstance builds and registers the shared instance only while none
 * exists. CanExecute is not overridden, so the base class decides availability.
 */
using System.Windows.Input;
using JalvaDor.LineStudies;
using JalvaDor.Markers;

namespace JalvaDor.Commands
{
    public class CopyTableValuesCommand : CustomCommand
    {
        static CustomCommand _instance;

        public static CustomCommand Instance
        {
            get
            {
                return _instance;
            }
        }

        public CopyTableValuesCommand()
            : base(CultureResource.MENU_COPY_VALUES, "", new CustomKeyGesture(Key.C, ModifierKeys.Control, CultureResource.MENU_MARKERS_CATEGORY)) { }


        public override void CreateInstance()
        {
            if (_instance == null)
            {
                _instance = new CopyTableValuesCommand();
                _instance.Register();
            }
        }

        public override void Execute(object sender)
        {
            var chart = sender as StockChartX;
            if (chart != null)
            {
                // When the table of values is hidden, the command does nothing.
                if (chart.ShowTableValues)
                {
                    chart.CopyTableValuesToClipboard();
                }
            }
        }
    }
}
