/*
 * Edits a numeric property through a drop-down NumericalRangeControl whose limits and output
 * format come from the NumericalRange that NumericalRange.GetRange finds for the context. The host
 * must first call the processor from GetEditProcessor with the edit TextBox, because EditValue
 * builds a label over that text box through SetLabel. The label is created lazily, shown during
 * the edit, then removed and dropped, so each drop-down edit builds a new one. With doNotDropDown
 * set, the value is only reparsed and reformatted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace JalvaDor
{
    public class NumericalRangeEditor : System.Drawing.Design.UITypeEditor
    {
        // Indicates whether the editor should skip showing the drop-down control.
        bool _doNotDropDown;
        // Label placed over the edited text box while the value is being edited.
        Label _label;
        TextBox TextBoxControl { get; set; }
        object EditControl { get; set; }
        PropertyDescriptor PropDescriptor { get; set; }

        IDictionary<PropertyInfo, object> ChangedProps { get; set; }
        public NumericalRangeEditor( bool doNotDropDown = false )
        {
            _doNotDropDown = doNotDropDown;
        }
        /// <summary>
        /// The style is DropDown even when _doNotDropDown is set.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
        {
            // Determines the UI editor style.
            return UITypeEditorEditStyle.DropDown;
        }
        public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value )
        {
            try
            {
                var edSvc = provider.GetService( typeof( System.Windows.Forms.Design.IWindowsFormsEditorService ) ) as IWindowsFormsEditorService;
                // Without an editor service, the value is returned unchanged.
                if( !( edSvc is IWindowsFormsEditorService ) ) return value;
                if( _label == null )
                    SetLabel();

                // Throws NumericalRangeException when no range is found; the catch below logs it
                // and returns the original value.
                var range = NumericalRange.GetRange( context );
                _label.Visible = true;

                Control propertyControl;
                propertyControl = new NumericalRangeControl(range, _label );
                double currentValue = 0;
                // If parsing fails, currentValue is set to 0, so text such as "abc" starts the
                // control at 0.
                double.TryParse( value.ToString(), out currentValue );
                ( ( NumericalRangeControl )propertyControl ).Value = currentValue;
                if( !_doNotDropDown )
                {
                    // Blocks until the drop-down closes, so the value read afterwards is the
                    // user's choice.
                    edSvc.DropDownControl( ( NumericalRangeControl )propertyControl );

                    // Release reference to the label.
                    _label.Parent.Controls.Remove( _label );
                    _label.Visible = false;
                    // Setting _label to null makes the next EditValue call SetLabel again.
                    _label = null;

                    double newValue = ( ( NumericalRangeControl )propertyControl ).Value;
                    // The result is a string formatted with range.Format, not a Double.
                    value = newValue.ToString(  range .Format );
                }
                else
                {
                    value = currentValue.ToString(range.Format );
                }
            }
            catch( Exception ex )
            {
                Logger.WriteEntry( ex );
            }
            return value;
        }
        // Set the EditAreaParams.
        public void SetEditAreaParams( TextBox textBox )
        {
            if( _label == null )
            {
                _label = new Label();
                _label.Visible = false;
            }
            textBox.Parent.Controls.Add( _label );
            // The label is only moved and sized when the text box has positive Top and Left.
            if( textBox.Top > 0 && textBox.Left > 0 )
            {
                _label.Top = textBox.Top;
                _label.Left = textBox.Left;
                _label.Width = textBox.Width;
                _label.Height = textBox.Height;
                _label.BringToFront();
            }
        }
        // Create caller object used by our property manager to set local editor properties.
        public EditPropertyProcessor GetEditProcessor()
        {
            return new EditPropertyProcessor( EditPropertyCallback );
        }
        void SetLabel()
        {
            var textBox = TextBoxControl;
            SetEditAreaParams( textBox );
        }
        private void EditPropertyCallback( object editControl, PropertyDescriptor propDescriptor, IDictionary<PropertyInfo, object> changedProps )
        {
            // If editControl is not a TextBox, TextBoxControl becomes null and the next SetLabel
            // throws.
            TextBoxControl = editControl as TextBox;
            EditControl = editControl;
            PropDescriptor = propDescriptor;
            ChangedProps = changedProps;
        }
    }
}
