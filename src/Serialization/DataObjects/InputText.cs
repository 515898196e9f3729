/*
 * Holds the serializable state of a text drawing. It has the same font, size, color and text as
 * InputSymbol, plus bold, italic and underline flags whose names match the dependency properties
 * of SinglePointText.
 */
using System;

using JalvaDor.Serialization.DataObjects;

namespace JalvaDor.Serialization.DataObjects
{
    /// <summary>
    /// Represents an object for serializing TextObjecs
    /// </summary>
    [Serializable]
    public class InputText : SinglePointBase
    {
        #region Fields
        private string _fontFamily;
        private float _size;
        private string _foreColor;
        /// <summary>
        /// The three style flags default to false, the same default that the matching dependency
        /// properties in SinglePointText register.
        /// </summary>
        private bool _isBold;
        private bool _isItalic;
        private bool _isUnderline;
        private string _text;
        #endregion

        #region Properties
        public string FontFamily
        {
            get => _fontFamily;
            set => _fontFamily = value;
        }

        public float Size
        {
            get => _size;
            set => _size = value;
        }

        public string ForeColor
        {
            get => _foreColor;
            set => _foreColor = value;
        }

        public bool IsBold
        {
            get => _isBold;
            set => _isBold = value;
        }

        public bool IsItalic
        {
            get => _isItalic;
            set => _isItalic = value;
        }

        public bool IsUnderline
        {
            get => _isUnderline;
            set => _isUnderline = value;
        }

        public string Text
        {
            // The setter stores null as given, whereas SinglePointText.Text replaces null with an
            // empty string.
            get => _text;
            set => _text = value;
        }
        #endregion
    }
}
