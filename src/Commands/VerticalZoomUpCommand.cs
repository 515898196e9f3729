using System.Windows.Input;
using JalvaDor.Framework.Extensions;
using JalvaDor.Indicators.Parameters;

namespace JalvaDor.Commands
{
	/// <summary>
	/// Defines the command to zoom up the vertical scale of the main chart panel.
	/// </summary>
	public class VerticalZoomUpCommand : CustomCommand
	{
		/// <summary>
		/// The empty static constructor keeps the static field from being set before the type is
		/// first used; the instance is only made by CreateInstance.
		/// </summary>
		static VerticalZoomUpCommand()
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
		/// Initializes a new instance of the VerticalZoomUp class.
		/// </summary>
		public VerticalZoomUpCommand ()
			: base(
				CultureResource.COMMAND_VZOOM_UP,
				"key2",
				new CustomKeyGesture(Key.Up, ModifierKeys.Shift, "key9"))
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
				_instance = new VerticalZoomUpCommand();
				// Register runs once, when the single instance is first made.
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
			var sc = sender as StockChartX;
			
			if (result && sc != null)
            {
				// Only the main panel accepts the vertical zoom; any other current panel turns the
				// command off.
				result = sc.CurrentPanel.IsMain;
			}
			return result;
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="sender">The command's sender.</param>
		public override void Execute(object sender)
		{
			var sc = sender as StockChartX;
			if (sc == null)
			{
				return;
			}
            object currPanel = sc.CurrentPanel;
            // If the current panel is not a ChartPanel, the zoom falls back to the main panel.
            if (!(currPanel is ChartPanel))
			{
                currPanel = sc.GetMainPanel();
			}
			// The cast does not throw on null, so a missing main panel simply skips the resize.
			if((ChartPanel)currPanel != null)
			{
				((ChartPanel)currPanel).ResizeScaleKeyboard(true);
			}
		}
		#endregion
	}
}
