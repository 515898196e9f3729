/*
 * Provides the editor tab for a channel line study. EndEdit and ApplyEdit both commit the bound
 * fields through Utils.AcceptChanges, and CancelEdit reverts them through Utils.RollbackChanges.
 * DefineDefault copies four values from the tab's bindings into a Channel data object, passing
 * each object's current value into the lookup. The help, init, begin and dispose members do
 * nothing here.
 */
using System.Windows;
using System.Windows.Data;

namespace JalvaDor
{
    /// <summary>
    /// Interaction logic for TabChannel.xaml
    /// </summary>
    public partial class TabChannel : IChartEditableObject, IUserControlDefault
    {
        public TabChannel()
        {
            InitializeComponent();
            // The bindings belong to the group declared on the page, which PanelLine inherits; the
            // page owns it alone, as WPF disables a group that two elements hold.
            BindingGroup = PanelLine.BindingGroup;
        }

        #region IChartEditableObject Members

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
            Utils.AcceptChanges(BindingGroup);
        }

        public void ApplyEdit()
        {
            // Apply commits in the same way as EndEdit, so both leave the group with the same
            // committed values.
            Utils.AcceptChanges(BindingGroup);
        }

        public void CancelEdit()
        {
            Utils.RollbackChanges(BindingGroup);
        }

        public Serialization.DataObjects.LineStudy DefineDefault(Serialization.DataObjects.LineStudy defaultObject)
        {
            // PanelLine.BindingGroup is read directly; the constructor also assigned this same
            // group to the control.
            object bindingGroup = PanelLine.BindingGroup;
            var d = defaultObject as Serialization.DataObjects.LineStudies.Channel;
            // Any object that is not a Channel, including null, is returned unchanged.
            if (d != null)
            {
                // Each lookup passes the object's present value as its last argument.
                d.ExtendLeft = Utils.GetTargetValue<bool>((BindingGroup)bindingGroup, "ExtendLeft", d.ExtendLeft);
                d.ExtendRight = Utils.GetTargetValue<bool>((BindingGroup)bindingGroup, "ExtendRight", d.ExtendRight);
                d.BarReference = Utils.GetTargetEnumValue<BarReference>(bindingGroup as BindingGroup, "BarReference", d.BarReference);
                d.HasCentralLine = Utils.GetTargetValue<bool>((BindingGroup)bindingGroup, "HasCentralLine", d.HasCentralLine);
            }
            
            return defaultObject;
        }

        public void Dispose()
        {
        }

        #endregion
    }
}
