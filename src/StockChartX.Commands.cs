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
        /// Ctrl+0..9 apply templates. Several commands share a key: of those whose CanExecute holds,
        /// one with a condition of its own (Ctrl+C: copy the selected drawing) goes before the others,
        /// and among equals the last registered runs, as WPF's class input bindings take their last
        /// match (Esc: undo zoom, which cancels the bad tick, the variometer and the ruler itself).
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
            var command = ChartCommands.Commands
                .Where(c => c.KeyGestures.Any(g => g.Matches(keyEvent)) && c.CanExecute(null, this))
                .Reverse()
                .OrderBy(c => c.GetType().GetMethod(nameof(CustomCommand.CanExecute), new[] { typeof(object) }).DeclaringType == typeof(CustomCommand))
                .FirstOrDefault();
            if (command != null)
            {
                command.Execute(null, this);
                e.Handled = true;
            }
        }
    }
}
