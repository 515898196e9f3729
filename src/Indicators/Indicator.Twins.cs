using System.Collections.Generic;
using System.Linq;

namespace JalvaDor.Indicators
{
    /// <summary>
    /// The study's extra lines, its twins (<see cref="TwinIndicator"/>): series of its panel whose
    /// values the study appends as it calculates, listed in <see cref="LinkedSeries"/>.
    /// </summary>
    public abstract partial class Indicator
    {
        /// <summary>
        /// Stands between a study's name and its twin's own part in the twin's name.
        /// </summary>
        public const string TwinIndicatorNameSeparator = "_";

        private readonly List<Series> _linkedSeries = new List<Series>();
        private int _twinsCreated;

        /// <summary>
        /// The study's twins.
        /// </summary>
        public List<Series> LinkedSeries
        {
            get { return _linkedSeries; }
        }

        public bool IsTwin
        {
            get { return this is TwinIndicator; }
        }

        /// <summary>
        /// The study whose extra line this one is; null for a study's own line. A twin given its
        /// parent joins the parent's panel and <see cref="LinkedSeries"/>.
        /// </summary>
        public Indicator TwinsParentIndicator { get; set; }

        /// <summary>
        /// A twin shown as <paramref name="name"/>, drawn as <paramref name="lineConfig"/>, named
        /// after the study and a number of its own (names of labels and table columns take no
        /// other characters).
        /// </summary>
        protected TwinIndicator CreateTwinIndicator(string name, LineConfig lineConfig)
        {
            return new TwinIndicator(CreateTwinName(), Panel)
            {
                IndicatorParent = this,
                VisibleName = name,
                LineParams = lineConfig,
                DecimalPrecision = DecimalPrecision
            };
        }

        /// <summary>
        /// A new twin's name, unique on the chart: the study's name and a number of its own.
        /// </summary>
        protected string CreateTwinName()
        {
            return Name + TwinIndicatorNameSeparator + ++_twinsCreated;
        }

        /// <summary>
        /// Takes the twin off the study, its panel and the table of values.
        /// </summary>
        protected void RemoveTwinIndicador(TwinIndicator twin)
        {
            if (twin == null)
            {
                return;
            }

            _linkedSeries.Remove(twin);
            twin.TwinsParentIndicator = null;
            if (twin.Panel != null)
            {
                twin.RemovePaint();
                twin.Panel.RemoveLastClose(twin.FullName);
                twin.Panel.IndicatorsCollection.Remove(twin);
                twin.ChartX.RemoveTableValuesColumn(twin.FullName);
            }
        }

        protected void RemoveTwin(string fullName)
        {
            RemoveTwinIndicador(_linkedSeries.OfType<TwinIndicator>().FirstOrDefault(t => t.FullName == fullName));
        }

        /// <summary>
        /// Joins <paramref name="twin"/> to the study: it is listed with the study's twins and
        /// painted on its panel.
        /// </summary>
        internal void AddTwin(TwinIndicator twin)
        {
            twin.TwinsParentIndicator = this;
            if (!_linkedSeries.Contains(twin))
            {
                _linkedSeries.Add(twin);
            }

            if (twin.Panel != null && !twin.Panel.IndicatorsCollection.Contains(twin))
            {
                twin.Panel.IndicatorsCollection.Add(twin);
            }
        }

        /// <summary>
        /// Takes the study's twins off with it.
        /// </summary>
        internal void RemoveTwins()
        {
            foreach (var twin in _linkedSeries.OfType<TwinIndicator>().ToList())
            {
                RemoveTwinIndicador(twin);
            }
        }
    }
}
