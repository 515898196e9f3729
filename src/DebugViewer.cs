/*
 * Opens one shared debug window on the first Print and forwards formatted messages to it. Once the
 * user closes that window, a static flag turns every later Print into a no-op, so the window is
 * never reopened.
 */
using System.Windows.Forms;

namespace JalvaDor
{
    public class DebugViewer
    {
        private static DebugViewerWindow _debugViewer;
        private static bool _debugViewerClosed;

        static DebugViewer()
        {
            _debugViewerClosed = false;
        }

        public static void Print(string message, params object[] args)
        {
            if (_debugViewerClosed)
            {
                return;
            }
            
            if (_debugViewer == null)
            {
                _debugViewer = new DebugViewerWindow();

                _debugViewer.FormClosing += (s, e) => { _debugViewerClosed = true; };

                _debugViewer.Show();
            }

            if (_debugViewer != null)
            {
                _debugViewer.Write(message, args);
            }
        }

        /// <summary>
        /// Clear never creates the window; before the first Print it does nothing.
        /// </summary>
        public static void Clear()
        {
            if (_debugViewer != null)
            {
                _debugViewer.Clear();
            }
        }
    }
}
