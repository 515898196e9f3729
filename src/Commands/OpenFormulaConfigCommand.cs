/*
 * Opens the same configuration window on its Formula tab. It keeps its own shared instance behind
 * a new Instance property, created and registered once.
 */
using JalvaDor.Resources;

namespace JalvaDor.Commands
{
    public class OpenFormulaConfigCommand : OpenChartConfigCommand
    {
        private static CustomCommand _instance;
        public static new CustomCommand Instance
        {
            get { return _instance; }
        }

        public OpenFormulaConfigCommand() : base(CultureResource.CONFIG_FORMULAS, TabItemType.Formula)
        {

        }
        public override void CreateInstance()
        {
            if (_instance == null)
            {
                _instance = new OpenFormulaConfigCommand();
                _instance.Register();
            }
        }
    }
}
