/*
 * Declares a class-level attribute that tags a type with a keyboard shortcut. Whichever
 * constructor is used builds a CustomKeyGesture from its arguments, and the key, modifiers and
 * display text are exposed as read-only properties that pass through to it.
 */
using System;
using System.Windows.Input;
using JalvaDor.Commands;

namespace JalvaDor
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ShortCutAttribute : Attribute
    {
        /// <summary>
        /// Every constructor assigns this, so the getters never read a null gesture.
        /// </summary>
        private CustomKeyGesture _shortCut;

        public Key Key
        {
            get
            {
                return this._shortCut.Key;
            }
        }

        public string DisplayString
        {
            get
            {
                return this._shortCut.DisplayString;
            }
        }

        public ModifierKeys Modifiers
        {
            get
            {
                return this._shortCut.Modifiers;
            }
        }

        /// <summary>
        /// With no arguments, the key, modifiers and display text are whatever CustomKeyGesture's
        /// parameterless constructor sets.
        /// </summary>
        public ShortCutAttribute()
        {
            this._shortCut = new CustomKeyGesture();
        }

        public ShortCutAttribute(Key key)
        {
            this._shortCut = new CustomKeyGesture(key);
        }

        public ShortCutAttribute(Key key, ModifierKeys modifiers)
        {
            this._shortCut = new CustomKeyGesture(key, modifiers);
        }

        public ShortCutAttribute(Key key, ModifierKeys modifiers, string displayText)
        {
            this._shortCut = new CustomKeyGesture(key, modifiers, displayText);
        }

        /// <summary>
        /// Holds references to a ScaleConfig, a component container, a list box and two buttons. It
        /// has no behaviour, and its fields stay null until something assigns them.
        /// </summary>
        internal sealed class ScaleConfigControls
        {
            internal ScaleConfig Config;

            internal System.ComponentModel.IContainer Components;

            internal global::System.Windows.Forms.ListBox ScalesList;

            internal global::System.Windows.Forms.Button FirstButton;

            internal global::System.Windows.Forms.Button SecondButton;

            internal ScaleConfigControls()
            {
            }
        }
    }
}
