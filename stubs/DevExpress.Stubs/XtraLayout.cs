// Stands in for DevExpress.XtraLayout (DevExpress WinForms, not served by the package registries
// here): the layout control that IndicatorPropertiesXtraForm fills, over a Windows Forms table of
// two columns, each item a row of its caption and its control, in the order the items are added.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
    public class LayoutControl : TableLayoutPanel, ISupportInitialize
    {
        private LayoutControlGroup _root;

        public LayoutControl()
        {
            ColumnCount = 2;
            ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AutoScroll = true;
            Padding = new Padding(4);
            OptionsCustomizationForm = new OptionsCustomizationForm();
        }

        public OptionsCustomizationForm OptionsCustomizationForm { get; private set; }

        /// <summary>
        /// The group of the items shown; set, its items take their rows.
        /// </summary>
        public LayoutControlGroup Root
        {
            get { return _root; }
            set
            {
                _root = value;
                value.Owner = this;
                foreach (LayoutControlItem item in value.Items)
                {
                    Place(item);
                }
            }
        }

        public void BeginInit()
        {
            SuspendLayout();
        }

        public void EndInit()
        {
            ResumeLayout(true);
        }

        /// <summary>
        /// Gives the item its row, its caption on the left and its control, once it has one,
        /// filling the right.
        /// </summary>
        internal void Place(LayoutControlItem item)
        {
            if (item.Row < 0)
            {
                item.Row = RowCount++;
                RowStyles.Add(new RowStyle(SizeType.AutoSize));
                Controls.Add(item.Caption, 0, item.Row);
            }

            if (item.Control != null && item.Control.Parent != this)
            {
                item.Control.Dock = DockStyle.Fill;
                Controls.Add(item.Control, 1, item.Row);
            }
        }
    }

    /// <summary>
    /// The items of a layout control, in order; it draws no border or caption of its own.
    /// </summary>
    public class LayoutControlGroup : ISupportInitialize
    {
        private readonly List<LayoutControlItem> _items = new List<LayoutControlItem>();

        public IEnumerable Items
        {
            get { return _items; }
        }

        public string Name { get; set; }

        public Point Location { get; set; }

        public Size Size { get; set; }

        public bool GroupBordersVisible { get; set; }

        public bool TextVisible { get; set; }

        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }

        internal LayoutControl Owner { get; set; }

        public LayoutControlItem AddItem()
        {
            var item = new LayoutControlItem(this);
            _items.Add(item);
            if (Owner != null)
            {
                Owner.Place(item);
            }

            return item;
        }

        /// <summary>
        /// Adds an item of <paramref name="text"/> and <paramref name="control"/> after the others
        /// (at the bottom, next to no item).
        /// </summary>
        public LayoutControlItem AddItem(string text, Control control, LayoutControlItem baseItem, InsertType insertType)
        {
            var item = AddItem();
            item.Text = text;
            item.Control = control;
            return item;
        }

        /// <summary>
        /// The items take their rows as they come, so there is nothing to hold back.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class LayoutControlItem
    {
        private readonly LayoutControlGroup _group;
        private Control _control;

        internal LayoutControlItem(LayoutControlGroup group)
        {
            _group = group;
            Caption = new Label { AutoSize = true, Anchor = AnchorStyles.Left, Margin = new Padding(3, 6, 6, 3) };
            Row = -1;
        }

        public string Text
        {
            get { return Caption.Text; }
            set { Caption.Text = value; }
        }

        public string Name { get; set; }

        public object Tag { get; set; }

        public Control Control
        {
            get { return _control; }
            set
            {
                _control = value;
                if (_group.Owner != null)
                {
                    _group.Owner.Place(this);
                }
            }
        }

        internal Label Caption { get; private set; }

        internal int Row { get; set; }
    }

    public class OptionsCustomizationForm
    {
        /// <summary>
        /// Where the designer puts its customization window; no designer runs here.
        /// </summary>
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
    }
}

namespace DevExpress.XtraLayout.Utils
{
    public enum InsertType
    {
        Bottom
    }
}
