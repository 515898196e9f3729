/*
 * Base window whose Load handler passes the form and CultureResource.ResourceManager to
 * FormExtender.ApplyResources, and which can move itself onto the primary screen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaDor.Controls
{
	public class BaseForm : Form
	{
		private IContainer components;

		internal InstrumentConfigControl _configControl;

		internal string _negativeSign;

		internal List<double> _listValues;

		internal Label labelDescription;

		internal TextBox textBoxValue;

		internal Button buttonOK;

		public BaseForm()
		{
			InitializeComponent();
			base.Load += delegate
			{
				FormExtender.ApplyResources(this, CultureResource.ResourceManager);
			};
		}

		/// <summary>
		/// Only the top-left corner is tested, so a form partly off-screen stays put; with no match
		/// it jumps to the primary working area's origin.
		/// </summary>
		protected void ResetWindowLocation()
		{
			Screen[] allScreens = Screen.AllScreens;
			foreach (Screen screen in allScreens)
			{
				if (screen.Bounds.Contains(base.Location))
				{
					return;
				}
			}
			base.Location = Screen.PrimaryScreen.WorkingArea.Location;
		}

		protected override void OnLoad(EventArgs e)
		{
			// Skipping base.OnLoad in the designer also keeps the constructor's Load handler from
			// running there.
			if (!base.DesignMode)
			{
				base.OnLoad(e);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			base.AutoScaleMode = AutoScaleMode.Font;
			this.Text = "BaseForm";
		}
	}
}
