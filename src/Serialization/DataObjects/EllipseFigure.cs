/*
 * Serializable ellipse record: beyond LineStudy it holds a child fill and opacity plus a position
 * and a bar reference, all in plain get/set storage with no validation.
 */
using System;

namespace JalvaDor.Serialization.DataObjects
{
    [Serializable]
    public class EllipseFigure : LineStudy, IFigure, IPosition
    {
        private double _opacityChild;
        public double OpacityChild
        {
            get { return _opacityChild; }
            set { _opacityChild = value; }
        }

        /// <summary>
        /// The fill is held as a string rather than a brush object, and stays null until assigned.
        /// </summary>
        private string _fillChild;
        public string FillChild
        {
            get { return _fillChild; }
            set { _fillChild = value; }
        }

        private BasePosition _position;
        public BasePosition EnginePosition
        {
            get { return _position; }
            set { _position = value; }
        }
        private BarReference _barReference;
        public BarReference BarReference
        {
            get { return _barReference; }
            set { _barReference = value; }
        }

    }
}
