/*
 * Pairs a settable Windows Forms main window with a read-only window title.
 */
using System.Windows.Forms;
namespace JalvaDor.Controls {
    public interface IInteropWindow {
        Form MainWindow { get; set; }
        /// <summary>
        /// Window title.
        /// </summary>
        string Title { get; }
    }
}
