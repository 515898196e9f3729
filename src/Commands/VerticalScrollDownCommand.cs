/*
 * Handles the Down key with no modifiers on a chart by moving one thing down, in priority order. A
 * selected line study moves first; otherwise the inspector cross scrolls vertically when the
 * inspector is active and visible; otherwise the chart scrolls vertically. CreateInstance
 * registers one shared instance, as in the other commands. The remaining static helpers wrap
 * string, regex, date and layout operations.
 */
using System.Windows.Input;
using JalvaDor.LineStudies;
using System.Text.RegularExpressions;

namespace JalvaDor.Commands
{
    /// <summary>
    /// This command performs a vertical scroll down on the chart.
    /// </summary>
    public class VerticalScrollDownCommand : CustomCommand
    {
        private static CustomCommand _instance;

        public static CustomCommand Instance
        {
            get { return _instance; }
        }

        public VerticalScrollDownCommand()
            : base(CultureResource.COMMAND_VSCROLL_DOWN, ColorExtensions.Ⴈ(null, 724108559, 0, 29), new CustomKeyGesture(Key.Down, ModifierKeys.None, LineStudyLockUnlockAllCommand.Ⴍ(1268037615, typeof(VerticalScrollDownCommand), 7)))
        {
        }

        public override void CreateInstance()
        {
            if (_instance == null)
            {
                _instance = new VerticalScrollDownCommand();
                _instance.Register();
            }
        }                

        public override void Execute(object sender)
        {
            // A sender that is not a StockChartX does nothing.
            StockChartX parameter = sender as StockChartX;
            if (parameter != null)
            {
                // Only one action runs per key press. The returns stop a selected study or an
                // active inspector from also scrolling the chart.
                if (parameter.LineStudySelected != null)
                {
                    parameter.LineStudySelected.MoveYPixel(ChartPanel.MoveDirectionEnum.Down);
                    return;
                }
                else if (parameter.InspectorActiveAndVisible)
                {
                    parameter.ScrollCrossVertical(false);
                    return;
                }
                else
                {
                    parameter.VerticalScroll(false);
                }
            }            
        }
        static VerticalScrollDownCommand()
        {
            LineStudyUnlockAllCommand.Ⴈ();
        }

        internal static string ConcatText(string first, string second)
        {
            // string.Concat treats a null part as empty, so ConcatText("ab", null) gives "ab".
            return string.Concat(first, second);
        }

        internal static string ReplaceText(string input, string pattern, string replacement)
        {
            // Replaces every match of the pattern, so ReplaceText("a-b-c", "-", "") gives "abc".
            return Regex.Replace(input, pattern, replacement);
        }

        internal static System.DateTime AddMinutes(ref System.DateTime value, double minutes)
        {
            // DateTime.AddMinutes returns a new value and leaves value unchanged despite the ref.
            // For example, 10:00 plus 90 minutes gives 11:30.
            return value.AddMinutes(minutes);
        }

        internal static void SetRowHeight(System.Windows.Controls.RowDefinition row, System.Windows.GridLength height)
        {
            row.Height = height;
        }

        internal static void SetContextMenu(System.Windows.Forms.Control control, System.Windows.Forms.ContextMenu menu)
        {
            control.ContextMenu = menu;
        }
    }
}
