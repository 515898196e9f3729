/*
 * An info panel item whose caption and value are always empty strings; its constructor does
 * nothing.
 */
using System;

namespace JalvaDor
{
	internal class LineSeperatorInfoPanelItem : InfoPanelItem
	{
		public LineSeperatorInfoPanelItem()
		{

		}
		public override string Caption { get { return String.Empty; } }
		public override string Value { get { return String.Empty; } }
	}
}
