using System;
using System.Xml.Serialization;
using JalvaDor.LineStudies;
using JalvaDor.Serialization;

namespace JalvaDor
{
    /// <summary>
    /// Represents the position of a given line study point
    /// </summary>
    [XmlRootAttribute(Namespace = "JalvaDor.BasePosition")]
    public abstract partial class BasePosition : ISerializer<Serialization.DataObjects.LineStudy>
    {
        /// <summary>
        /// Marked non-CLS-compliant because the protected field's name starts with an underscore.
        /// </summary>
        [CLSCompliant(false)]
        protected LineStudy _lineStudy;
        /// <summary>
        /// Internal flag that no code here reads or writes.
        /// </summary>
        internal bool _hasPendingMessage;

        #region METHODS
        public BasePosition(LineStudy lineStudy)
        {
            _lineStudy = lineStudy;
        }

        //when the points moves using dragdrop with a line study
        public abstract void Move();

        //when the points is being resized, stretched
        public abstract void Resize();

        public abstract void Update();

        #region ISerializer Members

        /// <summary>
        /// By default a position adds nothing and returns the given object, which may be null.
        /// </summary>
        public virtual Serialization.DataObjects.LineStudy Serialize(Serialization.DataObjects.LineStudy serialized = null)
        {
            return serialized;
        }

        public virtual void Deserialize(Serialization.DataObjects.LineStudy source)
        {
          
        }

        #endregion ISerializer Members

        #endregion METHODS
    }
}
