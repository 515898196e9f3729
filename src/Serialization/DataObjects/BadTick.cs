/*
 * Serializable holder for a name, phone, email and a ShowInstruction flag that can be copied
 * through ICloneable. The constructor starts the three strings empty rather than null and turns
 * ShowInstruction on. Clone makes a shallow memberwise copy that shares the string references, and
 * because strings are immutable, later assignments on one copy do not affect the other.
 */
using System;
using System.Xml.Serialization;

namespace JalvaDor.Serialization.DataObjects
{
    [Serializable]
    public class BadTick : ICloneable
    {
        #region Methods

        #region Public Methods

        /// <summary>
        /// Cloning BadTick instance
        /// </summary>
        /// <returns>object</returns>
       public object Clone()
       {
            return this.MemberwiseClone();
       }

        #endregion

        #endregion
        #region Constructors

        public BadTick()
        {
            Name = string.Empty;
            Phone = string.Empty;
            Email = string.Empty;
            ShowInstruction = true;
        }

        #endregion

        #region Fields

        private string name;
        private string phone;
        private string email;
        private bool showInstruction;

        #endregion

        #region Properties

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Phone
        {
            get { return phone; }
            set { phone = value; }
        }

        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        public bool ShowInstruction
        {
            get { return showInstruction; }
            set { showInstruction = value; }
        }

        #endregion

    }
}
