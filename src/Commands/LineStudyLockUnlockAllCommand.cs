/*
 * Toggles line-study locks on a chart: if any study is unlocked it runs the lock-all command,
 * otherwise the unlock-all command.
 */
using System.Windows.Input;

namespace JalvaDor.Commands
{
    public partial class LineStudyLockUnlockAllCommand : CustomCommand
    {
        private static LineStudyLockUnlockAllCommand _Instance;
        public static LineStudyLockUnlockAllCommand Instance
        { get { return _Instance; } private set { _Instance = value; } }

        public LineStudyLockUnlockAllCommand()
            : base(CultureResource.MENU_LINE_STUDY_LOCK_ALL, CustomIcons.toggle, Key.None)
        { }

        /// <summary>
        /// Execute dereferences the lock-all and unlock-all commands' Instance properties, so those
        /// must be created before this command runs.
        /// </summary>
        public override void CreateInstance()
        {
            Instance = new LineStudyLockUnlockAllCommand();
            Instance.Register();
        }

        /// <summary>
        /// Enabled only for a chart with loaded data and at least one locked or unlocked study.
        /// </summary>
        public override bool CanExecute(object sender)
        {
            if (sender as StockChartX == null || !base.CanExecute(sender))
                return false;
            if (!(sender as StockChartX).IsDataLoaded) return false;
            if (((StockChartX)sender).HasAnyLockedLineStudies) return true;
            return ((StockChartX)sender).HasAnyUnlockedLineStudies;
        }

        public override void Execute(object sender)
        {
            if (sender as StockChartX == null)
                return;
            // A chart with some studies locked and some unlocked goes to lock-all, so unlock-all
            // runs only when no study is unlocked.
            if ((sender as StockChartX).HasAnyUnlockedLineStudies)
                LineStudyLockAllCommand.Instance.Execute(sender);
            else
                LineStudyUnlockAllCommand.Instance.Execute(sender);
        }
    }
}
