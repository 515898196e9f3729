/*
 * Opens the line-study menu on the chart passed as sender, keeping one lazily created, registered
 * shared instance.
 */
using System.Windows.Input;

namespace JalvaDor.Commands
{
	public class LineStudyMenuCommand : CustomCommand
	{

		private static CustomCommand _instance;
		public static CustomCommand Instance
		{
			get { return _instance; }
		}

		public LineStudyMenuCommand()
            : base(CultureResource.COMMAND_LINE_STUDY_MENU, ColorExtensions.Ⴈ(null, 724108132, 4, 25), Key.None)
		{
		}

		public override void CreateInstance()
		{
			if (_instance == null)
			{
				_instance = new LineStudyMenuCommand();
				_instance.Register();
			}
		}

		public override void Execute(object sender)
		{
            // A sender that is not a StockChartX becomes null through the cast and is ignored.
            StockChartX chart = sender as StockChartX;
            if (chart != null)
            {
                chart.LineStudyMenu();
            }
		}

	}
}
