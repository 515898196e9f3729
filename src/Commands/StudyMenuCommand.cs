/*
 * Registers one shared command, with no key binding, that opens the study menu on a StockChartX
 * sender and ignores any other sender.
 */
namespace JalvaDor.Commands
{
    using JalvaDor;
    using JalvaDor.Extensions;
    using System.Runtime.CompilerServices;
    using System.Security;
    using System.Windows.Input;

    public class StudyMenuCommand : CustomCommand
    {
        private static CustomCommand _instance;

        public static CustomCommand Instance
        {
            get
            {
                return _instance;
            }
        }

        public StudyMenuCommand() : base(CultureResource.COMMAND_STUDY_MENU, ColorExtensions.Ⴈ(null, 724108749, 0, 6), Key.None)
        {
        }

        public override void CreateInstance()
        {
            // The instance is created and registered only on the first call; Instance returns null
            // before that.
            if (_instance == null)
            {
                _instance = new StudyMenuCommand();
                _instance.Register();
            }
        }

        public override void Execute(object sender)
        {
            // A sender that is not a StockChartX, including null, fails the type test and nothing
            // happens.
            if (sender is StockChartX)
            {
                ((StockChartX) sender).StudyMenu();
            }
        }

        [SecuritySafeCritical]
        static StudyMenuCommand()
        {
            LineStudyUnlockAllCommand.Ⴈ();
        }
    }
}
