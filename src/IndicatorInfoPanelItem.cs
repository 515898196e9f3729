using System;
using JalvaDor.Indicators;

namespace JalvaDor
{
	internal class IndicatorInfoPanelItem : InfoPanelItem
	{
		public Indicator Indicator
		{
			get;
			private set;
		}

		public IndicatorInfoPanelItem(Indicator indicator)
		{
			// A null indicator is rejected so Caption and Value never dereference null.
			if (indicator == null)
			{
				throw new NullReferenceException();
			}
			Indicator = indicator;
		}

		public override string Caption
		{
			get { return Indicator.LabelForTable; }
		}

		public override string Value
		{
			get
			{
				// Cursor position is turned into a data index by adding the first visible bar; an
				// index past the last visible bar yields no value.
				int index = _infoPanel.GetReverseX() + _infoPanel._chartX.StartIndex;
				if (index < 0 || index >= _infoPanel._chartX.EndIndex)
				{
					return null;
				}
				// A bar without an indicator value shows nothing rather than zero. The study's
				// value is the one at the record's date: its own values may begin later.
				DateTime? date = _infoPanel._chartX.GetTimeStampByIndex(index, false);
				double? value = date.HasValue && Indicator.HasValue(date.Value) ? Indicator[date.Value] : (double?)null;
				if (value.HasValue)
					return String.Format(Indicator._chartPanel.FormatYValueString, value);
				return null;
			}
		}
	}
}
