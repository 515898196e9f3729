/*
 * Defines the command, bound to the End key with no modifiers, that moves a StockChartX to its
 * last data. CanExecute and Execute both consult the chart's CanJumpToLast flag. When the
 * inspector is active and visible, Execute then moves the crosshair to the last valid timestamp.
 */
using System.Windows.Input;
using JalvaDor.Extensions;
using JalvaDor.Framework.Types;

namespace JalvaDor.Commands
{
    public class JumpToLastCommand : CustomCommand
    {
        #region Construction And Initializaion

        private static CustomCommand _instance;

        public static CustomCommand Instance
        {
            get { return _instance; }
        }

        public JumpToLastCommand()
            : base(CultureResource.MOVE_TO_LAST, Properties.Resources.StockChart_MoveToLast_IconMove,
            new CustomKeyGesture(Key.End, ModifierKeys.None, Properties.Resources.StockChartTypes)
            )
        {

        }

        public override void CreateInstance()
        {
            if (_instance == null)
            {
                _instance = new JumpToLastCommand();
            }
            // Register runs on each call, even when the instance already exists.
            _instance.Register();
        }
        #endregion

        #region Public Methods
        public override bool CanExecute(object sender)
        {
            StockChartX chart = sender as StockChartX;
            if (chart != null)
            {
                return chart.CanJumpToLast;
            }
            return false;
        }

        public override void Execute(object sender)
        {
            var chart = sender as StockChartX;
            if (chart != null)
            {
                // Checked again so that a direct Execute call does not jump when the chart
                // disallows it.
                if (chart.CanJumpToLast)
                {
                    chart.JumpToLast();
                }
                // This step is independent of the jump above, so the crosshair moves even when no
                // jump happened.
                if (chart.InspectorActiveAndVisible)
                {
                    chart.CurrentPanel.ShowCrossHair(1, ChartPanel.MoveDirectionEnum.Last, null, 0, chart.LastValidTimeStamp, Orientation.All);
                }
            }
        }
        #endregion
    }
}
