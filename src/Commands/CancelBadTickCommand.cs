/*
 * Turns off a chart's bad-tick mode through a command bound to a key gesture built on Escape;
 * CreateInstance builds and registers one shared instance, which Execute then serves.
 */
namespace JalvaDor.Commands {
    using System.Windows.Input;
    using JalvaDor.LineStudies;

    /// <summary>
    /// Class that exposes the StockChartX Cancel Bad Tick command
    /// </summary>
    public class CancelBadTickCommand : CustomCommand
    {
        private static CustomCommand _instance;
        public static CustomCommand Instance { get { return _instance; } }
        public CancelBadTickCommand()
            : base(CultureResource.COMMAND_CANCEL_BADTICK, ColorExtensions.GetString(null, 724107758, 6, 26), new CustomKeyGesture(Key.Escape, ModifierKeys.None, LineStudyLockUnlockAllCommand.GetDefaultKey(1268037009, typeof(Variometer.SearchType), 6)))
        {
        }

        public override void CreateInstance()
        {
            // Later calls stop here, so the command is added to the registry and bound to the
            // chart class only once.
            if (_instance != null) return;
            _instance = new CancelBadTickCommand();
            _instance.Register();
        }

        public override void Execute(object sender)
        {
            var sc = sender as StockChartX;
            // Senders that are not charts are ignored.
            if (sc == null) return;
            if (sc.EnabledBadTick)
            {
                sc.EnabledBadTick = false;
                // Leaving the mode also releases the current panel's cursor clip.
                sc.CurrentPanel.ReleaseClipCursor();
            }
        }
    }
}
