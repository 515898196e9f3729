/*
 * Moves a stock chart left by one step in response to a command bound to the Left arrow key.
 * Execute tries three targets in order and acts only on the first that applies: a selected line
 * study, then the inspector crosshair, then the chart view itself. A single shared instance is
 * created and registered through CreateInstance.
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

    public class ScrollLeftCommand : CustomCommand
    {
        /// <summary>
        /// Stays null until CreateInstance runs, so Instance returns null before then.
        /// </summary>
        private static CustomCommand _instance;
        public static CustomCommand Instance
        {
            get { return _instance; }
        }

        public ScrollLeftCommand()
            : base(CultureResource.MOVE_CHART_LEFT, "JalvaDor.StockChartX.Resources.Icons.arrowhead-left-09.png")
        {
            this.KeyGestures.Add(new CustomKeyGesture(System.Windows.Input.Key.Left));
        }

        /// <summary>
        /// Repeat calls do nothing once the shared instance exists.
        /// </summary>
        public override void CreateInstance()
        {
            if (_instance == null)
            {
                _instance = new ScrollLeftCommand();
                _instance.Register();
            }
        }

        public override void Execute(object sender)
        {
            var chart = sender as StockChartX;
            if (chart == null)
                return;

            // A selected line study takes priority, so the chart does not scroll while a study is
            // being nudged by a pixel.
            if (chart.LineStudySelected != null)
            {
                chart.LineStudySelected.MoveXPixel(ChartPanel.MoveDirectionEnum.Left);
                return;
            }

            if (chart.InspectorActiveAndVisible)
            {
                chart.ScrollCrossHorizontal(true, 1);
                return;
            }

            chart.ScrollLeft(1, NavigationMode.Step);
        }

        public override bool CanExecute(object sender)
        {
            var chart = sender as StockChartX;
            return chart != null && chart.IsDataLoaded;
        }
    }
}
