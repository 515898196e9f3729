using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using JalvaDor.Commands;
using JalvaDor.Factory;
using JalvaDor.PaintObjects;
using JalvaDor.Serialization.DataObjects;
using JalvaDor.Controls;
using JalvaDor.Extensions;
using JalvaDor.Framework;

namespace JalvaDor.LineStudies
{
    /// <summary>
    /// Represents the input text 
    /// </summary>
    public class InputText : SinglePointBase<SinglePointText, Serialization.DataObjects.InputText>, IInput
    {
        #region PROPERTIES

        #region CONSTANTS

        public const string FontFamilyProperty = "FontFamily";
        public const string FontSizeProperty = "FontSize";
        public const string ForeColorProperty = "ForeColor";
        public const string TextProperty = "Text";
        public const string IsBoldProperty = "IsBold";
        public const string IsItalicProperty = "IsItalic";
        public const string IsUnderlineProperty = "IsUnderline";

        #endregion       

        #region DEFAULT VALUES

        /// <summary>
        /// Gets the default color.
        /// </summary>
        ///
        /// <value>
        /// The default color.
        /// </value>
        ///
        /// <seealso cref="P:JalvaDor.LineStudies.BasePoint.DefaultColor"/>
        public override Brush DefaultColor
        {
            get { return ResourceColorScheme.Get(ResourceColorScheme.ColorKey.Texts); }
        }

        #endregion DEFAULT VALUES

        #region FONT RELATED PROPERTIES

        /// <summary>
        /// FontSize is stored here rather than on the text shape, and it starts at zero until
        /// defaults or saved settings assign a size.
        /// </summary>
        private float _fontSize = 0F;

        /// <summary>
        /// Created in the constructor, so the wrapper properties that forward to it can be used
        /// once construction is done.
        /// </summary>
        private SinglePointText _singlePointText;

        /// <summary>
        /// Gets or sets the type of the font.
        /// </summary>
        /// <value>
        /// The type of the font.
        /// </value>
        public FontFamily FontFamily
        {
            get { return _singlePointText.FontFamily; }
            set
            {
                // The value is already a FontFamily, so this cast passes it through unchanged,
                // null included.
                _singlePointText.FontFamily = value;
                OnPropertyChanged(FontFamilyProperty);
            }
        }

        /// <summary>
        /// Gets or sets the size of the font.
        /// </summary>
        /// <value>
        /// The size of the font.
        /// </value>
        public float FontSize
        {
            get { return _fontSize; }
            set
            {
                _fontSize = value;
                OnPropertyChanged(FontSizeProperty);
            }
        }

        /// <summary>
        /// Gets or sets the color of the font.
        /// </summary>
        /// <value>
        /// The color of the font.
        /// </value>
        public Brush ForeColor
        {
            get { return _singlePointText.ForeColor; }
            set
            {
                _singlePointText.ForeColor = value;
                OnPropertyChanged(ForeColorProperty);
            }
        }

        /// <summary>
        /// Bold and underline are kept on this object, while italic, text, family and colour live
        /// on the text shape.
        /// </summary>
        private Boolean _isBold = false;

