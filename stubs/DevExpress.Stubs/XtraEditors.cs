// Stands in for DevExpress.XtraEditors (DevExpress WinForms, not served by the package registries
// here): the form, buttons, panel, editors and error provider that IndicatorPropertiesXtraForm uses,
// each over the plain Windows Forms control that does its work, with only the members it calls.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
    }

    public class SimpleButton : Button
    {
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public void BeginInit()
        {
            SuspendLayout();
        }

        public void EndInit()
        {
            ResumeLayout(true);
        }
    }

    /// <summary>
    /// A number typed in a text box; Up and Down step it by the increment, within the bounds (none
    /// while both are zero). Its value is the text read as a number, null while it is none.
    /// </summary>
    public class SpinEdit : TextBox
    {
        public SpinEdit()
        {
            Properties = new RepositoryItemSpinEdit();
        }

        public event EventHandler EditValueChanged;

        public RepositoryItemSpinEdit Properties { get; private set; }

        public LayoutControl StyleController { get; set; }

        public object EditValue
        {
            get
            {
                decimal value;
                return decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out value) ? (object)Properties.Constrain(value) : null;
            }
            set
            {
                var number = Properties.Constrain(Convert.ToDecimal(value, CultureInfo.CurrentCulture));
                Text = Properties.EditFormat.IsWholeNumber ? decimal.Round(number, MidpointRounding.AwayFromZero).ToString("0", CultureInfo.CurrentCulture) : number.ToString(CultureInfo.CurrentCulture);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (EditValueChanged != null)
            {
                EditValueChanged(this, e);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                var value = EditValue == null ? 0 : (decimal)EditValue;
                EditValue = value + (e.KeyCode == Keys.Up ? Properties.Increment : -Properties.Increment);
                e.Handled = true;
            }
        }
    }

    public class RepositoryItemSpinEdit
    {
        public RepositoryItemSpinEdit()
        {
            EditFormat = new FormatInfo();
            Increment = 1;
        }

        public FormatInfo EditFormat { get; private set; }

        public decimal Increment { get; set; }

        public decimal MinValue { get; set; }

        public decimal MaxValue { get; set; }

        internal decimal Constrain(decimal value)
        {
            return MinValue == 0 && MaxValue == 0 ? value : Math.Min(MaxValue, Math.Max(MinValue, value));
        }
    }

    /// <summary>
    /// A list of items; its value is the item selected.
    /// </summary>
    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit()
        {
            Properties = new RepositoryItemComboBox(this);
        }

        public event EventHandler EditValueChanged;

        public RepositoryItemComboBox Properties { get; private set; }

        public LayoutControl StyleController { get; set; }

        public object EditValue
        {
            get { return SelectedItem; }
            set { SelectedItem = value; }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (EditValueChanged != null)
            {
                EditValueChanged(this, e);
            }
        }
    }

    public class RepositoryItemComboBox
    {
        private readonly ComboBox _owner;

        internal RepositoryItemComboBox(ComboBox owner)
        {
            _owner = owner;
        }

        public ComboBox.ObjectCollection Items
        {
            get { return _owner.Items; }
        }

        /// <summary>
        /// With the text editor disabled only the items listed can be chosen.
        /// </summary>
        public TextEditStyles TextEditStyle
        {
            get { return _owner.DropDownStyle == ComboBoxStyle.DropDownList ? TextEditStyles.DisableTextEditor : TextEditStyles.Standard; }
            set { _owner.DropDownStyle = value == TextEditStyles.DisableTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }
    }

    /// <summary>
    /// A button in the colour chosen; clicked, it opens the colour dialog.
    /// </summary>
    public class ColorPickEdit : Button
    {
        private System.Drawing.Color _color = System.Drawing.Color.Black;

        public LayoutControl StyleController { get; set; }

        public System.Drawing.Color Color
        {
            get { return _color; }
            set
            {
                _color = value;
                BackColor = System.Drawing.Color.FromArgb(255, value);
            }
        }

        public object EditValue
        {
            get { return Color; }
            set { Color = (System.Drawing.Color)value; }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (var dialog = new ColorDialog { Color = Color, FullOpen = true })
            {
                if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    Color = System.Drawing.Color.FromArgb(Color.A, dialog.Color);
                }
            }
        }
    }

    /// <summary>
    /// A text of several lines.
    /// </summary>
    public class MemoEdit : TextBox
    {
        public MemoEdit()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Vertical;
            Height = 60;
            Properties = new RepositoryItemMemoEdit(this);
        }

        public RepositoryItemMemoEdit Properties { get; private set; }

        public LayoutControl StyleController { get; set; }
    }

    public class RepositoryItemMemoEdit
    {
        private readonly TextBox _owner;

        internal RepositoryItemMemoEdit(TextBox owner)
        {
            _owner = owner;
        }

        public bool ReadOnly
        {
            get { return _owner.ReadOnly; }
            set { _owner.ReadOnly = value; }
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum TextEditStyles
    {
        Standard,
        DisableTextEditor
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    /// <summary>
    /// The error icons beside the controls of its container.
    /// </summary>
    public class DXErrorProvider : ErrorProvider
    {
        public void ClearErrors()
        {
            Clear();
        }
    }
}
