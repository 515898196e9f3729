/*
 * Property page for trend lines. It works on the study in DataContext and, once an edit ends, is
 * applied or is cancelled, commits or rolls back the line panel's bindings as one group.
 * DefineDefault copies the page's left and right extension flags and its bar reference onto a
 * default trend line object. The binding group comes from the line panel in the constructor, so
 * every commit and rollback depends on that panel's bindings.
 */
using JalvaDor.Commands;
using JalvaDor.Extensions;
using JalvaDor.Framework;
using JalvaDor.Framework.Extensions;
using JalvaDor.Serialization.DataObjects;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace JalvaDor
{
    public partial class TabTrendLine : UserControl, IChartEditableObject, IEditableObject, IDisposable, IUserControlDefault
    {
        /// <summary>
        /// Null when DataContext holds anything other than a LineStudies.TrendLine.
        /// </summary>
        public JalvaDor.LineStudies.TrendLine Current => base.DataContext as JalvaDor.LineStudies.TrendLine;

        public TabTrendLine()
        {
            this.InitializeComponent();
            // Must follow InitializeComponent, since PanelLine exists only once the markup has
            // loaded.
            base.BindingGroup = this.PanelLine.GetBindingGroup();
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
        {
            // EndEdit and ApplyEdit both commit the same group, so there is no separate pending
            // state between them.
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

        public LineStudy DefineDefault(LineStudy defaultObject)
        {
            BindingGroup bGroup = null;
            Serialization.DataObjects.TrendLine trendLine = defaultObject as Serialization.DataObjects.TrendLine;
            // Null or any other object type is returned unchanged.
            if (trendLine != null)
            {
                bGroup = PanelLine.GetBindingGroup();
                trendLine.ExtendLeft = Utils.GetTargetValue<bool>(bGroup, ChartPropertyName.EXTEND_LEFT, trendLine.ExtendLeft);
                trendLine.ExtendRight = Utils.GetTargetValue<bool>(bGroup, ChartPropertyName.EXTEND_RIGHT, trendLine.ExtendRight);
                trendLine.BarReference = Utils.GetTargetEnumValue<BarReference>(bGroup, ChartPropertyName.BAR_REFERENCE, trendLine.BarReference);
            }
            return defaultObject;
        }

        public void Dispose()
        {
        }
    }
}
