/*
 * Builds, when the type is first used, one LineStudyTypeCommand for each line study type that has
 * a keyboard shortcut, and keeps them in a table keyed by study type. CreateInstance creates the
 * single menu-level instance once and calls Register, which this class overrides to register every
 * command in the table. GetCommand looks a type up in that table; for a type with no entry it
 * returns a new command that is neither stored nor registered.
 */
namespace JalvaDor.Commands
{
    using JalvaDor;
    using System.Collections.Generic;
    using System.Linq;

    public class ChangeLineStudyTypeCommand : CustomCommand
    {
        private static CustomCommand _instance;
        private static Dictionary<StudyType, LineStudyTypeCommand> _commands;

        static ChangeLineStudyTypeCommand()
        {
            _commands = new Dictionary<StudyType, LineStudyTypeCommand>();
            IEnumerable<StockChartX_LineStudiesParams.LineStudyParams> lineStudies =
                StockChartX_LineStudiesParams.LineStudiesTypes.Where(item => item.StudyType != StudyType.Unknown);
            foreach (StockChartX_LineStudiesParams.LineStudyParams item in lineStudies)
            {
                // Types without a shortcut get no entry, so GetCommand builds a new command for
                // them on every call.
                if (item.ShortCut == null)
                {
                    continue;
                }
                LineStudyTypeCommand command = new LineStudyTypeCommand(item.ShortCut.DisplayString, item.StudyType.ToString(), item.StudyType);
                command.KeyGestures.Add(item.ShortCut);
                // Add throws if two parameter entries with shortcuts share a StudyType, which
                // would fail the static initialiser.
                _commands.Add(item.StudyType, command);
            }
        }

        public ChangeLineStudyTypeCommand() : base(CultureResource.MENU_CHANGE_LINE_STUDY_TYPE)
        {
        }

        public static CustomCommand Instance
        {
            get { return _instance; }
        }

        public override void CreateInstance()
        {
            if (_instance == null)
            {
                _instance = new ChangeLineStudyTypeCommand();
                _instance.Register();
            }
        }

        public static LineStudyTypeCommand GetCommand(StudyType lineStudy)
        {
            LineStudyTypeCommand command;
            if (!_commands.TryGetValue(lineStudy, out command))
            {
                command = new LineStudyTypeCommand("ChangeLineStudyType", lineStudy.ToString(), lineStudy);
            }
            return command;
        }

        public override void Register()
        {
            foreach (LineStudyTypeCommand command in _commands.Values)
            {
                command.Register();
            }
        }
    }
}
