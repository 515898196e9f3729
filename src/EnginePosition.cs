using JalvaDor.LineStudies;

namespace JalvaDor
{
    /// <summary>
    /// Representation of an Engine Point
    /// </summary>
    public class EnginePosition : BasePosition
    {
        private BarReference _barReference;
        private BasePosition _position;

        /// <summary>
        /// Begins in Normal mode, keeping _barReference and the delegate in step from the start.
        /// </summary>
        public EnginePosition(LineStudy lineStudy)
            : base(lineStudy)
        {
            _barReference = BarReference.Normal;
            _position = new NormalPosition(_lineStudy);
        }

        /// <summary>
        /// Define if the point position is should be based on bar intervals
        /// </summary>
        public BarReference BarReference
        {
            get { return _barReference; }
            set
            {
                // Choosing the current mode again keeps the existing position object instead of
                // replacing it.
                if (_barReference == value)
                {
                    return;
                }
                // A value outside the three known modes keeps the old position object but still
                // updates _barReference, so the two can drift apart.
                switch (value)
                {
                    case BarReference.Normal:
                        // Every switch builds a new position object for the same line study,
                        // dropping any state the previous one held.
                        _position = new NormalPosition(_lineStudy);
                        break;
                    case BarReference.Proportional:
                        _position = new ProportionalPosition(_lineStudy);
                        break;
                    case BarReference.Magnetic:
                        _position = new MagneticPosition(_lineStudy);
                        break;
                }
                _barReference = value;
            }
        }

        /// <summary>
        /// Move engine points
        /// </summary>
        public override void Move()
        {
            _position.Move();
        }

        /// <summary>
        /// Resize engine points
        /// </summary>
        public override void Resize()
        {
            _position.Resize();
        }

        /// <summary>
        /// Update engine points
        /// </summary>
        public override void Update()
        {
            _position.Update();
        }

        /// <summary>
        /// Serialize current object into an XML file.
        /// </summary>
        /// <param name="serialized">The serialized data of the object before deserialization</param>
        public override Serialization.DataObjects.LineStudy Serialize(Serialization.DataObjects.LineStudy serialized = null)
        {
            // Saving and loading go to whichever mode is active at the time, so the mode must be
            // set before Deserialize to read the right data.
            return _position.Serialize(serialized);
        }

        /// <summary>
        /// Deserialize a Line Study from an XML file.
        /// </summary>
        /// <param name="source">XML data.</param>
        public override void Deserialize(Serialization.DataObjects.LineStudy source)
        {
            _position.Deserialize(source);
        }
    }
}