        /// <summary>
        /// Gets or sets a value indicating whether the font is bold.
        /// </summary>
        /// <value>
        /// true if this object is bold, false if not.
        /// </value>
        public bool IsBold
        {
            get { return _isBold; }
            set
            {
                _isBold = value;
                OnPropertyChanged(IsBoldProperty);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the font is italic.
        /// </summary>
        /// <value>
        /// true if this object is italic, false if not.
        /// </value>
        public bool IsItalic
        {
            get { return _singlePointText.IsItalic; }
            set
            {
                _singlePointText.IsItalic = value;
                OnPropertyChanged(IsItalicProperty);
            }
        }

        private Boolean _isUnderline = false;

        /// <summary>
        /// Gets or sets a value indicating whether the font is under line.
        /// </summary>
        /// <value>
        /// true if this object is underline, false if not.
        /// </value>
        public bool IsUnderline
        {
            get { return _isUnderline; }
            set
            {
                _isUnderline = value;
                OnPropertyChanged(IsUnderlineProperty);
            }
        }

        #endregion FONT RELATED PROPERTIES

        #region OTHER PROPERTIES

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string Text
        {
            get { return _singlePointText.Text; }
            set
            {
                _singlePointText.Text = value;
                OnPropertyChanged(TextProperty);
            }
        }

        #endregion OTHER PROPERTIES

        #endregion PROPERTIES

        #region CONSTRUCTOR

        /// <summary>
        /// Initializes a new instance of the <see cref="InputText"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="chartPanel">The chart panel.</param>
        public InputText(string key, ChartPanel chartPanel)
            : base(key, chartPanel)
        {
            // Text starts empty rather than null, so a freshly placed label serializes and binds
            // before the user types anything.
            _singlePointText = new SinglePointText { Text = string.Empty };
            _studyType = StudyType.InputText;
        }

        #endregion CONSTRUCTOR

        #region LINE STUDY METHODS

        /// <summary>
        /// The method duplicates an instance of InputText class. 
        /// </summary>
        /// <param name="panel">The chart panel on which we want to paint the object.</param>
        /// <param name="source">The source.</param>
        /// <returns>The newely created object.</returns>
        /// <seealso cref="M:JalvaDor.LineStudies.BasePoint.Duplicate(JalvaDor.LineStudies.ChartPanel, JalvaDor.LineStudies.LineStudy)"/>
        public override LineStudy Duplicate(ChartPanel panel, LineStudy source)
        {
            // The base may hand back something other than an InputText; the as-cast then yields
            // null and the copy of font settings is skipped.
            var inputText = base.Duplicate(panel, source) as InputText;

            if (inputText is InputText)
            {
                // Each setter raises a change notification, so the copy's bindings update before
                // the repaint that follows.
                inputText.FontFamily = FontFamily;
                inputText.FontSize = FontSize;
                inputText.ForeColor = ForeColor;
                inputText.Text = Text;
                inputText.IsBold = IsBold;
                inputText.IsItalic = IsItalic;
                inputText.IsUnderline = IsUnderline;
                // Repainting comes after all style values are set, so the copy is drawn once with
                // its final look.
                inputText.Repaint();
            }
            return inputText;
        }

        /// <summary>
        /// Serialize current object into an XML file.
        /// </summary>
        /// <param name="serialized">The Serialized LineStudy.</param>
        /// <seealso cref="M:JalvaDor.LineStudies.BasePoint.Serialize(JalvaDor.Serialization.DataObjects.LineStudy)"/>
        public override Serialization.DataObjects.LineStudy Serialize(Serialization.DataObjects.LineStudy serialized)
        {
            // A fresh data object is filled first and then passed to the base, which adds the
            // shared line study fields to the same instance.
            var inputText = new Serialization.DataObjects.InputText();
            inputText.FontFamily = FontFamily.Serialize();
            inputText.Size = FontSize;
            // ForeColor can be null when a saved colour could not be rebuilt, and serializing it
            // then depends on how the extension handles null.
            inputText.ForeColor = ForeColor.Serialize();
            inputText.IsBold = IsBold;
            inputText.IsItalic = IsItalic;
            inputText.IsUnderline = IsUnderline;
            inputText.Text = Text;
            return base.Serialize(inputText);
        }

        /// <summary>
        /// Deserialize a Line Study from an XML file.
        /// </summary>
        /// <param name="source">XML data.</param>
        /// <seealso cref="M:JalvaDor.LineStudies.BasePoint.Deserialize(JalvaDor.Serialization.DataObjects.LineStudy)"/>
        public override void Deserialize(Serialization.DataObjects.LineStudy source)
        {
            // The base restores shared state first, including whether the colour was customized,
            // which the font and colour step below reads.
            base.Deserialize(source);
            var inputText = source as Serialization.DataObjects.InputText;
            ApplySerializedConfigurations(inputText);
            // Text is restored only here and not in ApplySerializedConfigurations, so applying
            // defaults never overwrites the label's text.
            Text = inputText.Text;
        }

        /// <summary>
        /// Create and apply default values.
        /// </summary>
        /// <returns>
        /// The applied line study.
        /// </returns>
        /// <seealso cref="M:JalvaDor.LineStudies.BasePoint.ApplyDefault()"/>
        public override Serialization.DataObjects.LineStudy ApplyDefault()
        {
            // If the base default is not an InputText data object, the cast yields null, nothing
            // is applied and null is returned.
            var inputText = base.ApplyDefault() as Serialization.DataObjects.InputText;
            ApplySerializedConfigurations(inputText);
            return inputText;
        }

        /// <summary>
        /// Updates the default color.
        /// </summary>
        /// <seealso cref="M:JalvaDor.LineStudies.BasePoint.UpdateDefaultColor()"/>
        public override void UpdateDefaultColor()
        {
            // A colour the user picked survives theme changes; only uncustomized labels follow the
            // theme's text colour.
            if (IsCustomizedColor)
            {
                return;
            }
            ForeColor = DefaultColor;
        }

        /// <summary>
        /// End painting the line study. In this method we can assume the line is fully created and added
        /// in the chart panel.
        /// </summary>
        /// <seealso cref="M:JalvaDor.LineStudies.BasePoint.EndPaint()"/>
        public override void EndPaint()
        {
            base.EndPaint();
            // The text dialog opens only after the base finishes, once the label is fully created
            // and added to the panel.
            ShowDialog(true);
        }

        /// <summary>
        /// Create and return default values.
        /// </summary>
        /// <returns>
        /// The applied default.
        /// </returns>
        /// <seealso cref="M:JalvaDor.LineStudies.BasePoint.GetDefault()"/>
        public override Serialization.DataObjects.LineStudy GetDefault()
        {
            object obj;
            obj = base.GetDefault();
            // A default of any line study type supplied by the base wins; a blank InputText data
            // object is only the fallback.
            if (obj is Serialization.DataObjects.LineStudy)
            {
                return obj as Serialization.DataObjects.LineStudy;
            }
            obj = new Serialization.DataObjects.InputText();
            return obj as Serialization.DataObjects.LineStudy;
        }

        /// <summary>
        /// This methods refreshes the properties of the style related properties.
        /// This is used for object which have the same style which can be managed from one single style definition. Like Clear Projection Model
        /// </summary>
        public override void RefreshFontStyle()
        {
        }

        /// <summary>
        /// Applies the settings to the line study.
        /// </summary>
        /// <param name="shape">
        /// The shape whose settings are applied.
        /// </param>
        /// <seealso cref="M:JalvaDor.PaintObjects.Serializable.ApplySettings(System.Windows.Shapes.Shape)"/>
        protected override void ApplySettings(Shape shape)
        {
            if (shape != null)
            {
                // These bindings tie the shape's properties to the same-named properties here, so
                // a setter's change notification redraws the shape.
                AddBindingSameName(ShapeElement, BaseShape.FontFamilyProperty);
                AddBindingSameName(ShapeElement, BaseShape.FontSizeProperty);
                AddBindingSameName(ShapeElement, PaintObjects.SinglePointInput.ForeColorProperty);
                AddBindingSameName(ShapeElement, SinglePointText.IsBoldProperty);
                AddBindingSameName(ShapeElement, SinglePointText.IsItalicProperty);
                AddBindingSameName(ShapeElement, SinglePointText.IsUnderlineProperty);
                AddBindingSameName(ShapeElement, SinglePointText.TextProperty);
                // Defaults are applied after the bindings exist, so the values they assign reach
                // the shape at once.
                ApplyDefault();
                // Binding paths resolve against this object, which is why the shape's DataContext
                // is set to it.
                shape.DataContext = this;
                System.Windows.Controls.Panel.SetZIndex(shape, ZIndexConstants.LineStudies1);
            }
        }

        /// <summary>
        /// Applies the serialized configurations described by inputText.
        /// </summary>
        /// 
        /// <param name="inputText">
        /// The input text.
        /// </param>
        private void ApplySerializedConfigurations(Serialization.DataObjects.InputText inputText)
        {
            if (inputText != null)
            {
                // The current family is passed as the fallback, so an unreadable saved family
                // leaves the font unchanged.
                FontFamily = FontFamilyFactory.TryCreate(inputText.FontFamily, FontFamily);
                FontSize = inputText.Size;
                // Uncustomized labels take the theme colour and ignore the saved one; the saved
                // colour is used only when customized or when no theme colour exists.
                if (!IsCustomizedColor && DefaultColor != null)
                {
                    ForeColor = DefaultColor;
                }
                else
                {
                    // BrushFactory.TryCreate gets no fallback, so a colour it cannot build may
                    // leave ForeColor null.
                    ForeColor = BrushFactory.TryCreate(inputText.ForeColor);
                }
                IsBold = inputText.IsBold;
                IsItalic = inputText.IsItalic;
                IsUnderline = inputText.IsUnderline;
            }
        }
        #endregion LINE STUDY METHODS
    }
}
