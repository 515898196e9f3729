/*
 * A singleton command that switches off an active chart ruler on Escape or Shift+Escape, plus a
 * set of guarded helpers. CreateInstance builds and registers the one instance. Execute takes the
 * sender as a StockChartX and, when its ruler is active, deactivates it and releases the current
 * panel's cursor clip. Each internal static helper performs one WPF or formatting operation only
 * when its check argument XOR its key argument equals a fixed constant; otherwise it returns null
 * or Visible, or does nothing.
 */
namespace JalvaDor.Commands
{
	public class CancelRulerCommand : CustomCommand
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
		static CancelRulerCommand()
		{
			LineStudyUnlockAllCommand.Ⴈ();
		}

		/// <summary>
		/// Escape with no modifier is the primary gesture, and Shift+Escape is added in the body,
		/// so either combination triggers the command.
		/// </summary>
		public CancelRulerCommand() : base(CultureResource.COMMAND_CANCEL_RULER, ColorExtensions.Ⴈ(null, 724107694, 0, 16), new CustomKeyGesture(System.Windows.Input.Key.Escape, System.Windows.Input.ModifierKeys.None, LineStudyLockUnlockAllCommand.Ⴍ(1268037013, typeof(JalvaDor.Serialization.DataObjects.TrendLineRight), 2)))
		{
			KeyGestures.Add(new CustomKeyGesture(System.Windows.Input.Key.Escape, System.Windows.Input.ModifierKeys.Shift, RowDefinitions.Ⴅ(null, 8, null, 1703827943)));
		}
		#endregion
		#region Public Methods
		public override void CreateInstance()
		{
			// Creation and registration happen only on the first call, so repeated calls are
			// harmless.
			if (_instance == null)
			{
				_instance = new CancelRulerCommand();
				_instance.Register();
			}
		}

		public override void Execute(object sender)
		{
			StockChartX chart = sender as StockChartX;
			if (chart == null) return;
			// An inactive ruler ends the command here, so the cursor clip is released only when a
			// ruler was actually switched off.
			if (!chart.Ruler.Active) return;
			chart.Ruler.Active = false;
			chart.CurrentPanel.ReleaseClipCursor();
		}
		#endregion
		#region Internal Methods
		[System.Security.SecuritySafeCritical]
		internal static void SetOverrideCursor(System.Windows.Input.Cursor cursor, int check, char key)
		{
			// For example, check 69 with key '\0' gives 69 ^ 0 - 69 = 0 and the cursor is set; any
			// other pairing leaves Mouse.OverrideCursor unchanged.
			if ((check ^ key) - 69 != 0) return;
			System.Windows.Input.Mouse.OverrideCursor = cursor;
		}

		[System.Security.SecuritySafeCritical]
		internal static System.Windows.Visibility GetVisibility<T>(T element, int check, char key) where T : System.Windows.UIElement
		{
			// A selector of 0 or 1 means check XOR key is 102 or 103, and only then is the
			// element's own Visibility read; anything else yields Visible.
			int selector = (key ^ check) - 102;
			if (selector == 0 || selector == 1) return element.Visibility;
			return System.Windows.Visibility.Visible;
		}

		[System.Security.SecuritySafeCritical]
		internal static string FormatValue<TFormat, TArg>(TFormat format, TArg arg, short check, char key) where TFormat : class
		{
			if ((check ^ key) - 123 != 0) return null;
			// The cast through object throws InvalidCastException if format is not actually a
			// string at runtime.
			return string.Format((string)(object)format, arg);
		}

		[System.Security.SecuritySafeCritical]
		internal static string GetStringFormat<T>(T binding, char key, short check) where T : System.Windows.Data.BindingBase
		{
			if ((check ^ key) - 114 != 0) return null;
			return binding.StringFormat;
		}

		[System.Security.SecuritySafeCritical]
		internal static void SetWidth<T>(T column, double width, short check, char key) where T : System.Windows.Controls.GridViewColumn
		{
			if ((key ^ check) - 64 != 0) return;
			column.Width = width;
		}
		#endregion
	}
}
