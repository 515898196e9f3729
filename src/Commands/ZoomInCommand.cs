using System.Windows;
using System.Windows.Input;

namespace JalvaDor.Commands
{
	/// <summary>
	/// Defines the command to zoom in the chart.
	/// </summary>
	public class ZoomInCommand : CustomCommand
	{
		static ZoomInCommand()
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
		/// Initializes a new instance of the ZoomIn class.
		/// </summary>
		public ZoomInCommand ()
			: base(CultureResource.MENU_SCALE_ZOOM_MORE, "key1")
		{
			// Three shortcuts run the same zoom: keypad plus, the plus/equals key, and Shift with
			// that key, since keyboard layouts differ in which of these gives "+".
			KeyGestures.Add(new CustomKeyGesture(Key.Add, ModifierKeys.None, "key4"));
			KeyGestures.Add(new CustomKeyGesture(Key.OemPlus, ModifierKeys.None, "key5"));
			KeyGestures.Add(new CustomKeyGesture(Key.OemPlus, ModifierKeys.Shift, "key6"));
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
				_instance = new ZoomInCommand();
				_instance.Register();
			}
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="sender">The command's sender.</param>
		public override void Execute(object sender)
		{
			var sc = sender as StockChartX;
			if (!((sc)
				is StockChartX)
                || sc.IsProcessingReceivedSeries)
			{
				// No zoom while received series are still being processed.
				return;
			}
			// One step of zoom, anchored at the right edge, so the newest bars stay in view.
			sc.ZoomIn(1, HorizontalAlignment.Right);
		}
		#endregion
	}
}
