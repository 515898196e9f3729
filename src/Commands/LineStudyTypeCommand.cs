/*
 * Asks the sender chart to include a line study of the command's stored type; the parameterless
 * constructor uses Unknown and builds the shared registered instance.
 */
namespace JalvaDor.Commands
{
	public class LineStudyTypeCommand : CustomCommand
	{

		public StudyType StudyType { get; private set; }

		private static CustomCommand _instance;
		public static CustomCommand Instance
		{
			get { return _instance; }
		}

		public LineStudyTypeCommand() : base(UneditableConverter.Ⴍ('ý', 8, 241194148, 7))
		{
			this.StudyType = StudyType.Unknown;
		}

		/// <summary>
		/// Builds a command bound to one study type, with its own text and name.
		/// </summary>
		public LineStudyTypeCommand(string text, string name, StudyType studyType) : base (text, name)
		{
			this.StudyType = studyType;
		}

		public override void CreateInstance()
		{
			if (_instance == null)
			{
				_instance = new LineStudyTypeCommand();
				_instance.Register();
			}
		}

		public override bool CanExecute(object sender)
		{
			return base.CanExecute(sender);
		}

		public override void Execute(object sender)
		{
			StockChartX chart = sender as StockChartX;
			// Non-chart senders cast to null and are ignored here.
			if (chart is StockChartX) 
			{
				chart.ProcessLineStudyInclusion(this.StudyType);
			}
		}
	}
}
