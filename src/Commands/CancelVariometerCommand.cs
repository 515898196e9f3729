/*
 * A singleton command that switches off an active chart variometer on Escape or Shift+Escape. Its
 * Execute mirrors the ruler cancel: it ignores senders that are not charts and variometers that
 * are inactive, then deactivates the variometer and releases the current panel's cursor clip.
 * Three guarded helpers return an ItemsControl's ItemContainerStyle, a date's Day or a Shape's
 * GeometryTransform only when check XOR key equals their constant.
 */
namespace JalvaDor.Commands
{
	public class CancelVariometerCommand : CustomCommand
	{
		#region Public Properties
		private static CustomCommand _instance;
		public static CustomCommand Instance
		{
			get { return _instance; }
		}
		#endregion
		#region Constructor
		[System.Security.SecuritySafeCritical]
		static CancelVariometerCommand()
		{
			LineStudyUnlockAllCommand.Ⴈ();
		}

		public CancelVariometerCommand()
			: base(CultureResource.COMMAND_CANCEL_VARIOMETER, ColorExtensions.Ⴈ(null, 724107700, 0, 27), new CustomKeyGesture(System.Windows.Input.Key.Escape, System.Windows.Input.ModifierKeys.None, LineStudyLockUnlockAllCommand.Ⴍ(1268037010, typeof(JalvaDor.Serialization.ISerializer<>), 5)))
		{
			KeyGestures.Add(new CustomKeyGesture(System.Windows.Input.Key.Escape, System.Windows.Input.ModifierKeys.Shift, RowDefinitions.Ⴅ(null, 1, null, 1703827950)));
		}
		#endregion
		#region Public Methods
		public override void CreateInstance()
		{
			// The instance is created once, but Register below runs on every call, so calling
			// CreateInstance twice registers the same instance twice.
			if (_instance == null) _instance = new CancelVariometerCommand();
			_instance.Register();
		}

		public override void Execute(object sender)
		{
			StockChartX chart = sender as StockChartX;
			// Senders that are not a StockChartX are ignored.
			if (chart == null) return;
			if (!chart.Variometer.Active) return;
			chart.Variometer.Active = false;
			chart.CurrentPanel.ReleaseClipCursor();
		}
		#endregion
		#region Internal Methods
		[System.Security.SecuritySafeCritical]
		internal static System.Windows.Style GetItemContainerStyle<T>(T control, char key, short check) where T : System.Windows.Controls.ItemsControl
		{
			if ((check ^ key) - 57 != 0) return null;
			return control.ItemContainerStyle;
		}

		[System.Security.SecuritySafeCritical]
		internal static int GetDay(ref System.DateTime date, char key, short check)
		{
			// A failed check returns 0, a value no real Day (1 to 31) can take, so failure stays
			// distinguishable from a date.
			if ((check ^ key) - 57 != 0) return 0;
			return date.Day;
		}

		[System.Security.SecuritySafeCritical]
		internal static System.Windows.Media.Transform GetGeometryTransform<T>(T shape, short check, char key) where T : System.Windows.Shapes.Shape
		{
			// A mismatched pair returns null instead of the shape's transform.
			if ((key ^ check) - 23 != 0) return null;
			return shape.GeometryTransform;
		}
		#endregion
	}
}
