/*
 * Menu command that opens a chart's related-news toolbar menu; one shared instance is built lazily
 * and registered through CreateInstance.
 */
using System.Windows.Input;

namespace JalvaDor.Commands
{
    public partial class RelatedNewsMenuCommand : CustomCommand
    {
        private static CustomCommand _instance;

        public static CustomCommand Instance
        {
            // Returns null until CreateInstance has run.
            get { return _instance; }
        }

        public RelatedNewsMenuCommand()
            : base(CultureResource.MENU_RELATED_NEWS, ImageType.REL_NEWS_24, Key.None)
        {
        }

        public override void CreateInstance()
        {
            if (_instance == null)
                _instance = new RelatedNewsMenuCommand();
            // Register runs on every call, even when the instance already exists.
            _instance.Register();
        }

        public override void Execute(object sender)
        {
            // Senders that are not a StockChartX do nothing.
            StockChartX stockChartX = sender as StockChartX;
            if (stockChartX != null)
                stockChartX.ShowRelatedNewsToolbarMenu();
        }
    }
}
