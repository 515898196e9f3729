using System;
using System.Windows.Input;

namespace JalvaDor.Serialization.DataObjects
{
    /// <summary>
    /// TemplateShortCut Object, holds name & shortcut key of a Template
    /// </summary>
    [Serializable]
    public class TemplateShortCut : ICloneable
    {
        /// <summary>
        /// Gets or sets the Name of the Template
        /// </summary>
        /// <value>The Name of the Template</value>
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets the ShortCut Key of the Template
        /// </summary>
        /// <value>The ShortCut Key of the Template</value>
        private Template.ShortCutEnum _shortCut;
        public Template.ShortCutEnum ShortCut
        {
            get { return _shortCut; }
            set { _shortCut = value; }
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public TemplateShortCut()
        {
            // A new shortcut starts with an empty name and no key, never null.
            Name = string.Empty;
            ShortCut = Template.ShortCutEnum.None;
        }

        /// <summary>
        /// Clone method, copy instance of Class
        /// </summary>
        /// <returns>Returns same Object as its Current Object</returns>
        public object Clone()
        {
            // A shallow copy is enough because both fields are a string and an enum, so the copy
            // shares nothing that can change.
            return MemberwiseClone();
        }

    }
}
