/*
 * Base Windows Forms user control that localizes its text on load, handing
 * CultureResource.ResourceManager to ApplyResources for the control and its children. OnLoad
 * raises Load only outside design mode, so the designer skips the lookup.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;

namespace JalvaDor.Controls
{
    /// <summary>
    /// Base class for the control windows GUI.
    /// </summary>
    public class BaseUserControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        public BaseUserControl()
        {
            this.InitializeComponent();
            // Removing first keeps the handler attached only once.
            this.Load -= OnBaseUserControlLoad;
            this.Load += OnBaseUserControlLoad;
        }

        private void OnBaseUserControlLoad(object sender, EventArgs e)
        {
            // Each text is used as its own resource key, so an unknown key blanks that text.
            this.ApplyResources(CultureResource.ResourceManager);
        }

        protected override void OnLoad(EventArgs e)
        {
            if (!this.DesignMode)
            {
                base.OnLoad(e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
