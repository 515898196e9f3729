/*
 * Holds the serializable state of a symbol drawing: font family, size, color and text, added to
 * the single-point data from SinglePointBase. Each property reads and writes its own private field
 * without checks, so a null text stays null.
 */
using System;

using JalvaDor.Serialization.DataObjects;

namespace JalvaDor.Serialization.DataObjects
{
    /// <summary>
    /// Represents an object for serializing symbol objects
    /// </summary>
    [Serializable]
    public class InputSymbol : SinglePointBase
    {
        #region Fields
        private string _fontFamily;
        private float _size;
        /// <summary>
        /// The color and the font family are stored as strings rather than as WPF types.
        /// </summary>
        private string _foreColor;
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

        public string Text
        {
            get => _text;
            set => _text = value;
        }

        #endregion
    }
}
