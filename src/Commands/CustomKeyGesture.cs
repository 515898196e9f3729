/*
 * Describes a keyboard shortcut as a key plus modifier flags with display text, and checks whether
 * a KeyEvent matches it exactly. The shorter constructors chain to the full one, defaulting
 * modifiers to None and display text to empty, and a shared Empty gesture stands for having no key
 * at all.
 */
using System.Windows.Input;

namespace JalvaDor.Commands
{
    public class CustomKeyGesture
    {
        #region static members
        private static CustomKeyGesture _empty;
        #endregion

        #region private members
        private Key _key;
        private string _displayString;
        private ModifierKeys _modifiers;
        #endregion

        #region properties

        /// <summary>
        /// Returns the same lazily built gesture on each call (Key.None, no modifiers, empty text),
        /// so changing its settable properties changes it for every caller.
        /// </summary>
        public static CustomKeyGesture Empty
        {
            get
            {
                if (null == _empty)
                {
                    _empty = new CustomKeyGesture();
                }

                return _empty;
            }
        }

        public string DisplayString
        {
            get
            {
                return _displayString;
            }
            set
            {
                _displayString = value;
            }
        }

        public Key Key
        {
            get
            {
                return _key;
            }
            set
            {
                _key = value;
            }
        }

        public ModifierKeys Modifiers
        {
            get
            {
                return _modifiers;
            }
            set
            {
                _modifiers = value;
            }
        }
        #endregion
        #region constructor

        public CustomKeyGesture() : this(Key.None, ModifierKeys.None, string.Empty) { }

        public CustomKeyGesture(Key key) : this(key, ModifierKeys.None, string.Empty) { }


        public CustomKeyGesture(Key key, ModifierKeys modifiers) : this(key, modifiers, string.Empty) { }

        public CustomKeyGesture(Key key, ModifierKeys modifiers, string displayString)
        {
            DisplayString = string.Empty;

            _key = key;
            Modifiers = modifiers;
            DisplayString = displayString;
        }

        #endregion

        /// <summary>
        /// Both the key and the whole modifier set must be equal: a Ctrl+S gesture fails for
        /// Ctrl+Shift+S because the flags differ, and a gesture without modifiers fails while any
        /// modifier is held.
        /// </summary>
        public bool Matches(KeyEvent keyEvent)
        {
            if (Key != keyEvent.KeyCode)
            {
                return false;
            }
            else
            {
                return Modifiers == keyEvent.Modifiers;
            }
        }
    }
}
