using System.Windows.Input;
using JalvaDor.Indicators;
using JalvaDor.PaintObjects;

namespace JalvaDor.Commands
{
	/// <summary>
	/// Defines the command to scroll the current chart panel up.
	/// </summary>
	public class VerticalScrollUpCommand : CustomCommand
	{
		/// <summary>
		/// The empty static constructor keeps the static field from being set before the type is
		/// first used; the instance is only made by CreateInstance.
		/// </summary>
		static VerticalScrollUpCommand()
		{
		}

		#region Fields

		private static CustomCommand _instance;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the singleton instance of the command.
		/// </summary>
		public static CustomCommand Instance
		{
			get { return _instance; }
		}

		#endregion

		#region Initialize/Terminate

		/// <summary>
		/// Initializes a new instance of the VerticalScrollUp class.
		/// </summary>
		public VerticalScrollUpCommand ()
			: base(
                CultureResource.COMMAND_VSCROLL_UP,
				"KeyboardVerticalScrollUp",
				new CustomKeyGesture(Key.Up, ModifierKeys.None, "key7"))
		{
		}
		#endregion

		#region Operations

		/// <summary>
		/// Creates a singleton instance if it is not existed.
		/// </summary>
		public override void CreateInstance()
		{
			if (_instance == null)
			{
				_instance = new VerticalScrollUpCommand();
				// Register runs once, just after the single instance is stored, so the shortcut is
				// never bound twice.
				_instance.Register();
			}
		}

		/// <summary>
		/// Determines whether the command may execute.
		/// </summary>
		/// <param name="sender">The command's sender.</param>
		public override bool CanExecute(object sender)
		{
			bool result = base.CanExecute(sender);
			var stockChart = sender as StockChartX;
			// The Up key is left to the table-values control when it is shown and can take focus,
			// so the arrow does not both move the table and scroll the chart.
			if (!result || !(stockChart is StockChartX)
                || (stockChart.ShowTableValues
                && stockChart._tableValuesControl.IsFocusable()))
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="sender">The command's sender.</param>
		public override void Execute(object sender)
		{
			var stockChart = sender as StockChartX;
			if (stockChart is StockChartX
                && stockChart.LineStudySelected != null)
			{
				// A selected drawing takes the key first: it moves up by pixel and the chart
				// itself is not scrolled.
				stockChart.LineStudySelected.MoveYPixel(ChartPanel.MoveDirectionEnum.Up);
			}
			else if (stockChart is StockChartX)
			{
				// With the inspector active and visible, Up moves the crosshair instead of the
				// chart's vertical scroll.
				if (stockChart.InspectorActiveAndVisible)
				{
					stockChart.ScrollCrossVertical(true);
				}
				else
                {
					stockChart.VerticalScroll(true);
				}
            }
		}
		#endregion
	}
}
