/*
 * Toggles a chart's inspector panel through a command bound to Space with no modifier keys. One
 * shared instance is created and registered on demand, and it acts only when the sender is a chart
 * in the Ready status. A nested holder pairs a beta/correlation indicator with its keyed date
 * series.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows.Input;
using JalvaDor.CalculatingAlgorithms.Indicators;


namespace JalvaDor.Commands
{
    public partial class ShowHideInspectorFormCommand : CustomCommand
    {
        /// <summary>
        /// Holds the single registered command; null until CreateInstance first runs.
        /// </summary>
        private static CustomCommand _instance;
        public static CustomCommand Instance
        {
            get => _instance;
        }

        public ShowHideInspectorFormCommand() : base(
                CultureResource.COMMAND_SHOW_HIDE_INSPECTOR,
                ColorExtensions.Ⴈ(null, 724108341, 4, 12),
                new CustomKeyGesture(
                        Key.Space,
                        ModifierKeys.None,
                        LineStudyLockUnlockAllCommand.Ⴍ(1268037589, typeof(StockChartX.n), 1))) { }

        /// <summary>
        /// Only the first call creates and registers the command, so Register runs once however
        /// often this is called.
        /// </summary>
        public override void CreateInstance()
        {
            if (_instance is null)
            {
                _instance = new ShowHideInspectorFormCommand();
                _instance.Register();
            }
        }

        /// <summary>
        /// Yields false for a null or non-chart sender and for any chart whose status is not Ready.
        /// </summary>
        public override bool CanExecute(object sender)
        {
            return (sender as StockChartX) is StockChartX &&
                    (sender as StockChartX).Status == ChartStatus.Ready;
        }

        /// <summary>
        /// Checks only the sender's type, not the Ready status tested in CanExecute.
        /// </summary>
        public override void Execute(object sender)
        {
            if ((sender as StockChartX) is not null)
                ((StockChartX)sender).ShowHideInspectorPanel();
        }

        internal sealed class BetaCorrelationState
        {
            internal BetaCorrelationBase Indicator;
            /// <summary>
            /// Maps each short key to a series of values kept in date order.
            /// </summary>
            internal ConcurrentDictionary<short, SortedDictionary<DateTime, double>> Series;

            internal BetaCorrelationState() { }
        }
    }
}
