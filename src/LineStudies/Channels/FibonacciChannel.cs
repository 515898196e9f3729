/*
 * Drives a Fibonacci channel line study on a chart panel. Its percentage lines live in a settings
 * dictionary keyed by percentage, and the shape receives a copy sorted by percentage. Appearance
 * values are kept in fields or in that settings object, and each setter raises a change
 * notification. The shape picks these values up through the bindings made in ApplySettings.
 * Duplicate, Serialize, ApplyDefault and Deserialize move the same values between instances and
 * data objects, and each of them sets the custom-colour flag before the stroke so that its side
 * effect can be overwritten.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows.Shapes;

using JalvaDor.Commands;
using JalvaDor.Converter;
using JalvaDor.Factory;
using JalvaDor.Indicators;
using JalvaDor.Indicators.Parameters;
using JalvaDor.PaintObjects;
using JalvaDor.PriceStyles;
using JalvaDor.Serialization.DataObjects;

using FibonacciChannelShape = JalvaDor.PaintObjects.Channels.FibonacciChannelShape;
using FibonacciChannelData = JalvaDor.Serialization.DataObjects.LineStudies.FibonacciChannel;
using FibonacciLine = JalvaDor.PaintObjects.FibonacciLine;

namespace JalvaDor.LineStudies.Channels
{
    public class FibonacciChannel : ChannelBase<FibonacciChannelShape, FibonacciChannelData>
    {
		#region Constant values	

        /// <summary>
        /// These names are passed to OnPropertyChanged, and FibonacciStrokeTypeProperty is also the
        /// binding source path in ApplySettings. Each must match its property's name, or the bound
        /// shape values stop refreshing.
        /// </summary>
        private const string CrossPositionProperty = "CrossPosition";
        private const string VisiblePercentageProperty = "VisiblePercentage";
        private const string CanApplyScaleProperty = "CanApplyScale";
        private const string FibonacciStrokeProperty = "FibonacciStroke";
        private const string FibonacciStrokeThicknessProperty = "FibonacciStrokeThickness";
        private const string FibonacciStrokeTypeProperty = "FibonacciStrokeType";
        private const string IsCustomizedFibonacciColorProperty = "IsCustomizedFibonacciColor";

        #endregion

		#region Private fields

        private bool visiblePercentage;
        private CrossPosition crossPosition;
        private bool canApplyScale;
        private Brush fibonacciStroke;
        /// <summary>
        /// Holds the stroke thickness, stroke type and custom-colour flag, plus the dictionary of
        /// lines keyed by percentage. Serialize reads lines from this dictionary, not from the
        /// shape.
        /// </summary>
        private Fibonacci.FibonacciSettings settings;

        #endregion

        #region Constructors

        public FibonacciChannel(string key, ChartPanel chartPanel)
            : base(StudyType.FibonacciChannel, key, chartPanel)
        {
            // The dictionary starts empty. Duplicate and ApplyDefault add missing percentages, but
            // Deserialize only updates entries that already exist.
            settings = new Fibonacci.FibonacciSettings();
            settings.Dictionary = new Dictionary<double, FibonacciLine>();
            HasAppearanceSettings = true;
        }

        #endregion
	
		#region Public properties

        public override Brush DefaultColor
        {
            get { return ResourceColorScheme.Get(ResourceColorScheme.ColorKey.Fibonacci); }
        }

        /// <summary>
        /// Stored on the shape rather than in the settings, so the shape must exist before this is
        /// read or written.
        /// </summary>
        public IEnumerable<FibonacciLine> Lines
        {
            set { Shape.Lines = value; }
            get { return Shape.Lines; }
        }

        public bool VisiblePercentage
        {
            // Raises the notification on every assignment, even an unchanged one. FibonacciStroke,
            // by contrast, only notifies on a real change.
            set
            {
                visiblePercentage = value;

                OnPropertyChanged(VisiblePercentageProperty);
            }
            get {return visiblePercentage; }
        }

        public bool CanApplyScale
        {
            set 
            { 
                canApplyScale = value;

                OnPropertyChanged(CanApplyScaleProperty);
            }
           
            get { return canApplyScale; }
        }

        public CrossPosition CrossPosition
        {
            set 
            {
                crossPosition = value;                

                OnPropertyChanged(CrossPositionProperty); 
            }
            get { return crossPosition; } 
        }

        public Brush FibonacciStroke
        {
            set
            {
                // Reference comparison. Assigning the same brush again does nothing, while null is
                // accepted and notified without freezing.
                if (fibonacciStroke != value)
                {
                    fibonacciStroke = value;
                    if (fibonacciStroke != null)
                    {
                        InternalUtils.TryFreeze(fibonacciStroke);
                    }
                    OnPropertyChanged(FibonacciStrokeProperty);
                }
            }
            get { return fibonacciStroke; }
        }

        public double FibonacciStrokeThickness
        {
            set
            {
                settings.FibonacciStrokeThickness = value;
                OnPropertyChanged(FibonacciStrokeThicknessProperty);
            }
            get { return settings.FibonacciStrokeThickness; }
        }

        public LinePattern FibonacciStrokeType
        {
            set
            {
                settings.FibonacciStrokeType = value;
                OnPropertyChanged(FibonacciStrokeTypeProperty);
            }
            get { return settings.FibonacciStrokeType; }
        }

        public bool IsCustomizedFibonacciColor
        {
            set
            {
                settings.IsCustomizedFibonacciColor = value;

                // Turning the flag on replaces the stroke with the default colour. Turning it off
                // leaves the current stroke as it is.
                if (value != false) 
                {
                    FibonacciStroke = DefaultColor;
                }

                OnPropertyChanged(IsCustomizedFibonacciColorProperty);
            }
            get { return settings.IsCustomizedFibonacciColor; }
        }

        #endregion

        #region Public methods

        public override LineStudy Duplicate(ChartPanel panel, LineStudy source)
        {
            // The base creates the copy. If it is not a FibonacciChannel the cast gives null, and
            // null is returned without copying anything here.
            var fibonacci = base.Duplicate(panel, source) as FibonacciChannel;
            if (fibonacci != null)
            {
                fibonacci.VisiblePercentage = VisiblePercentage;
                fibonacci.CrossPosition = CrossPosition;
                fibonacci.CanApplyScale = CanApplyScale;
                // The flag is copied before the stroke, as its setter puts the default colour on
                // when true.
                fibonacci.IsCustomizedFibonacciColor = IsCustomizedFibonacciColor;
                fibonacci.FibonacciStroke = FibonacciStroke;
                fibonacci.FibonacciStrokeThickness = FibonacciStrokeThickness;

                fibonacci.FibonacciStrokeType = FibonacciStrokeType;

                // Lines are read from this study's shape and merged into the copy's dictionary by
                // percentage. A percentage the copy lacks gets a new line, so the copy ends up
                // with every percentage of both studies.
                foreach (FibonacciLine from in Lines)
                {
                    FibonacciLine to;
                    if (!fibonacci.settings.Dictionary.TryGetValue(from.Percentage, out to))
                    {
                        to = new FibonacciLine { Percentage = from.Percentage };
                        fibonacci.settings.Dictionary[from.Percentage] = to;
                    }

                    to.Active = from.Active;
                    to.IsEnabled = from.IsEnabled;
                }

                // The shape gets the lines in ascending percentage order whatever the insertion
                // order, e.g. keys 61.8, 23.6, 50 become 23.6, 50, 61.8.
                fibonacci.Lines =
                    new List<FibonacciLine>(
                    fibonacci.settings.Dictionary.Values.OrderBy(
                     a => a.Percentage));

                // Repaints so the copied values show at once.
                fibonacci.Repaint();
            }
            return fibonacci;
        }

        public override JalvaDor.Serialization.DataObjects.LineStudy Serialize(JalvaDor.Serialization.DataObjects.LineStudy serialized)
        {
            // The data object comes from the base and is filled in further here.
            var fibonacci = base.Serialize(serialized) as FibonacciChannelData;

            // Fibonacci channel data.
            fibonacci.CrossPosition = CrossPosition;
            fibonacci.VisiblePercentage = VisiblePercentage;
            fibonacci.CanApplyScale = CanApplyScale;
            fibonacci.IsCustomizedFibonacciColor = IsCustomizedFibonacciColor;

            // The brush is stored in its serialized form. Deserialize and ApplyDefault turn it
            // back into a brush with BrushFactory.TryCreate.
            fibonacci.FibonacciStroke = FibonacciStroke.Serialize();
            fibonacci.FibonacciStrokeThickness = FibonacciStrokeThickness;
            fibonacci.FibonacciStrokeType = FibonacciStrokeType;

            // With an empty dictionary, Lines is left as the base produced it. Lines are written
            // in dictionary enumeration order with percentage and Active only, so IsEnabled is not
            // saved.
            if (settings.Dictionary.Count > 0)
            {
                fibonacci.Lines = new List<JalvaDor.Serialization.DataObjects.FibonacciLine>(this.settings.Dictionary.Count);
                foreach (FibonacciLine line in settings.Dictionary.Values)
                {
                    fibonacci.Lines.Add(new JalvaDor.Serialization.DataObjects.FibonacciLine(line.Percentage, line.Active));
                }
            }

            return fibonacci;
        }

        public override JalvaDor.Serialization.DataObjects.LineStudy ApplyDefault()
        {
            // Merges the default lines into the dictionary like Duplicate does, copying both
            // Active and IsEnabled.
            var userData = base.ApplyDefault() as FibonacciChannelData;

            foreach (var line in userData.Lines)
            {
                FibonacciLine l;
                if (!this.settings.Dictionary.TryGetValue(line.Percentage, out l))
                {
                    l = new FibonacciLine { Percentage = line.Percentage };
                    this.settings.Dictionary[line.Percentage] = l;
                }

                l.Active = line.Active;
                l.IsEnabled = line.IsEnabled;
            }
            VisiblePercentage = userData.VisiblePercentage;
            this.CrossPosition = (userData).CrossPosition;
            CanApplyScale = (userData).CanApplyScale;
            this.IsCustomizedFibonacciColor = (userData).IsCustomizedFibonacciColor;
            // Trace: with the flag false and a default colour available, the default is used. With
            // the flag true, the setter above has already put the default on, and it is then
            // replaced by the brush built from the stored string.
            this.FibonacciStroke = !this.IsCustomizedFibonacciColor && this.DefaultColor != null
                                       ? this.DefaultColor
                                       : BrushFactory.TryCreate(userData.FibonacciStroke);
            this.FibonacciStrokeThickness = (userData).FibonacciStrokeThickness;
            // A stored stroke type whose integer value is zero is treated as unset and becomes
            // Solid, e.g. 0 gives Solid. Any other value is used as stored.
            if (Convert.ToInt32(userData.FibonacciStrokeType) != 0)
            {
                this.FibonacciStrokeType = (userData).FibonacciStrokeType;
            }
            else
            {
                this.FibonacciStrokeType = LinePattern.Solid;
            }
            // Rebuilds the shape's lines sorted by percentage after the merge.
            this.Lines = new List<FibonacciLine>(this.settings.Dictionary.Values.OrderBy(a => a.Percentage));
            return userData;
        }

        public override void Deserialize(JalvaDor.Serialization.DataObjects.LineStudy source)
        {
            base.Deserialize(source);

            // Unlike ApplyDefault, this only updates Active on percentages already in the
            // dictionary. Stored percentages with no existing line are skipped, and IsEnabled is
            // not restored.
            var userData = source as FibonacciChannelData;

            if (userData.Lines != null && userData.Lines.Count > 0)
            {
                foreach (var line in userData.Lines)
                {
                    FibonacciLine l;
                    if (this.settings.Dictionary.TryGetValue(line.Percentage, out l))
                    {
                        l.Active = line.Active;   
                    }
                }
            }

            IsCustomizedFibonacciColor = (userData).IsCustomizedFibonacciColor;

            // Trace: with the flag true and an empty stored stroke string, neither branch runs.
            // The stroke stays the default colour that the flag's setter just applied.
            if (!this.IsCustomizedFibonacciColor && DefaultColor != null)
            {
                this.FibonacciStroke = this.DefaultColor;
            }
            else if (!string.IsNullOrEmpty(userData.FibonacciStroke))
            {
                this.FibonacciStroke = BrushFactory.TryCreate(userData.FibonacciStroke);
            }

            this.FibonacciStrokeThickness = userData.FibonacciStrokeThickness;

            // The same zero-means-Solid rule as in ApplyDefault.
            if (Convert.ToInt32(userData.FibonacciStrokeType) != 0)
            {
                this.FibonacciStrokeType = userData.FibonacciStrokeType;
            }
            else
            {
                this.FibonacciStrokeType = LinePattern.Solid;
            }

            CanApplyScale = (userData).CanApplyScale;
            this.CrossPosition = (userData).CrossPosition;
            VisiblePercentage = userData.VisiblePercentage;
        }

        #endregion

        #region Protected methods

        protected override void CreatePaint()
        {
            // The base creates the paint object first. Only then can the panel be handed to the
            // shape.
            base.CreatePaint();

            Shape.Panel = Panel;
        }

        /// <summary>
        /// Binds each named shape property to the same-named property of this study, so setter
        /// notifications update the drawing. BandHeight is bound even though it is not declared in
        /// this class.
        /// </summary>
        protected override void ApplySettings(Shape shape)
        {
            base.ApplySettings(shape);

            AddBindingSameName(shape, GeometryPolyline.CrossPositionProperty);
            AddBindingSameName(shape, FibonacciChannelShape.BandHeightProperty);
            AddBindingSameName(shape, FibonacciChannelShape.VisiblePercentageProperty);
            AddBindingSameName(shape, FibonacciChannelShape.CanApplyScaleProperty);
            AddBindingSameName(shape, FibonacciChannelShape.FibonacciStrokeProperty);
            AddBindingSameName(shape, FibonacciChannelShape.FibonacciStrokeThicknessProperty);
            // The dash array has no same-named source. It is bound to FibonacciStrokeType through
            // the stroke type converter, which maps the pattern to a dash array.
            AddBinding(shape, FibonacciChannelShape.FibonacciStrokeDashArrayProperty, FibonacciStrokeTypeProperty, StrokeTypeConverter.GetInstance());
        }
        #endregion
    }
  
}
