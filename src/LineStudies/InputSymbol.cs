using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using JalvaDor.PaintObjects;
using JalvaDor.Serialization.DataObjects;

namespace JalvaDor.LineStudies
{
    public class InputSymbol : SinglePointBase<SinglePointSymbol, JalvaDor.Serialization.DataObjects.InputSymbol>, IInput
    {
        #region Properties

        public const string FontFamilyProperty = "FontFamily";
        public const string FontSizeProperty = "FontSize";
        public const string ForeColorProperty = "ForeColor";
        public const string TextProperty = "Text";

        FontFamily _fontFamily;
        System.Windows.Media.Brush _foreColor;
        SymbolData _symbol;

        /// <summary>
        /// Size and text are kept together in one value type field; FontSize and Text read and
        /// write its members.
        /// </summary>
        struct SymbolData
        {
            public float Size;
            public string Text;
        }

        /// <summary>
        /// Platform specify default color of this kind of LineStudy
        /// </summary>
        public override System.Windows.Media.Brush DefaultColor
        {
            get { return ResourceColorScheme.Get(ResourceColorScheme.ColorKey.Symbols); }
        }

        /// <summary>
        /// Gets/sets a font 
        /// </summary>
        public FontFamily FontFamily
        {
            get { return _fontFamily; }
            set
            {
                _fontFamily = value;
                OnPropertyChanged(FontFamilyProperty);
            }
        }

        /// <summary>
        /// Gets/sets the font size of text
        /// </summary>
        public float FontSize
        {
            get { return _symbol.Size; }
            set
            {
                _symbol.Size = value;
                OnPropertyChanged(FontSizeProperty);
            }
        }

        /// <summary>
        /// Gets/sets the color of this symbol
        /// </summary>
        public System.Windows.Media.Brush ForeColor
        {
            get { return _foreColor; }
            set
            {
                _foreColor = value;
                OnPropertyChanged(ForeColorProperty);
            }
        }

        /// <summary>
        /// Gets/sets the text shown by this symbol
        /// </summary>
        public string Text
        {
            get { return _symbol.Text; }
            set
            {
                // The text is stored as given; null passes through to Serialize, where it is
                // Base64 encoded.
                _symbol.Text = value;
                OnPropertyChanged(TextProperty);
            }
        }
        #endregion

        #region Construction
        /// <summary>
        /// What a new symbol shows until the user picks one.
        /// </summary>
        public const String DefaultText = "input symbol";

        public InputSymbol(string key, ChartPanel chartPanel)
            : base(key, chartPanel)
        {
            _symbol.Text = DefaultText;
            _studyType = StudyType.InputSymbol;
        }
        #endregion

        #region implementing ILineStudy

        public override LineStudy Duplicate(ChartPanel panel, LineStudy source)
        {
            var duplicated = base.Duplicate(panel, source) as InputSymbol;
            if (duplicated != null)
            {
                duplicated.FontFamily = this.FontFamily;
                duplicated.FontSize = this.FontSize;
                duplicated.ForeColor = this.ForeColor;
                duplicated.Text = this.Text;
                duplicated.Repaint();
            }
            return duplicated;
        }

        /// <summary>
        /// Update default drawing color, if user is using default color now
        /// After calling this method, isCustomizedColor is alway resetted to false
        /// </summary>
        public override void UpdateDefaultColor()
        {
            // A user-chosen colour is kept; only tools still on the default follow a change of
            // scheme.
            if (IsCustomizedColor)
                return;
            this.ForeColor = DefaultColor;
        }


        /// <summary>
        /// Serializes this LineStudy object into IDataObject by using information stored in this LineStudy 
        /// </summary>
        /// <returns></returns>
        public override Serialization.DataObjects.LineStudy Serialize(Serialization.DataObjects.LineStudy serialized)
        {
            // A new data object is always built here, so any object passed by the caller is not
            // used. The text is Base64 encoded so any characters survive storage, and Deserialize
            // decodes it again.
            var data = new Serialization.DataObjects.InputSymbol()
            {
                FontFamily = FontFamily.Source,
                Size = FontSize,
                ForeColor = ForeColor.XmlSerialize(),
                Text = Base64.Encode(Text),
            };
            return base.Serialize(data);
        }
        /// <summary>
        /// Initializes the object with serialized information
        /// </summary>
        public override void Deserialize(Serialization.DataObjects.LineStudy source)
        {
            base.Deserialize(source);

            var sourceInput = source as Serialization.DataObjects.InputSymbol;

            // A source that is not InputSymbol data is ignored by ApplySerializedConfigurations,
            // and the current font, colour and text stay as they are.
            ApplySerializedConfigurations(sourceInput);
        }

        /// <summary>
        /// Applys default settings to this LineStudy that configured in application now
        /// </summary>
        public override Serialization.DataObjects.LineStudy ApplyDefault()
        {
            var baseObj = base.ApplyDefault() as Serialization.DataObjects.InputSymbol;

            ApplySerializedConfigurations(baseObj);
            return baseObj;
        }

        /// <summary>
        /// Platform may call when this kind of LineStudy is created
        /// </summary>
        /// <returns></returns>
        public override Serialization.DataObjects.LineStudy GetDefault()
        {
            // Returns a fresh InputSymbol data object when the platform has no stored default.
            var defaultSettings = base.GetDefault();
            if (defaultSettings == null)
            {
                defaultSettings = new Serialization.DataObjects.InputSymbol();
            }
            return defaultSettings;
        }
        #endregion

        /// <summary>
        /// Initialize visual settings when created
        /// </summary>
        protected override void ApplySettings(Shape shape)
        {
            if (shape == null)
                return;

            AddBindingSameName(ShapeElement, SinglePointSymbol.FontFamilyProperty);
            AddBindingSameName(ShapeElement, SinglePointSymbol.FontSizeProperty);
            AddBindingSameName(ShapeElement, SinglePointSymbol.ForeColorProperty);
            AddBindingSameName(ShapeElement, SinglePointSymbol.TextProperty);
            // Defaults are applied after the bindings exist, so the values they set reach the
            // shape at once.
            ApplyDefault();

            shape.DataContext = this;
            System.Windows.Controls.Panel.SetZIndex(shape, ZIndexConstants.LineStudies1);
        }

        private void ApplySerializedConfigurations(JalvaDor.Serialization.DataObjects.InputSymbol inputSymbol)
        {
            if (inputSymbol == null)
                return;

            // If the stored name cannot produce a font, the current FontFamily is kept.
            FontFamily = Factory.FontFamilyFactory.TryCreate(inputSymbol.FontFamily, FontFamily);

            FontSize = inputSymbol.Size;

            // A tool on the default colour takes the current scheme colour rather than the stored
            // one; only a customised colour is restored from the data.
            if (!IsCustomizedColor && DefaultColor != null)
                ForeColor = DefaultColor;
            else
                ForeColor = JalvaDor.Factory.BrushFactory.TryCreate(inputSymbol.ForeColor);

            // Reverses the Base64 encoding done in Serialize.
            Text = Base64.Decode(inputSymbol.Text);
        }
    }
}
