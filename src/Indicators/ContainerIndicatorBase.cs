/*
 * Base for indicators that draw nothing themselves and report their record count through a
 * subclass-supplied count. Companion TwinIndicator objects are kept by parameter type, and
 * IndicatorInfo groups a name, type and parameter list.
 */
using System;
using System.Collections.Generic;
using JalvaDor.PaintObjects;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Primitives;


namespace JalvaDor.Indicators
{
	 public abstract class ContainerIndicatorBase : Indicator
    {
        internal Dictionary<ParameterType, TwinIndicator> _twinIndicatorDictionary = new Dictionary<ParameterType, TwinIndicator>();
        internal SeriesTypeOHLC _seriesTypeSource;

		 public abstract int AnyRecordCount { get; }

		 /// <summary>
		 /// Forwards to AnyRecordCount, so each subclass chooses which inner series sets the count.
		 /// </summary>
		 public override int RecordCount
        {
            get { return AnyRecordCount; }
        }

        public ContainerIndicatorBase(string name, ChartPanel chartPanel, string visibleName = null)
            : base(name, chartPanel, visibleName)
        {
            // The container's own series starts hidden.
            SeriesVisibility = SeriesVisibility.Hidden;
        }

        internal sealed class IndicatorInfo
        {
            internal List<IndicatorParameter> Parameters;
            internal string Name;
            internal IndicatorType Type;

            internal IndicatorInfo()
            {
            }
        }
    }
}
