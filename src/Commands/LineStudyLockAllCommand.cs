/*
 * Locks all unlocked line studies on a chart as one menu command with a padlock icon. CanExecute
 * enables it only while the chart reports an unlocked study, and Execute suspends the chart's lock
 * check around the locking loop.
 */
using JalvaDor.Serialization;
using JalvaDor.Serialization.DataObjects;

namespace JalvaDor.Commands
{
    using System.Linq;

    public class LineStudyLockAllCommand : CustomCommand
    {
        private static CustomCommand _instance;

        public static CustomCommand Instance
        {
            get { return _instance; }
        }

        public LineStudyLockAllCommand()
            : base(CultureResource.MENU_LINE_STUDY_LOCK_ALL, CustomIcons.padlock)
        {
        }

        /// <summary>
        /// Only the first call creates and registers the shared instance; later calls do nothing.
        /// </summary>
        public override void CreateInstance()
        {
            if (_instance == null)
            {
                _instance = new LineStudyLockAllCommand();
                _instance.Register();
            }
        }

        public override bool CanExecute(object sender)
        {
            if (base.CanExecute(sender))
            { 
                var chart = sender as StockChartX;
                return chart.HasAnyUnlockedLineStudies;
            }
            return false;
        }

        public override void Execute(object sender)
        {
            var chart = sender as StockChartX;
            try    
            {
                chart.SuspendLineStudiesLockCheck();
                foreach (var lineStudy in chart.LineStudiesCollection.Where(q => !q.IsLocked))
                {
                        lineStudy.Lock();
                }
            }
            finally
            {
                // Placed in finally, so the lock check resumes even when a Lock call throws midway
                // through the loop.
                chart.ResumeLineStudiesLockCheck(true);
            }
        }
    }
}
