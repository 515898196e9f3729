/*
 * Moves a stock chart right by one step through a command bound to the Right arrow key, mirroring
 * the left-move command. Execute acts on the first target that applies: a selected line study
 * moves one pixel right. Otherwise the inspector crosshair moves right by a count of 1, and
 * failing both, the chart scrolls one step right.
 */
namespace JalvaDor.Commands
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Reflection;
    using global::System.Runtime.InteropServices;
    using global::System.Text;
    using global::System.Threading;
    using global::System.Windows.Forms;
    using global::System.Windows.Input;
    using global::System.Windows.Media;
    using global::System.Windows.Media.Animation;

    public class ScrollRightCommand : CustomCommand
    {
        private static CustomCommand _instance;
        public static CustomCommand Instance
        {
            get { return _instance; }
        }

        public ScrollRightCommand()
            : base(CultureResource.MOVE_CHART_RIGHT, "JalvaDor.StockChartX.Resources.Icons.arrowhead-09.png")
        {
            this.KeyGestures.Add(new CustomKeyGesture(System.Windows.Input.Key.Right));
        }

        /// <summary>
        /// Instance stays null until this runs.
        /// </summary>
        public override void CreateInstance()
        {
            if (_instance == null)
            {
                _instance = new ScrollRightCommand();
                _instance.Register();
            }
        }

        public override void Execute(object sender)
        {
            var chart = sender as StockChartX;
            if (chart == null)
                return;

            // This check comes before the inspector check, so a selected study is moved even while
            // the inspector is shown.
            if (chart.LineStudySelected != null)
            {
                chart.LineStudySelected.MoveXPixel(ChartPanel.MoveDirectionEnum.Right);
                return;
            }

            if (chart.InspectorActiveAndVisible)
            {
                chart.ScrollCrossHorizontal(false, 1);
                return;
            }

            chart.ScrollRight(1);
        }
    }
}
