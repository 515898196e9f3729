/*
 * Scrolls a stock chart left by one whole period in response to a command bound to Page Down with
 * no modifiers. When the inspector is active, the crosshair moves instead, by the record count the
 * chart computes for one period. Otherwise the chart view scrolls that period itself. One shared
 * instance is created and registered through CreateInstance.
 */
namespace JalvaDor.Commands
{
    using JalvaDor.Framework.Extensions;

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

    public class ScrollPeriodLeftCommand : CustomCommand
    {
        private static CustomCommand _instance;
        public static CustomCommand Instance
        {
            get { return _instance; }
        }

        public ScrollPeriodLeftCommand()
            : base(CultureResource.MOVE_CHART_PERIOD_LEFT, "JalvaDor.StockChartX.Resources.Icons.arrow-6-circle-double.png", new CustomKeyGesture(System.Windows.Input.Key.PageDown, System.Windows.Input.ModifierKeys.None))
        {
        }

        public override void CreateInstance()
        {
            if (_instance == null)
            {
                _instance = new ScrollPeriodLeftCommand();
                _instance.Register();
            }
        }

        public override void Execute(object sender)
        {
            var chart = sender as StockChartX;
            if (chart == null)
                return;

            if (chart.InspectorActiveAndVisible)
            {
                // ScrollCrossHorizontal takes a count, so one period is first turned into its
                // matching number of records.
                chart.ScrollCrossHorizontal(true, chart.GetPeriodRecordsToBeScrolledToLeft(1));
                return;
            }

            chart.ScrollPeriodLeft(1);
        }

        /// <summary>
        /// Returns false when the sender is not a chart or has no data loaded, so the command
        /// cannot run on an empty chart.
        /// </summary>
        public override bool CanExecute(object sender)
        {
            var chart = sender as StockChartX;
            return chart != null && chart.IsDataLoaded;
        }
    }
}
