/*
 * Command with no key gesture that makes a StockChartX sender switch its main symbol. One shared
 * instance is created lazily by CreateInstance and exposed through Instance, which stays null
 * until CreateInstance has run.
 */
using System.Windows.Input;
using JalvaDor.LineStudies;

namespace JalvaDor.Commands
{
    public class ChangeSymbolCommand : CustomCommand
    {
        #region private members

        private static CustomCommand _instance;

        #endregion

        #region public properties

        public static CustomCommand Instance
        {
            get
            {
                return _instance;
            }
        }

        #endregion

        #region constructor

        public ChangeSymbolCommand()
            : base(CultureResource.MENU_CHART_SYMBOL_CHANGE_SYMBOL, CultureResource.MENU_CHART_SYMBOL_CHANGE_SYMBOL_DES, Key.None)
        {

        }

		#endregion

		#region public methods

		public override void CreateInstance()
		{
			if (null == _instance)
			{
				_instance = new ChangeSymbolCommand();
			}

			// Register runs on every CreateInstance call, including calls made when the instance
			// already exists.
			_instance.Register();
		}

		public override void Execute(object sender)
        {
            // Senders that are not a StockChartX become null here, so the command does nothing for
            // them.
            IDisposableComponent drawingView = sender as StockChartX;
            if (drawingView is StockChartX)
            {
                (drawingView as StockChartX).ChangeMainSymbol();
            }
        }

        #endregion
    }
}
