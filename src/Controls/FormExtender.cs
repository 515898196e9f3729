using System.Resources;
using System.Windows.Forms;
using JalvaDor.Framework;

namespace JalvaDor.Controls
{
    public static partial class FormExtender
    {
        /// <summary>
        /// Apply a resource culture to the form.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="resource"></param>
        public static void ApplyResources(this Control control, ResourceManager resource)
        {
            // A null control is ignored so the recursion over child controls can stop quietly.
            if (control == null)
                return;

            // The current text is the resource key; a missing or empty entry replaces the caption
            // with an empty string.
            control.Text = resource.GetStringValid(control.Text);
            foreach (Control current in control.Controls)
            {
                current.ApplyResources(resource);
            }

            MenuStrip menu = control as MenuStrip;
            if (menu != null)
            {
                menu.Text = resource.GetStringValid(menu.Text);
                ApplyResources(menu.Items, resource);
                // A MenuStrip returns here, so its own ContextMenuStrip is not translated.
                return;
            }

            if (control.ContextMenuStrip != null)
            {
                control.ContextMenuStrip.Text = resource.GetStringValid(control.ContextMenuStrip.Text);
                ApplyResources(control.ContextMenuStrip.Items, resource);
            }
        }

        /// <summary>
        /// Apply a resource culture to the menu items and their drop-down items.
        /// </summary>
        public static void ApplyResources(ToolStripItemCollection items, ResourceManager resource)
        {
            foreach (ToolStripItem item in items)
            {
                item.Text = resource.GetStringValid(item.Text);
                var dropDown = item as ToolStripDropDownItem;
                if (dropDown != null)
                {
                    ApplyResources(dropDown.DropDownItems, resource);
                }
            }
        }

        /// <summary>
        /// Closes the dialog's window from its normal state, so that its closing sees its normal
        /// position and size.
        /// </summary>
        public static void NormalPosition(this Form form)
        {
            form.WindowState = FormWindowState.Normal;
            form.Close();
        }

        /// <summary>
        /// Get a valid resource string name
        /// </summary>
        /// <param name="resource">Resource manager data dictionary</param>
        /// <param name="name">Validate this name for resource</param>
        /// <returns>string</returns>
        public static string GetStringValid(this ResourceManager resource, string name)
        {
            // Make sure we never insert the name of the form in the text box.
            string val;
            // GetString returns null for an unknown key; the next line turns that into an empty
            // string so the key itself never shows as text.
            val = resource.GetString(name) as string;
            val = (string.IsNullOrEmpty(val)) ? string.Empty : val;
            
            return val;
        }
    }
}
