using System.Windows.Input;

namespace JalvaDor.Commands
{
    /// <summary>
    /// Class that exposes the StockChartX Cancel Current Study command
    /// </summary>
    public class CancelCurrentStudy : CustomCommand
    {
        private static CustomCommand _instance;
        public static CustomCommand Instance { get { return _instance; } }
        public CancelCurrentStudy()
            : base(CultureResource.COMMAND_CANCEL_STUDY, ColorExtensions.GetString(null, 724107649, 0, 1), new CustomKeyGesture(Key.Escape, ModifierKeys.None, LineStudyLockUnlockAllCommand.GetDefaultKey(1268037010, typeof(IDataPaint), 5)))
        {
            // Shift+Escape is added as a second shortcut for the same cancel action.
            KeyGestures.Add(new CustomKeyGesture(Key.Escape, ModifierKeys.Shift, RowDefinitions.GetString(null, 3, null, 1703827948)));
        }

        public override void CreateInstance()
        {
            // Only the first call creates and registers the shared instance; later calls do
            // nothing, so the command is never registered twice.
            if (_instance != null) return;
            _instance = new CancelCurrentStudy();
            _instance.Register();
        }

        public override void Execute(object sender)
        {
            var sc = sender as StockChartX;
            if (sc == null) return;
            // Escape first abandons a line study still being placed, resetting the manual
            // crosshair, and returns so the current selection survives that press.
            if (sc.LineStudyToAdd != null)
            {
                sc.LineStudyToAdd.CancelPaint();
                sc.StopManualCrossHair();
                sc.LineStudyToAdd = null;
                return;
            }
            if (sc.LineStudySelected != null)
            {
                // The selection is kept while the main panel is moving a line study, so Escape
                // does not drop a drawing mid-drag.
                if (sc.MainPanel == null || sc.MainPanel.LineStudyToMove == null) sc.LineStudySelected = null;
            }
        }
    }
}
