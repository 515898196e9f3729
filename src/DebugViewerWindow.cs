using System;
using System.Windows.Forms;

namespace JalvaDor
{
    /// <summary>
    /// The window <see cref="DebugViewer"/> prints to: a read-only text of the messages, one a line.
    /// </summary>
    public class DebugViewerWindow : Form
    {
        private readonly TextBox _text;

        public DebugViewerWindow()
        {
            Text = "DebugViewer";
            _text = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };
            Controls.Add(_text);
        }

        public void Write(string message, params object[] args)
        {
            _text.AppendText((args.Length == 0 ? message : string.Format(message, args)) + Environment.NewLine);
        }

        public void Clear()
        {
            _text.Clear();
        }
    }
}
