/*
 * Draws one styled text label on the chart at the object's X and Y point. Bold, italic, underline
 * and the text itself are dependency properties registered with AffectsRender, so setting any of
 * them makes WPF call OnRender again. OnRender first lets the base class render, then builds a
 * FormattedText through CreateFormattedText and draws it. It skips the text when the text has no
 * input value or the font size is not positive.
 */
using System.Windows;
using System.Windows.Media;

namespace JalvaDor.PaintObjects
{
    public class SinglePointText : SinglePointInput
    {
        #region Dependency Properties
        public static readonly DependencyProperty IsBoldProperty = DependencyProperty.Register("IsBold", typeof(bool), typeof(SinglePointText), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty IsItalicProperty = DependencyProperty.Register("IsItalic", typeof(bool), typeof(SinglePointText), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty IsUnderlineProperty = DependencyProperty.Register("IsUnderline", typeof(bool), typeof(SinglePointText), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
        /// <summary>
        /// The text defaults to "$" until something sets it.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(SinglePointText), new FrameworkPropertyMetadata("$", FrameworkPropertyMetadataOptions.AffectsRender));
        #endregion

        #region Properties
        public bool IsBold
        {
            get => (bool)GetValue(IsBoldProperty);
            set => SetValue(IsBoldProperty, value);
        }

        public bool IsItalic
        {
            get => (bool)GetValue(IsItalicProperty);
            set => SetValue(IsItalicProperty, value);
        }

        public bool IsUnderline
        {
            get => (bool)GetValue(IsUnderlineProperty);
            set => SetValue(IsUnderlineProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set
            {
                // A null assigned through this property is stored as an empty string, so the
                // render check sees an empty string rather than null.
                if (value == null)
                    value = string.Empty;

                SetValue(TextProperty, value);
            }
        }
        #endregion

        #region Methods

        #region Overriden Methods
        public override FormattedText CreateFormattedText(string text)
        {
            // Font family, font size and color come from the base class; only weight, style and
            // underline are chosen here from the three flags.
            var fontweight = IsBold ? FontWeights.Bold : FontWeights.Normal;
            var fontstyle = IsItalic ? FontStyles.Italic : FontStyles.Normal;
            var typeface = new Typeface(FontFamily, fontstyle, fontweight, FontStretches.Normal);
            // The invariant culture and left-to-right flow keep the layout the same whatever the
            // machine's locale, and Display mode uses pixel-aligned, GDI-compatible text metrics.
            var formattedText = new FormattedText(Text, System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight, typeface, FontSize, ForeColor, null, TextFormattingMode.Display);

            if (IsUnderline)
            {
                formattedText.SetTextDecorations(TextDecorations.Underline);
            }

            return formattedText;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            object formattedText;
            Point textDisplayPosition;

            // The base class draws first, so the text is painted on top of whatever it renders.
            base.OnRender(drawingContext);

            if (!Text.HasInputValue())
                return;

            // A size of zero or below is skipped; for a floating-point size, the negated
            // comparison rejects NaN as well.
            if (!(FontSize > 0))
                return;

            formattedText = CreateFormattedText(Text);
            // DrawText places this point at the top-left corner of the text's layout box.
            textDisplayPosition = new Point(X, Y);

            drawingContext.DrawText(formattedText as FormattedText, textDisplayPosition);
        }
        #endregion

        #endregion
    }
}
