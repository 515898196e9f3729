/*
 * Toggles the lock of one line study: Execute unlocks a locked study and locks an unlocked one. A
 * single shared instance is kept, and the command is always enabled.
 */
using JalvaDor.Serialization;

namespace JalvaDor.Commands
{
    using JalvaDor.LineStudies;

    public class LineStudyLockCommand : CustomCommand
    {
        private static CustomCommand _instance;

        public static CustomCommand Instance
        {
            get { return _instance; }
        }

        public LineStudyLockCommand()
            : base(CultureResource.MENU_LINE_STUDY_LOCK_SELECTED)
        {
        }

        public override void CreateInstance()
        {
            if (_instance == null)
            {
                _instance = new LineStudyLockCommand();
            }

            // Register runs on every CreateInstance call, though the instance is built only on the
            // first.
            _instance.Register();
        }

        public override bool CanExecute(object sender)
        {
            return true;
        }

        public override void Execute(object sender)
        {
            var lineStudy = sender as LineStudy;
            // Senders that are not line studies are ignored.
            if(lineStudy == null)
            {
                return;
            }

            if (lineStudy.IsLocked)
            {
                lineStudy.Unlock();
            }
            else
            {
                lineStudy.Lock();
            }
        }
    }
}
