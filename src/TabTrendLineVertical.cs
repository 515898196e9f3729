/*
 * Edit tab for the vertical trend line settings of a chart, built on WPF data binding. The
 * constructor takes the root binding group of PanelVerticalLine, and EndEdit, ApplyEdit and
 * CancelEdit commit or roll back that group through Utils. DefineDefault separately copies the
 * panel's current choices into a default line-study object.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace JalvaDor
{
    public partial class TabTrendLineVertical : UserControl, JalvaDor.IChartEditableObject, System.ComponentModel.IEditableObject, System.IDisposable, IUserControlDefault
    {
        public TabTrendLineVertical()
        {
            this.InitializeComponent();
            // All later commits and rollbacks act on this group, so it has to be set before any
            // edit call.
            this.BindingGroup = Utils.GetRootBindingGroup(this.PanelVerticalLine);
        }

        public void HelpEdit()
        {
        }

        /// <summary>
        /// The chart argument is not used here.
        /// </summary>
        public void InitEdit(JalvaDor.StockChartX chart)
        {

        }

        public void BeginEdit()
        {
        }

        public void EndEdit()
        {
            Utils.AcceptChanges(this.BindingGroup);
        }

        public void ApplyEdit()
        {
            Utils.AcceptChanges(this.BindingGroup);
        }

        public void CancelEdit()
        {
            Utils.RollbackChanges(this.BindingGroup);
        }

        public JalvaDor.Serialization.DataObjects.LineStudy DefineDefault(JalvaDor.Serialization.DataObjects.LineStudy defaultObject)
        {
            JalvaDor.Serialization.DataObjects.SinglePointBase obj;
            // Only a TrendLineVertical gets the display settings; any other type leaves obj null
            // and skips this block.
            obj = defaultObject as JalvaDor.Serialization.DataObjects.TrendLineVertical;
            if (obj != null)
            {
                // Each setting is read from the panel's binding group by a target key, with the
                // object's current value passed as the third argument.
                BindingGroup group = Utils.GetRootBindingGroup(this.PanelVerticalLine);
                ((JalvaDor.Serialization.DataObjects.TrendLineVertical)defaultObject).TextVisible = Utils.GetTargetValue<bool>(
                    group, "chkShowPriceVertical,IsChecked", ((JalvaDor.Serialization.DataObjects.TrendLineVertical)defaultObject).TextVisible);
                ((JalvaDor.Serialization.DataObjects.TrendLineVertical)defaultObject).DateVisible = Utils.GetTargetValue<bool>(
                    group, "chkShowDateCross,IsChecked", ((JalvaDor.Serialization.DataObjects.TrendLineVertical)defaultObject).DateVisible);
                ((JalvaDor.Serialization.DataObjects.TrendLineVertical)defaultObject).CrossDatePosition = Utils.GetTargetEnumValue<CrossPosition>(
                    group, "ComboDateCrossPosition,SelectedValue", ((JalvaDor.Serialization.DataObjects.TrendLineVertical)defaultObject).CrossDatePosition);
                ((JalvaDor.Serialization.DataObjects.TrendLineVertical)defaultObject).VerticalPosition = Utils.GetTargetEnumValue<JalvaDor.VerticalPosition>(
                    group, "ComboVerticalPosition,SelectedValue", ((JalvaDor.Serialization.DataObjects.TrendLineVertical)defaultObject).VerticalPosition);
            }

            JalvaDor.Serialization.DataObjects.IPosition position = null;
            position = defaultObject as JalvaDor.Serialization.DataObjects.TrendLineVertical;
            // BarReference is read from this.BindingGroup instead, and the object is returned
            // either way, changed or not.
            if (position != null)
                position.BarReference = Utils.GetTargetEnumValue<JalvaDor.BarReference>(this.BindingGroup, "ComboBarReference", position.BarReference);
            return defaultObject;
        }

        public void Dispose()
        {
        }
    }
}
