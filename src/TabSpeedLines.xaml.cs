/*
 * Edit tab for a speed-lines study that shares its panel's binding group, so the edit calls commit
 * or roll back that panel's bindings through Utils. DefineDefault copies the panel's current bound
 * values onto a SpeedLines object, passing each existing property as the fallback value. The other
 * interface members have empty bodies.
 */
#pragma warning disable 1591
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using JalvaDor.Serialization.DataObjects;


namespace JalvaDor
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.ComponentModel;
	using System.Windows.Data;

	public partial class TabSpeedLines : System.Windows.Controls.UserControl, IChartEditableObject, IEditableObject, IDisposable, IUserControlDefault
	{
		public TabSpeedLines()
		{
			this.InitializeComponent();

			// This must follow InitializeComponent, which creates the panel; after it, EndEdit,
			// ApplyEdit and CancelEdit all act on the panel's group.
			this.BindingGroup = this.PanelSpeedLines.BindingGroup;
		}

		public void HelpEdit()
		{
		}


		public void InitEdit(StockChartX chart)
		{
		}
		public void BeginEdit()
		{
		}
		public void EndEdit()
		{ Utils.AcceptChanges(this.BindingGroup); }

		public void ApplyEdit()
		{
			Utils.AcceptChanges(this.BindingGroup);
		}
		public void CancelEdit()
		{ Utils.RollbackChanges(this.BindingGroup); }


		public JalvaDor.Serialization.DataObjects.LineStudy DefineDefault(JalvaDor.Serialization.DataObjects.LineStudy defaultObject)
		{
			BindingGroup groupChartButtons = null;

			// Any other LineStudy type, or null, is returned untouched.
			var studyObj = defaultObject as JalvaDor.Serialization.DataObjects.SpeedLines;
			if (studyObj != null)
			{
				groupChartButtons = this.PanelSpeedLines.BindingGroup;
				// Bindings are looked up by name, and these names differ from the properties they
				// fill, e.g. "LockUnlockAll" sets ExtendLeft.
				studyObj.ExtendLeft = Utils.GetTargetValue<bool>(groupChartButtons, "LockUnlockAll", studyObj.ExtendLeft);
				studyObj.ExtendRight = Utils.GetTargetValue<bool>(groupChartButtons, "AutoScroll", studyObj.ExtendRight);
				studyObj.VisiblePrice = Utils.GetTargetValue<bool>(groupChartButtons, "ShowHideTableValues", studyObj.VisiblePrice);
				studyObj.VisibleReference = Utils.GetTargetValue<bool>(groupChartButtons, "VisibleTimeReferences", studyObj.VisibleReference);
				studyObj.VisiblePercentage = Utils.GetTargetValue<bool>(groupChartButtons, "VisiblePercentages", studyObj.VisiblePercentage);
				// Cross position and bar reference are read as enum values; the first uses a
				// shared name constant rather than a literal.
				studyObj.CrossPosition = Utils.GetTargetEnumValue<CrossPosition>(groupChartButtons, ChartPropertyName.CROSS_POSITION, studyObj.CrossPosition);
				studyObj.BarReference = Utils.GetTargetEnumValue<BarReference>(groupChartButtons, "BarReference", studyObj.BarReference);
			}
			
			return defaultObject;
		}

		public void Dispose()
		{ }

	}
}
#pragma warning restore 1591
