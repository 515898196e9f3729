/*
 * Scrolls a stock chart right by one whole period, as the counterpart of the period-left command,
 * and is bound to Page Up with no modifiers. With the inspector active, the crosshair moves right
 * by the records in one period. Otherwise the chart view scrolls one period. A single shared
 * instance is kept and registered on the first CreateInstance call.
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

    public class ScrollPeriodRightCommand : CustomCommand
    {
        private static CustomCommand _instance;
        public static CustomCommand Instance
        {
            get { return _instance; }
        }

        public ScrollPeriodRightCommand()
            : base(CultureResource.MOVE_CHART_PERIOD_RIGHT, "JalvaDor.StockChartX.Resources.Icons.arrow-1-circle-double.png")
        {
            this.KeyGestures.Add(new CustomKeyGesture(System.Windows.Input.Key.PageUp, System.Windows.Input.ModifierKeys.None));
        }

        public override void CreateInstance()
        {
            // This check keeps a second call from creating and registering another instance.
            if (_instance == null)
            {
                _instance = new ScrollPeriodRightCommand();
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
                // Passing false selects the rightward direction, where the period-left command
                // passes true.
                chart.ScrollCrossHorizontal(false, chart.GetPeriodRecordsToBeScrolledToRight(1));
                return;
            }

            chart.ScrollPeriodRight(1);
        }
    }
}
