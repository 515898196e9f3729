/*
 * Defines a singleton command that passes the line-study toolbar label and the LineStudy tab type
 * to OpenChartConfigCommand, which supplies the behaviour.
 */
using TabItemType = JalvaDor.TabItemType;

namespace JalvaDor.Commands
{
    using JalvaDor.Commands;

    public class OpenLineStudyConfigCommand : OpenChartConfigCommand
    {
        static CustomCommand _instance;
        public static CustomCommand Instance { get { return _instance; } }

        public OpenLineStudyConfigCommand()
            : base(CultureResource.TOOLBAR_LINE_STUDY, TabItemType.LineStudy)
        {
        }

        /// <summary>
        /// Builds and registers the shared instance only on the first call, so later calls change
        /// nothing.
        /// </summary>
        public override void CreateInstance()
        {
            if (_instance == null)
            {
                _instance = new OpenLineStudyConfigCommand();
                _instance.Register();
            }
        }
    }
}
