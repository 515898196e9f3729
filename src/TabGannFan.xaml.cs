/*
 * Provides the editing tab for Gann fan line study settings, with its controls bound through the
 * panel's BindingGroup. EndEdit and ApplyEdit commit the pending bound values, and CancelEdit
 * rolls them back. DefineDefault copies the values currently entered in the tab onto a default
 * GannFan object.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using JalvaDor.Serialization.DataObjects;

namespace JalvaDor
{
    /// <summary>
    /// Interaction logic for TabGannFan.xaml
    /// </summary>
    public partial class TabGannFan : UserControl, IChartEditableObject, IUserControlDefault
    {
        public TabGannFan()
        {
            InitializeComponent();
            // This must come after InitializeComponent, which creates Panel. Sharing Panel's
            // BindingGroup lets the Utils commit, rollback and read calls reach every binding
            // inside the panel.
            BindingGroup = Panel.BindingGroup;
        }

        #region Methods

        public void HelpEdit() { }
        public void InitEdit(StockChartX chart) { }

        public void BeginEdit()
        {
        }

        public void EndEdit()
        {
            Utils.AcceptChanges(BindingGroup);
        }

        public void ApplyEdit()
        {
            Utils.AcceptChanges(BindingGroup);
        }

        public void CancelEdit()
        {
            Utils.RollbackChanges(BindingGroup);
        }

        public LineStudy DefineDefault(LineStudy defaultObject)                
        {
            // Any object that is not a GannFan comes back unchanged. For a GannFan, each setting
            // takes the value found in the BindingGroup under its key, falling back to the
            // object's current value.
            GeometryBase gann = defaultObject as GannFan;
            if (gann != null)
            {
                (gann as GannFan).ExtendLeft = Utils.GetTargetValue<bool>(BindingGroup, "ExtendLeft", (gann as GannFan).ExtendLeft);
                (gann as GannFan).ExtendRight = Utils.GetTargetValue<bool>(BindingGroup, "ExtendRight", (gann as GannFan).ExtendRight);
                (gann as GannFan).VisiblePrice = Utils.GetTargetValue<bool>(BindingGroup, "VisiblePrice", (gann as GannFan).VisiblePrice);
                (gann as GannFan).VisiblePercentage = Utils.GetTargetValue<bool>(BindingGroup, "VisiblePercentage", (gann as GannFan).VisiblePercentage);
                (gann as GannFan).VisibleReference = Utils.GetTargetValue<bool>(BindingGroup, "VisibleReference", (gann as GannFan).VisibleReference);
                (gann as GannFan).CrossPosition = Utils.GetTargetEnumValue<CrossPosition>(BindingGroup, "CrossPosition", (gann as GannFan).CrossPosition);
                (gann as GannFan).BarReference = Utils.GetTargetEnumValue<BarReference>(BindingGroup, "BarReference", (gann as GannFan).BarReference);
            }

            // The same instance that was passed in is returned, changed in place.
            return defaultObject;
        }

        #region Dispose

        public void Dispose()
        {
        }

        #endregion Dispose

        #endregion Methods
    }
}
