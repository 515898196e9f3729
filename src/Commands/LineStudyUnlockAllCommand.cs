/*
 * Adds a command that unlocks every locked line study on the StockChartX it receives.
 * CreateInstance creates and registers one shared instance. CanExecute enables the command only
 * while the chart reports at least one locked line study.
 */
using System.Linq;
using JalvaDor.LineStudies;
using JalvaDor.Resources;

namespace JalvaDor.Commands
{
    public partial class LineStudyUnlockAllCommand : CustomCommand
    {
        private static CustomCommand _instance;

        public static CustomCommand Instance
        {
            get { return _instance; }
        }

        public LineStudyUnlockAllCommand()
            : base(CultureResource.MENU_LINE_STUDY_UNLOCK_ALL, "")
        {

        }

        public override void CreateInstance()
        {
            if (_instance == null)
            {
                _instance = new LineStudyUnlockAllCommand();
                _instance.Register();
            }
        }

        public override bool CanExecute(object sender)
        {
            return base.CanExecute(sender) && (sender as StockChartX).HasAnyLockedLineStudies;
        }

        public override void Execute(object sender)
        {
            var stockChart = sender as StockChartX;
            try
            {
                // Lock checking is suspended before the loop. The finally block resumes it with
                // true, so it is restored even if an Unlock call throws.
                stockChart.SuspendLineStudiesLockCheck();
                foreach (var lineStudy in stockChart.LineStudiesCollection.Where(q => q.IsLocked))
                {
                    lineStudy.Unlock();
                }
            }
            finally
            {
                (sender as StockChartX).ResumeLineStudiesLockCheck(true);
            }
        }
    }
}
