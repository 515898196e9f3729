using System.Collections.Generic;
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
        /// Ctrl+0..9 apply templates. Several commands share a key: a command with a condition of its
        /// own that holds (Ctrl+C: copy the selected drawing) runs alone; else each whose CanExecute
        /// holds runs, in the order registered (Esc: each cancel does its part, a no-op where its tool
        /// is off).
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
            var commands = ChartCommands.Commands.Where(c => c.KeyGestures.Any(g => g.Matches(keyEvent)) && c.CanExecute(null, this)).ToList();
            var own = commands.FirstOrDefault(c => c.GetType().GetMethod(nameof(CustomCommand.CanExecute), new[] { typeof(object) }).DeclaringType != typeof(CustomCommand));
            foreach (var command in own != null ? new List<CustomCommand> { own } : commands)
            {
                command.Execute(null, this);
            }

            e.Handled = commands.Count > 0;
        }
    }
}
