using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaDor.Controls
{
    /// <summary>
    /// Message box form with an additional option check box
    /// </summary>
    public class MessageBoxCheck : Form
    {
        private System.ComponentModel.IContainer components;
        private FlowLayoutPanel PanelButtons;
        /// <summary>
        /// Gets or sets Cancel button
        /// </summary>
        public Button ButtonCancel;
        /// <summary>
        /// Gets or sets No button
        /// </summary>
        public Button ButtonNo;
        /// <summary>
        /// Gets or sets Yes button
        /// </summary>
        public Button ButtonYes;
        /// <summary>
        /// Gets or sets Ok button
        /// </summary>
        public Button ButtonOk;
        private Panel PanelIcon;
        /// <summary>
        /// Gets or sets picture box
        /// </summary>
        public PictureBox SysIcon;
        /// <summary>
        /// Gets or sets message
        /// </summary>
        public Label Message;
        /// <summary>
        /// Gets or sets check box
        /// </summary>
        public CheckBox OptionCheck;

        /// <summary>
        /// Class constructor
        /// </summary>
        public MessageBoxCheck()
        {
            InitializeComponent();
            ApplyDialogFont();
        }

        /// <summary>
        /// Resize text in Message
        /// </summary>
        public void ResizeText()
        {
            Size size = Message.Size;
            Size preferredSize = TextRenderer.MeasureText(Message.Text, Message.Font);

            // Space kept between the measured text and the label edge, covering the label's left
            // padding of 7 and the border.
            int differenceBetweenTextAndMessage = 30;

            // if messages size enough width for whole text
            // just resize form
            if (preferredSize.Width + differenceBetweenTextAndMessage >= size.Width)
            {
                int widthIncrease = (preferredSize.Width - size.Width) + differenceBetweenTextAndMessage;

                Size size2 = base.Size;
                base.Size = new Size(size2.Width + widthIncrease, size2.Height);
            }
        }

        /// <summary>
        /// Create required buttons depending on MessageBoxButton
        /// </summary>
        /// <param name="buttons"><see cref="MessageBoxButtons"/></param>
        public void CreateButtons(MessageBoxButtons buttons)
        {
            // AcceptButton receives Enter and CancelButton receives Esc or the close box. Buttons
            // are hidden rather than removed, so the right-to-left button panel packs the visible
            // ones against the right edge.
            switch (buttons)
            {
                case MessageBoxButtons.YesNoCancel:
                    {
                        ButtonCancel.Visible = true;
                        ButtonOk.Visible = false;
                        ButtonYes.Visible = true;
                        ButtonNo.Visible = true;

                        base.CancelButton = ButtonCancel;
                        base.AcceptButton = ButtonYes;

                        break;
                    }
                case MessageBoxButtons.YesNo:
                    {
                        ButtonCancel.Visible = false;
                        ButtonOk.Visible = false;
                        ButtonYes.Visible = true;
                        ButtonNo.Visible = true;

                        // Without a Cancel button, Esc and the close box return No.
                        base.CancelButton = ButtonNo;
                        base.AcceptButton = ButtonYes;

                        break;
                    }
                case MessageBoxButtons.OKCancel:
                    {
                        ButtonCancel.Visible = true;
                        ButtonOk.Visible = true;
                        ButtonYes.Visible = false;
                        ButtonNo.Visible = false;

                        base.CancelButton = ButtonCancel;
                        base.AcceptButton = ButtonOk;

                        break;
                    }
                // This covers OK and every other MessageBoxButtons value, showing only OK.
                // CancelButton is not assigned here, so it stays null on a new form.
                default:
                    {
                        ButtonCancel.Visible = false;
                        ButtonOk.Visible = true;
                        ButtonYes.Visible = false;
                        ButtonNo.Visible = false;

                        base.AcceptButton = ButtonOk;

                        break;
                    }
            }
        }

        /// <summary>
        /// Create icon in accordance with MessageBoxIcon
        /// </summary>
        /// <param name="icon"><see cref="MessageBoxIcon"/></param>
        public void CreateIcon(MessageBoxIcon icon)
        {
            // Values with no case, such as None, leave image null, which hides the icon panel.
            // Hand, Stop, Warning and Asterisk share values with the listed members, so they match
            // those cases.
            Image image = null;

            switch (icon)
            {
                case MessageBoxIcon.Error:
                    image = SystemIcons.Error.ToBitmap();
                    break;
                case MessageBoxIcon.Question:
                    image = SystemIcons.Question.ToBitmap();
                    break;
                case MessageBoxIcon.Exclamation:
                    image = SystemIcons.Warning.ToBitmap();
                    break;
                case MessageBoxIcon.Information:
                    image = SystemIcons.Information.ToBitmap();
                    break;
            }

            // Hiding the docked icon panel lets the Fill-docked message take its width.
            PanelIcon.Visible = image is Bitmap;
            SysIcon.Visible = (Bitmap)image != null;

            SysIcon.Image = (Bitmap)image;
            SysIcon.Padding = new System.Windows.Forms.Padding(10, 10, 0, 0);
        }

        /// <summary>
        /// Create OptionCheck Element of MsgBoxCheck Form
        /// </summary>
        /// <param name="checkVisible">visible flag</param>
        /// <param name="checkValue">check value flag</param>
        /// <param name="checkText">text value</param>
        public void CreateOptionCheck(bool checkVisible, bool checkValue, string checkText)
        {
            OptionCheck.Visible = checkVisible;
            OptionCheck.Checked = checkValue;
            OptionCheck.Text = checkText;
        }

        /// <summary>
        /// Displays a message box in front of the specified object and with the 
        /// specified text, caption, buttons, icon, option check and option text.
        /// </summary>
        /// <param name="owner">is any window implementing 
        /// System.Windows.Forms.IWin32Window; owns (blocks user input in) this message box</param>
        /// <param name="text">is a string containing the message to be displayed</param>
        /// <param name="caption">is a string containing the title bar caption to 
        /// display</param>
        /// <param name="buttons">is one value from the System.Windows.Forms.MessageBoxButtons 
        /// values that specifies which buttons to display</param>
        /// <param name="icon">is one value from the System.Windows.Forms.MessageBoxIcon values
        /// that specifies which icon to display</param>
        /// <param name="checkVisible">visibility for check chox</param>
        /// <param name="checkValue">value for check box</param>
        /// <param name="checkText">check box text</param>
        /// <returns>One of the System.Windows.Forms.DialogResult values specifying 
        /// which message box button is clicked by the user</returns>
        public static System.Windows.Forms.DialogResult Show(System.Windows.Forms.IWin32Window owner, string text, string caption, MessageBoxButtons buttons,
            MessageBoxIcon icon, bool checkVisible, ref bool checkValue, string checkText)
        {

            // Message.Text must be set before ResizeText, which measures the current text with the
            // font set in the constructor.
            Form message = new MessageBoxCheck();
            (message as MessageBoxCheck).Text = caption;
            ((MessageBoxCheck)message).Message.Text = text;
            (message as MessageBoxCheck).ResizeText();
            (message as MessageBoxCheck).CreateButtons(buttons);
            (message as MessageBoxCheck).CreateIcon(icon);
            ((MessageBoxCheck)message).CreateOptionCheck(checkVisible, checkValue, checkText);

            DialogResult dialogResult = message.ShowDialog(owner);
            // Read after ShowDialog returns, while the form's controls still exist. When the check
            // box is hidden, this gives back the value passed in.
            checkValue = ((MessageBoxCheck)message).OptionCheck.Checked;

            return dialogResult;
        }

        /// <summary>
        /// Displays a message box with the specified text, caption, buttons, icon,
        /// option check and option text.
        /// </summary>
        /// <param name="text">is a string containing the message to be displayed</param>
        /// <param name="caption">is a string containing the title bar caption to 
        /// display</param>
        /// <param name="buttons">is one value from the MessageBoxButtons values that 
        /// specifies which buttons to display</param>
        /// <param name="icon">is one value from the MessageBoxIcon values that 
        /// specifies which icon to display</param>
        /// <param name="checkVisible">visibility for check box</param>
        /// <param name="checkValue">value for check box</param>
        /// <param name="checkText">check box text</param>
        /// <returns>One of the System.Windows.Forms.DialogResult values specifying 
        /// which message box button is clicked by the user</returns>
        public static System.Windows.Forms.DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool checkVisible, ref bool checkValue, string checkText)
        {
            // A null owner is passed on to ShowDialog, which then uses the currently active window
            // as owner.
            return Show(null, text, caption, buttons, icon, checkVisible, ref checkValue, checkText);
        }

        /// <summary>
        /// OnShown override. Focus on button
        /// </summary>
        /// <param name="e"><see cref="EventArgs"/></param>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Focus is set after the form is shown so that it holds. Without it, focus would go to
            // ButtonCancel, which has the lowest TabIndex, even where Yes or OK is the default
            // button.
            if (base.AcceptButton != null)
            {
                Button acceptButton = base.AcceptButton as Button;

                if (acceptButton is Button)
                {
                    acceptButton.Focus();
                }
            }
        }

        /// <summary>
        /// Applys required fonts
        /// </summary>
        private void ApplyDialogFont()
        {
            // This runs after InitializeComponent so it replaces the fixed 8.25-point designer
            // fonts with the system message box font. ResizeText measures with this font.
            Font font = SystemFonts.MessageBoxFont;

            ButtonNo.Font = font;
            ButtonYes.Font = font;
            ButtonCancel.Font = font;
            ButtonOk.Font = font;
            Message.Font = font;
            OptionCheck.Font = font;
            this.Font = font;
        }

        /// <summary>
        /// dispose method
        /// </summary>
        /// <param name="disposing">disposing value</param>
        protected override void Dispose(bool disposing)
        {
            // Dispose components only when the container was created.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Init components
        /// </summary>
        private void InitializeComponent()
        {
            this.PanelButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonNo = new System.Windows.Forms.Button();
            this.ButtonYes = new System.Windows.Forms.Button();
            this.ButtonOk = new System.Windows.Forms.Button();
            this.PanelIcon = new System.Windows.Forms.Panel();
            this.SysIcon = new System.Windows.Forms.PictureBox();
            this.Message = new System.Windows.Forms.Label();
            this.OptionCheck = new System.Windows.Forms.CheckBox();
            this.PanelButtons.SuspendLayout();
            this.PanelIcon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.SysIcon).BeginInit();
            this.SuspendLayout();
            this.PanelButtons.BackColor = System.Drawing.SystemColors.Control;
            this.PanelButtons.Controls.Add(this.ButtonCancel);
            this.PanelButtons.Controls.Add(this.ButtonNo);
            this.PanelButtons.Controls.Add(this.ButtonYes);
            this.PanelButtons.Controls.Add(this.ButtonOk);
            this.PanelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PanelButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.PanelButtons.Location = new System.Drawing.Point(0, 81);
            this.PanelButtons.Margin = new System.Windows.Forms.Padding(0);
            this.PanelButtons.Name = "panelButtons";
            this.PanelButtons.Padding = new System.Windows.Forms.Padding(4);
            this.PanelButtons.Size = new System.Drawing.Size(246, 40);
            this.PanelButtons.TabIndex = 0;
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.Name, 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.ButtonCancel.Location = new System.Drawing.Point(163, 10);
            this.ButtonCancel.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(72, 22);
            this.ButtonCancel.TabIndex = 0;
            this.ButtonCancel.Text = "ðmij=ÝrfÐªÀ";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.ButtonNo.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.Name, 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.ButtonNo.Location = new System.Drawing.Point(85, 10);
            this.ButtonNo.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.ButtonNo.Name = "ButtonNo";
            this.ButtonNo.Size = new System.Drawing.Size(72, 22);
            this.ButtonNo.TabIndex = 1;
            this.ButtonNo.Text = "zÐ¦Ô6Ó";
            this.ButtonNo.UseVisualStyleBackColor = true;
            this.ButtonYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.ButtonYes.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.Name, 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.ButtonYes.Location = new System.Drawing.Point(7, 10);
            this.ButtonYes.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.ButtonYes.Name = "ButtonYes";
            this.ButtonYes.Size = new System.Drawing.Size(72, 22);
            this.ButtonYes.TabIndex = 2;
            this.ButtonYes.Text = "÷cÍxÈ¶";
            this.ButtonYes.UseVisualStyleBackColor = true;
            this.ButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOk.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.Name, 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.ButtonOk.Location = new System.Drawing.Point(163, 41);
            this.ButtonOk.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.ButtonOk.Name = "ButtonOk";
            this.ButtonOk.Size = new System.Drawing.Size(72, 22);
            this.ButtonOk.TabIndex = 3;
            this.ButtonOk.Text = "¾¥Ê°|Ö";
            this.ButtonOk.UseVisualStyleBackColor = true;
            this.PanelIcon.Controls.Add(this.SysIcon);
            this.PanelIcon.Dock = System.Windows.Forms.DockStyle.Left;
            this.PanelIcon.Location = new System.Drawing.Point(0, 0);
            this.PanelIcon.Name = "panelIcon";
            this.PanelIcon.Size = new System.Drawing.Size(57, 81);
            this.PanelIcon.TabIndex = 8;
            this.SysIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.SysIcon.Location = new System.Drawing.Point(14, 5);
            this.SysIcon.Name = "sysIcon";
            this.SysIcon.Size = new System.Drawing.Size(42, 42);
            this.SysIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.SysIcon.TabStop = false;
            this.Message.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Message.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.Name, 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.Message.Location = new System.Drawing.Point(57, 0);
            this.Message.Name = "Message";
            this.Message.Padding = new System.Windows.Forms.Padding(7, 0, 0, 0);
            this.Message.Size = new System.Drawing.Size(189, 59);
            this.Message.TabIndex = 12;
            this.Message.Text = "Message";
            this.Message.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.OptionCheck.AutoSize = true;
            this.OptionCheck.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.OptionCheck.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.Name, 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.OptionCheck.Location = new System.Drawing.Point(57, 59);
            this.OptionCheck.Name = "OptionCheck";
            this.OptionCheck.Padding = new System.Windows.Forms.Padding(10, 0, 3, 5);
            this.OptionCheck.Size = new System.Drawing.Size(189, 22);
            this.OptionCheck.TabIndex = 11;
            this.OptionCheck.Text = "checkBox1";
            this.OptionCheck.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.OptionCheck.UseVisualStyleBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(246, 121);
            this.Controls.Add(this.Message);
            this.Controls.Add(this.OptionCheck);
            this.Controls.Add(this.PanelIcon);
            this.Controls.Add(this.PanelButtons);
            this.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.Name, 8.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageBoxCheck";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.PanelButtons.ResumeLayout(false);
            this.PanelIcon.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.SysIcon).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
