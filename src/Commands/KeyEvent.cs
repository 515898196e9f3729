using System.Windows.Input;

namespace JalvaDor.Commands
{
    /// <summary>
    /// A key pressed with the modifiers held at the time, as command gestures match it.
    /// </summary>
    public class KeyEvent
    {
        public KeyEvent(Key keyCode, ModifierKeys modifiers)
        {
            KeyCode = keyCode;
            Modifiers = modifiers;
        }

        public Key KeyCode { get; private set; }

        public ModifierKeys Modifiers { get; private set; }
    }
}
