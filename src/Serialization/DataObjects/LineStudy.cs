using System;

namespace JalvaDor.Serialization.DataObjects
{
    /// <summary>
    /// Defines the LineStudy object used in serialization
    /// </summary>
    [Serializable]
    public class LineStudy : ICloneable
    {
        #region Fields

        private string key;
        private StudyType type;
        private string stroke;
        /// <summary>
        /// Thickness and pattern have no defaults here, so a plain study starts at zero thickness
        /// and the first pattern value.
        /// </summary>
        private double strokeThickness;
        private LinePattern strokeType;
        private int panelIndex;
        private ChartPoint startPoint;
        private ChartPoint endPoint;
        private bool isCustomizedColor;
        private bool isLocked;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public LineStudy()
        {
            // Both anchors start as fresh points so a new study is never missing its start or end.
            StartPoint = new ChartPoint();
            EndPoint = new ChartPoint();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the key
        /// </summary>
        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        /// <summary>
        /// Gets or sets the study type
        /// </summary>
        public StudyType Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Gets or sets the line color
        /// </summary>
        public string Stroke
        {
            get { return stroke; }
            set { stroke = value; }
        }

        /// <summary>
        /// Gets or sets the stroke thickness
        /// </summary>
        public double StrokeThickness
        {
            get { return strokeThickness; }
            set { strokeThickness = value; }
        }

        /// <summary>
        /// Gets or sets the stroke type
        /// </summary>
        public LinePattern StrokeType
        {
            get { return strokeType; }
            set { strokeType = value; }
        }

        /// <summary>
        /// Gets or sets the panel index
        /// </summary>
        public int PanelIndex
        {
            get { return panelIndex; }
            set { panelIndex = value; }
        }

        /// <summary>
        /// Gets or sets the start point
        /// </summary>
        public ChartPoint StartPoint
        {
            get { return startPoint; }
            set { startPoint = value; }
        }

        /// <summary>
        /// Gets or sets the end point
        /// </summary>
        public ChartPoint EndPoint
        {
            get { return endPoint; }
            set { endPoint = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether if the color has been changed by the user
        /// </summary>
        public bool IsCustomizedColor
        {
            get { return isCustomizedColor; }
            set { isCustomizedColor = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the LineStudy is locked for editing
        /// </summary>
        public bool IsLocked
        {
            get { return isLocked; }
            set { isLocked = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Object cloning
        /// </summary>
        /// <returns>The clone object</returns>
        public virtual object Clone()
        {
            // MemberwiseClone keeps the runtime type, so derived studies come back as their own
            // type and their overrides can cast the result.
            var clone = MemberwiseClone() as LineStudy;

            // The points are reference types, so each is cloned; otherwise moving an anchor on the
            // copy would move the original.
            if (StartPoint != null)
            {
                clone.StartPoint = StartPoint.Clone() as ChartPoint;
            }
            else
            {
                // A null point stays null in the copy instead of failing on Clone.
                clone.StartPoint = null;
            }

            if (EndPoint != null)
            {
                clone.EndPoint = EndPoint.Clone() as ChartPoint;
            }
            else
            {
                clone.EndPoint = null;
            }

            return clone;
        }

        #endregion
    }
}
