/*
 * Opens the chart's jump-to-date control, enabled only for a non-daily chart with loaded data and
 * Ready status; a single shared instance is created and registered lazily.
 */
using System.Windows.Input;

namespace JalvaDor.Commands
{
	public class GoToCommand : CustomCommand
	{

		private static CustomCommand _instance;
		public static CustomCommand Instance
		{
			get { return _instance; }
		}

		public GoToCommand()
            : base(CultureResource.MENU_GOTO, ColorExtensions.Ⴈ(null, 724108154, 8, 30), Key.None)
		{
		}

		public override void CreateInstance()
		{
			// The null check means repeated CreateInstance calls register just one command.
			if (_instance == null)
			{
				_instance = new GoToCommand();
				_instance.Register();
			}
		}

		public override void Execute(object sender)
		{
			StockChartX chart = sender as StockChartX;
			chart.OpenJumpToDateControl();
		}

		public override bool CanExecute(object sender)
		{
			// Any failing guard returns false, so only the final status check can enable the
			// command.
			StockChartX chart = sender as StockChartX;
			if (chart == null)
			{
				return false;
			}
			else if (chart.IsDailyChart)
			{
				return false;
			}
			else if (!chart.IsDataLoaded)
			{
				return false;
			}
			else if (chart.IsLoadedWithNoData)
			{
				return false;
			}
            return chart.Status == ChartStatus.Ready;
		}

	}
}
