/*
 * Carries the chart and an origin string that the news commands read in CanExecute and Execute.
 * The constructor fills both values, and both stay settable afterwards.
 */
using JalvaDor.Indicators;
using System.Windows.Shapes;

namespace JalvaDor.Commands
{
    public class NewsCommandParameter
    {
        private string _origin;

        /// <summary>
        /// Gets or sets the chart.
        /// </summary>
        public StockChartX Chart
        {
            get
            {
                return this._chart;
            }
            set
            {
                this._chart = value;
            }
        }
        public string Origin
        {
            get
            {
                return this._origin;
            }
            set
            {
                this._origin = value;
            }
        }

        private StockChartX _chart;
        /// <summary>
        /// Assigns through the properties. A null chart is stored as is, and the news commands then
        /// return false from CanExecute or do nothing in Execute.
        /// </summary>
        public NewsCommandParameter(StockChartX chart, string origin)
        {
            this.Chart = chart;
            this.Origin = origin;
        }
        static NewsCommandParameter()
        {
            LineStudyUnlockAllCommand.Ⴈ();
        }

        internal static void SetLineY1(Line line, double y1)
        {
            line.Y1 = y1;
        }

        internal sealed class ValuesCollectionHolder
        {
            internal ValuesCollection Values;
        }
    }
}
