/*
 * Holds the saved settings of a channel line study. Position, bar reference, band price and left
 * extension are forwarded to a private engine object. The central-line and right-extension flags
 * are kept in fields on the channel itself.
 */
using System.Windows;
using JalvaDor.Framework.Converter;
using System.Windows.Controls;

namespace JalvaDor.Serialization.DataObjects.LineStudies
{
    public class Channel : LineStudy, IPosition, IChannel
    {
        /// <summary>
        /// Created together with the instance, so the forwarded properties always find an engine.
        /// It is the only storage for the values they expose.
        /// </summary>
        private ReverseVisibilityConverter.ChannelEngine engine = new ReverseVisibilityConverter.ChannelEngine();

        public BasePosition EnginePosition
        {
            // The explicit cast means engine.Position must hold a BasePosition or null, otherwise
            // reading this property throws InvalidCastException.
            get { return ((BasePosition)engine.Position); }
            set {engine.Position = value; }
        }

        public BarReference BarReference
        {
            get { return engine.BarReference; }
            set { engine.BarReference = value; }
        }

        public double BandPrice
        {
            get { return engine.BandPrice; }
            set { engine.BandPrice = value; }
        }

        private bool _hasCentralLine;

        public bool HasCentralLine
        {
            get { return _hasCentralLine; }
            set { _hasCentralLine = value; }
        }

        public bool ExtendLeft
        {
            get { return engine.ExtendLeft; }
            set { engine.ExtendLeft = value; }
        }

        private bool _extendRight;

        public bool ExtendRight
        {
            get { return _extendRight; }
            set { _extendRight = value; }
        }

        public Channel()
        {
            // NaN marks the band price as not yet set, and the setter writes it through to the
            // engine.
            BandPrice = double.NaN;
        }

        /// <summary>
        /// The start and end prices of a proportional channel as multiples of the series close.
        /// </summary>
        public class ProportionalFactors
        {
            public double FactorY1;

            public double FactorY2;
        }
    }
}
