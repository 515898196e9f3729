/*
 * Property page for the cross line study. Edits are committed or rolled back through the cross
 * line panel's binding group, which becomes the control's own binding group in the constructor.
 * DefineDefault copies four settings from the page onto a default cross line object: the price and
 * date label positions and whether each label is visible. When that object also implements
 * IPosition, it copies the bar reference as well.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using JalvaDor.Commands;
using JalvaDor.Extensions;
using System.Windows.Data;
using JalvaDor.Serialization.DataObjects;

namespace JalvaDor
{
    public partial class TabTrendLineCross : UserControl,IChartEditableObject,IEditableObject, IDisposable,IUserControlDefault
    {
        public TabTrendLineCross() 
        {
            InitializeComponent();
            // Must follow InitializeComponent, since PanelCrossLine exists only once the markup
            // has loaded.
            base.BindingGroup = PanelCrossLine.GetBindingGroup();
        }



        
        #region IChartEditableObject Members

        public void EndEdit()
        {
            Utils.AcceptChanges(this.BindingGroup);
        }

        /// <summary>
        /// Commits exactly as EndEdit does, so applying and ending an edit have the same effect on
        /// the bindings.
        /// </summary>
        public void ApplyEdit()
        {
            Utils.AcceptChanges(this.BindingGroup);
        }

        public void CancelEdit()
        {
            Utils.RollbackChanges(this.BindingGroup);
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

        #endregion





        #region IUserControlDefault Members

        public LineStudy DefineDefault(LineStudy defaultObject)
        {
            BindingGroup bGroup = null;
            Serialization.DataObjects.TrendLineCross crossLine = defaultObject as Serialization.DataObjects.TrendLineCross;
            // Null or any other object type passes through unchanged.
            if (crossLine != null)
            {
                bGroup = PanelCrossLine.GetBindingGroup();
                // These names are string literals, so they must match the property names the
                // panel's binding group reports, or the lookup will not find them.
                crossLine.CrossPricePosition = Utils.GetTargetEnumValue<CrossPosition>(bGroup, "CrossPricePosition", crossLine.CrossPricePosition);
                crossLine.CrossDatePosition = Utils.GetTargetEnumValue<CrossPosition>(bGroup, "CrossDatePosition", crossLine.CrossDatePosition);
                crossLine.PriceVisible = Utils.GetTargetValue<bool>(bGroup, "PriceVisible", crossLine.PriceVisible);
                crossLine.DateVisible = Utils.GetTargetValue<bool>(bGroup, "DateVisible", crossLine.DateVisible);
                var pos = crossLine as JalvaDor.Serialization.DataObjects.IPosition;
                // The bar reference is set only for objects that also implement IPosition; any
                // other cross line keeps its own value.
                if (pos != null)
                {
                    // Reads from the control's BindingGroup property, while the four lines above
                    // read from bGroup.
                    pos.BarReference = Utils.GetTargetEnumValue<BarReference>(this.BindingGroup, ChartPropertyName.BAR_REFERENCE, pos.BarReference);
                }
            }
            return defaultObject;
        }



        #endregion





        #region IDisposable Members

        public void Dispose()
        {
 
        }

        #endregion
    }
}
