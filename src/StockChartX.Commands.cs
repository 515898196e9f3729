using System.Linq;
using System.Windows;
using System.Windows.Input;
using JalvaDor.Commands;

namespace JalvaDor
{
    /// <summary>
    /// The chart's commands (JalvaDor.Commands), created once and bound to the chart class: the chart
    /// takes the keyboard focus when pressed and runs the command a key press is a gesture of.
    /// </summary>
    public partial class StockChartX
    {
        static StockChartX()
        {
            FocusableProperty.OverrideMetadata(typeof(StockChartX), new FrameworkPropertyMetadata(true));
            ChartCommands.CreateInstances();
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);
            Focus();
        }

        /// <summary>
        /// Ctrl+0..9 apply templates; several commands share a key: the first registered whose
        /// CanExecute holds runs.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (TemplateKeyDown(e))
            {
                e.Handled = true;
                return;
            }

            var keyEvent = new KeyEvent(e.Key, Keyboard.Modifiers);
            var command = ChartCommands.Commands.FirstOrDefault(c => c.KeyGestures.Any(g => g.Matches(keyEvent)) && c.CanExecute(null, this));
            if (command != null)
            {
                command.Execute(null, this);
                e.Handled = true;
            }
        }
    }
}
