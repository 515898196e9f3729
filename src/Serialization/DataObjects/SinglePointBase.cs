/*
 * Stores the saved state of a single-point line study: whether its date and price are shown, the
 * bar it refers to and its position. Each value sits in a plain backing field with no checks or
 * side effects.
 */
using System;
using System.Windows;
using JalvaDor.Framework.Converter;
using System.Windows.Controls;
using JalvaDor.Serialization.DataObjects.LineStudies;

namespace JalvaDor.Serialization.DataObjects
{
    /// <summary>
    /// Marks the type for serializers that honour this attribute, which then store its private
    /// fields.
    /// </summary>
    [Serializable]
    public class SinglePointBase : LineStudy, IPosition, ISinglePoint
    {
        private bool _dateVisible;

        public bool DateVisible
        {
            get { return _dateVisible; }
            set { _dateVisible = value; }
        }

        private bool _priceVisible;

        public bool PriceVisible
        {
            get { return _priceVisible; }
            set { _priceVisible = value; }
        }

        private BarReference _barReference;

        public BarReference BarReference
        {
            get { return this._barReference; }
            set
            {
                this._barReference = value;
            }
        }

        private BasePosition _position;

        public BasePosition EnginePosition
        {
            get
            {
                return _position;
            }

            set
            {
                _position = value;
            }
        }
    }
}
