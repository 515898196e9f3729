/*
 * Provides the chart command that toggles whether a formula is applied, bound to Ctrl plus
 * OemPlus. A single shared instance is created and registered through CreateInstance. The command
 * is enabled only for a StockChartX whose formula configuration exists and is enabled.
 */
using System.Windows;
using System.Windows.Input;
using JalvaDor.Extensions;

namespace JalvaDor.Commands
{
    public class FormulaApplyCommand : CustomCommand
    {
        #region Construction And Initializaion

        private static CustomCommand _instance;

        public static CustomCommand Instance
        {
            get { return _instance; }
        }

        public FormulaApplyCommand()
            : base(CultureResource.CHECKBOX_FORMULA_ENABLE, Application.Current.FindResource("Formula_ApplyIemPath") as string,
            new CustomKeyGesture(Key.OemPlus, ModifierKeys.Control, Properties.Resources.StockChartTypes)
            )
        {
        }

        public override void CreateInstance()
        {
            // Creation and registration happen together only on the first call, so later calls do
            // nothing.
            if (_instance == null)
            {
                _instance = new FormulaApplyCommand();
                _instance.Register();
            }
        }

        #endregion

        #region Public Methods

        public override bool CanExecute(object sender)
        {
            var chart = sender as StockChartX;
            if (chart != null)
            {
                var formulaConfig = chart.FormulaConfig;
                return formulaConfig != null && (chart.FormulaConfig.Enabled);
            }
            return false;
        }

        public override void Execute(object sender)
        {
            var chart = sender as StockChartX;
            if (chart != null)
            {
                // Passes the opposite of the current ApplyFormula flag, so each execution flips it
                // on or off.
                chart.ApplyFormula(!chart.FormulaConfig.ApplyFormula);
            }
        }

        #endregion
    }
}
