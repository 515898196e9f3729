/*
 * Property page for horizontal line studies, exposing the study in DataContext through Current.
 * Ending, applying or cancelling an edit commits or rolls back the panel's bindings as one unit.
 * DefineDefault copies three settings from the page onto a default object: label visibility, label
 * position and bar reference.
 */
using JalvaDor.Commands;
using JalvaDor.Extensions;
using JalvaDor.Framework.Extensions;
using JalvaDor.LineStudies;
using JalvaDor.Serialization.DataObjects;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace JalvaDor
{
    public partial class TabTrendLineHorizontal : UserControl,IChartEditableObject, IEditableObject, IDisposable, IUserControlDefault
    {

        /// <summary>
        /// Null when DataContext holds anything other than a LineStudy.
        /// </summary>
        public LineStudies.LineStudy Current => DataContext as LineStudies.LineStudy;


        public TabTrendLineHorizontal()
        {
            InitializeComponent();
            // Commit and rollback act on this panel's binding group.
            base.BindingGroup = PanelHorizontalLine.GetBindingGroup();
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
            Utils.AcceptChanges(this.BindingGroup);
        }

        public void ApplyEdit()
        {
            Utils.AcceptChanges(this.BindingGroup);
        }

        public void CancelEdit()
        {
            // Reverts every binding in the group together, so partly entered values are dropped as
            // one unit.
            Utils.RollbackChanges(this.BindingGroup);
        }

        public Serialization.DataObjects.LineStudy DefineDefault(Serialization.DataObjects.LineStudy defaultObject)
        {
            // The page is the horizontal and the right line's.
            var horizontal = defaultObject as ILineStudyHorizontal;
            var position = defaultObject as Serialization.DataObjects.IPosition;
            // Both interfaces are required. If the object lacks either one, none of the three
            // values is copied and it is returned as it came.
            if (horizontal != null && position != null)
            {
                // The page's PriceVisible setting becomes the object's TextVisible, and
                // HorizontalPricePosition becomes HorizontalPosition. The names differ between
                // page and object.
                horizontal.TextVisible = Utils.GetTargetValue<bool>(BindingGroup, "PriceVisible", horizontal.TextVisible);
                horizontal.HorizontalPosition = Utils.GetTargetEnumValue<HorizontalPosition>(BindingGroup, "HorizontalPricePosition", horizontal.HorizontalPosition);
                // All three reads use the control's BindingGroup, which the constructor set, and
                // do not fetch the group from the panel again.
                position.BarReference = Utils.GetTargetEnumValue<BarReference>(BindingGroup, "BarReference", position.BarReference);
            }

            return defaultObject;
        }




        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion

    }
}
