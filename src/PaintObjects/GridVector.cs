/*
 * Shows a small boxed readout of a price move: a Border wrapping a five-row grid of text blocks,
 * with labels in the left column and figures in the right. Each figure is a dependency property
 * whose change callback formats the new value and writes it straight into its text block, so the
 * text refreshes only when a value actually changes. The constructor must build the grid before
 * any value is set, and it ends by setting the numeric properties to zero so the callbacks run
 * once and fill the text. Setting Background derives a Foreground, which then recolors the border
 * and the text blocks.
 */
using System;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace JalvaDor.PaintObjects
{
    public class GridVector : Border
    {
        /// <summary>
        /// Each value property defaults to NaN, so the constructor's assignment of 0 counts as a
        /// change and fires the callback. Assigning a value equal to the current one fires nothing
        /// and leaves the text as it was.
        /// </summary>
        public static readonly DependencyProperty DiffValueProperty = DependencyProperty.Register
                                   (nameof(DiffValue), typeof(double), typeof(GridVector),
                                    new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.AffectsRender,
                                            OnDiffValueChanged));

        public static readonly DependencyProperty DiffPercentageProperty = DependencyProperty.Register
                                   (nameof(DiffPercentage), typeof(double), typeof(GridVector),
                                    new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.AffectsRender,
                                        OnDiffPercentageChanged));

        /// <summary>
        /// The date properties default to DateTime.MinValue and are never assigned in the
        /// constructor, so their text blocks stay empty until a caller sets a date.
        /// </summary>
        public static readonly DependencyProperty HigherDateTimeProperty = DependencyProperty.Register
                                   (nameof(HigherDateTime), typeof(DateTime), typeof(GridVector),
                                    new FrameworkPropertyMetadata(DateTime.MinValue, FrameworkPropertyMetadataOptions.AffectsRender,
                                        OnHigherDateTimeChanged));

        public static readonly DependencyProperty HigherValueProperty = DependencyProperty.Register
                                   (nameof(HigherValue), typeof(double), typeof(GridVector),
                                    new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.AffectsRender,
                                        OnHigherValueChanged));

        public static readonly DependencyProperty LowerDateTimeProperty = DependencyProperty.Register
                                   (nameof(LowerDateTime), typeof(DateTime), typeof(GridVector),
                                    new FrameworkPropertyMetadata(DateTime.MinValue, FrameworkPropertyMetadataOptions.AffectsRender,
                                        OnLowerDateTimeChanged));

        public static readonly DependencyProperty LowerValueProperty = DependencyProperty.Register
                                   (nameof(LowerValue), typeof(double), typeof(GridVector),
                                    new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.AffectsRender,
                                        OnLowerValueChanged));

        public static readonly DependencyProperty DiffHigherLowerPercentageProperty = DependencyProperty.Register
                                   (nameof(DiffHigherLowerPercentage), typeof(double), typeof(GridVector),
                                    new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.AffectsRender,
                                        OnDiffHigherLowerPercentageChanged));

        /// <summary>
        /// The default is -1 rather than 0 so that InitializeValues setting 0 still triggers
        /// OnBarNumberChanged and the bar row gets its first text.
        /// </summary>
        public static readonly DependencyProperty BarNumberProperty = DependencyProperty.Register
                                   (nameof(BarNumber), typeof(int), typeof(GridVector),
                                    new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.AffectsRender,
                                        OnBarNumberChanged));

        public static readonly DependencyProperty BarAverageProperty = DependencyProperty.Register
                                   (nameof(BarAverage), typeof(double), typeof(GridVector),
                                    new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.AffectsRender,
                                        OnBarAverageChanged));

        /// <summary>
        /// All children are created once in the constructor. The max/min text blocks stay null when
        /// the control is built with showMaxMin false.
        /// </summary>
        protected Grid MainGrid;

        protected TextBlock TextDiffValue;
        protected TextBlock TextDiffPercentage;
        protected TextBlock TextHigherDateTime;
        protected TextBlock TextHigherValue;
        protected TextBlock TextLowerDateTime;
        protected TextBlock TextLowerValue;
        protected TextBlock TextDiffHigherLowerPercentage;
        protected TextBlock TextBarNumber;
        protected TextBlock TextBarAverage;
        protected TextBlock TextHigherLowerTitle;

        private string formatPrice;

        /// <summary>
        /// Backing field for the hiding Foreground property; the text blocks get this brush only
        /// through that property's setter.
        /// </summary>
        private Brush foreground;

        [SecuritySafeCritical]
        static GridVector()
        {
        }

        /// <summary>
        /// Read at construction to decide whether rows 1 to 3 get text blocks, and later by
        /// Foreground and the bar callbacks. Changing it after construction adds or removes no
        /// blocks.
        /// </summary>
        public bool ShowMaxMin
        {
            get;
            set;
        }

        public double DiffValue
        {
            get { return (double)GetValue(DiffValueProperty); }
            set { SetValue(DiffValueProperty, value); }
        }

        public double DiffPercentage
        {
            get { return (double)GetValue(DiffPercentageProperty); }
            set { SetValue(DiffPercentageProperty, value); }
        }

        public DateTime HigherDateTime
        {
            get { return (DateTime)GetValue(HigherDateTimeProperty); }
            set { SetValue(HigherDateTimeProperty, value); }
        }

        public double HigherValue
        {
            get { return (double)GetValue(HigherValueProperty); }
            set { SetValue(HigherValueProperty, value); }
        }

        public DateTime LowerDateTime
        {
            get { return (DateTime)GetValue(LowerDateTimeProperty); }
            set { SetValue(LowerDateTimeProperty, value); }
        }

        public double LowerValue
        {
            get { return (double)GetValue(LowerValueProperty); }
            set { SetValue(LowerValueProperty, value); }
        }

        public double DiffHigherLowerPercentage
        {
            get { return (double)GetValue(DiffHigherLowerPercentageProperty); }
            set { SetValue(DiffHigherLowerPercentageProperty, value); }
        }

        public int BarNumber
        {
            get { return (int)GetValue(BarNumberProperty); }
            set { SetValue(BarNumberProperty, value); }
        }

        public double BarAverage
        {
            get { return (double)GetValue(BarAverageProperty); }
            set { SetValue(BarAverageProperty, value); }
        }

        /// <summary>
        /// DisplayFormatType, FormatPrice and FormatDate are read only inside the change callbacks,
        /// so changing them later does not reformat text already shown; the affected value has to
        /// change again.
        /// </summary>
        public SeriesDisplayFormatType DisplayFormatType { get; set; }

        public string FormatPrice
        {
            get { return formatPrice; }
            set { formatPrice = value; }
        }

        /// <summary>
        /// With this default pattern a date renders as two-digit day, two-digit month and
        /// four-digit year joined by dashes, followed by " (HG)" or " (LW)".
        /// </summary>
        public string FormatDate { get; set; } = "dd-MM-yyyy";

        /// <summary>
        /// Setting a background also restyles the text: the brush is turned into a translucent fill
        /// and a contrasting foreground color, both through ColorUtils.
        /// </summary>
        public new Brush Background
        {
            get { return base.Background; }
            set
            {
                // A null brush is ignored, leaving both background and foreground unchanged.
                if (value == null) return;

                // The "as" cast yields null for any brush that is not a SolidColorBrush, and that
                // null is passed on to both ColorUtils calls as is.
                var solid = (value as SolidColorBrush);
                var opacity = ColorUtils.GetBrushOpacity(solid, 0.8);
                var color = ColorUtils.GetColorByLuminancy(solid);
                base.Background = opacity;
                // Going through the Foreground property rather than the field means the border and
                // all existing text blocks pick up the derived color immediately.
                this.Foreground = color;
            }
        }

        public new Brush Foreground
        {
            get
            {
                return foreground;
            }
            set
            {
                foreground = value;
                // Until TextDiffValue exists only the field is stored. The constructor writes the
                // field directly, so the border and text blocks keep their own default colors
                // until Foreground is assigned through this setter.
                if (TextDiffValue == null)
                    return;

                BorderBrush = value;
                TextDiffValue.Foreground = value;

                if (TextDiffPercentage != null)
                    TextDiffPercentage.Foreground = value;

                // The max/min blocks are recolored only while ShowMaxMin is true, regardless of
                // whether they were created.
                if (ShowMaxMin)
                {
                    if (TextHigherDateTime != null)
                        TextHigherDateTime.Foreground = value;

                    if (TextHigherValue != null)
                        TextHigherValue.Foreground = value;

                    if (TextLowerDateTime != null)
                        TextLowerDateTime.Foreground = value;

                    if (TextLowerValue != null)
                        TextLowerValue.Foreground = value;

                    if (TextDiffHigherLowerPercentage != null)
                        TextDiffHigherLowerPercentage.Foreground = value;

                    if (TextHigherLowerTitle != null)
                        TextHigherLowerTitle.Foreground = value;
                }

                if (TextBarNumber != null)
                    TextBarNumber.Foreground = value;

                if (TextBarAverage != null)
                    TextBarAverage.Foreground = value;
            }
        }

        /// <summary>
        /// Builds the fixed layout and the text blocks, then seeds the values. showMaxMin decides
        /// once whether the higher/lower rows are created.
        /// </summary>
        public GridVector(bool showMaxMin = true) : base()
        {
            foreground = Brushes.Black;
            ShowMaxMin = showMaxMin;

            MainGrid = new Grid();
            MainGrid.Background = Brushes.Transparent;

            // Column 0 holds the right-aligned labels, column 1 is a fixed 5-pixel gap, and column
            // 2 holds the left-aligned figures. Both outer columns size to their content.
            var columnDefinition1 = new ColumnDefinition();
            columnDefinition1.Width = new GridLength(1, GridUnitType.Auto);
            var columnDefinition2 = new ColumnDefinition();
            columnDefinition2.Width = new GridLength(5, GridUnitType.Pixel);
            var columnDefinition3 = new ColumnDefinition();
            columnDefinition3.Width = new GridLength(1, GridUnitType.Auto);

            MainGrid.ColumnDefinitions.Add(columnDefinition1);
            MainGrid.ColumnDefinitions.Add(columnDefinition2);
            MainGrid.ColumnDefinitions.Add(columnDefinition3);

            // Five star-sized rows: 0 P&L and percentage, 1 higher date and value, 2 lower date
            // and value, 3 the "+/-" title and its percentage, 4 bar number and average.
            MainGrid.RowDefinitions.Add(new RowDefinition());
            MainGrid.RowDefinitions.Add(new RowDefinition());
            MainGrid.RowDefinitions.Add(new RowDefinition());
            MainGrid.RowDefinitions.Add(new RowDefinition());
            MainGrid.RowDefinitions.Add(new RowDefinition());

            this.BorderThickness = new System.Windows.Thickness(2);
            this.Margin = new System.Windows.Thickness(1, 1, 1, 1);
            this.Child = MainGrid;

            var fontWeightBold = FontWeights.Bold;
            TextDiffValue = CreateTextBlock(fontWeightBold, 0, 0, TextAlignment.Right);
            MainGrid.Children
                    .Add(TextDiffValue);

            TextDiffPercentage = CreateTextBlock(fontWeightBold, 0, 2);
            MainGrid.Children
                    .Add(TextDiffPercentage);

            // Rows 1 to 3 are filled only in max/min mode. Otherwise those fields stay null and
            // the rows remain empty.
            if (ShowMaxMin)
            {
                TextHigherDateTime = CreateTextBlock(fontWeightBold, 1, 0, TextAlignment.Right);
                MainGrid.Children
                        .Add(TextHigherDateTime);

                TextHigherValue = CreateTextBlock(fontWeightBold, 1, 2);
                MainGrid.Children
                        .Add(TextHigherValue);

                TextLowerDateTime = CreateTextBlock(fontWeightBold, 2, 0, TextAlignment.Right);
                MainGrid.Children.Add(TextLowerDateTime);

                TextLowerValue = CreateTextBlock(FontWeights.Normal, 2, 2);
                MainGrid.Children.Add(TextLowerValue);

                TextHigherLowerTitle = CreateTextBlock("+/-", fontWeightBold, 3, 0, TextAlignment.Right);
                MainGrid.Children.Add(TextHigherLowerTitle);

                TextDiffHigherLowerPercentage = CreateTextBlock(FontWeights.Normal, 3, 2);
                MainGrid.Children.Add(TextDiffHigherLowerPercentage);
            }

            TextBarNumber = CreateTextBlock(fontWeightBold, 4, 0, TextAlignment.Right);
            MainGrid.Children.Add(TextBarNumber);

            TextBarAverage = CreateTextBlock(FontWeights.Normal, 4, 2);
            MainGrid.Children.Add(TextBarAverage);

            // Must run last, because the callbacks it triggers write into the text blocks created
            // above.
            InitializeValues();
        }

        /// <summary>
        /// Assigns 0 to each value whose text block exists in the current mode so every callback
        /// runs once. In max/min mode the higher/lower values are set too; in compact mode they are
        /// skipped.
        /// </summary>
        private void InitializeValues()
        {
            DiffValue = 0;
            DiffPercentage = 0;

            if (ShowMaxMin)
            {
                HigherValue = 0;
                LowerValue = 0;
                DiffHigherLowerPercentage = 0;
            }

            BarAverage = 0;
            BarNumber = 0;
        }

        private static void OnDiffValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs eventArgs)
        {
            var gridVector = sender as GridVector;
            // The "P&L " prefix is followed by the value formatted according to DisplayFormatType
            // and FormatPrice as they stand at the moment of the change.
            gridVector.TextDiffValue.Text = "P&L " + FormatDefinition.GetFormattedValue(gridVector.DiffValue, (sender as GridVector).DisplayFormatType, (sender as GridVector).FormatPrice);
        }

        private static void OnDiffPercentageChanged(DependencyObject sender, DependencyPropertyChangedEventArgs eventArgs)
        {
            var gridVector = sender as GridVector;
            // N2 follows the current culture. For example, 3.456 becomes "3.46%" and 1234.5
            // becomes "1,234.50%" under en-US.
            gridVector.TextDiffPercentage.Text = $"{(sender as GridVector).DiffPercentage:N2}%";
        }

        private static void OnHigherDateTimeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs eventArgs)
        {
            var gridVector = sender as GridVector;
            // The date is formatted with FormatDate and tagged " (HG)" to mark it as the higher
            // point; the lower date gets " (LW)" the same way.
            gridVector.TextHigherDateTime.Text = string.Format("{0} (HG)", (sender as GridVector).HigherDateTime.ToString((sender as GridVector).FormatDate));
        }

        private static void OnHigherValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs eventArgs)
        {
            var gridVector = sender as GridVector;
            gridVector.TextHigherValue.Text = FormatDefinition.GetFormattedValue((sender as GridVector).HigherValue, (sender as GridVector).DisplayFormatType, (sender as GridVector).FormatPrice);
        }

        private static void OnLowerDateTimeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs eventArgs)
        {
            var gridVector = sender as GridVector;
            gridVector.TextLowerDateTime.Text = string.Format("{0} (LW)", (sender as GridVector).LowerDateTime.ToString((sender as GridVector).FormatDate));
        }

        private static void OnLowerValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs eventArgs)
        {
            var gridVector = sender as GridVector;
            gridVector.TextLowerValue.Text = FormatDefinition.GetFormattedValue((sender as GridVector).LowerValue, (sender as GridVector).DisplayFormatType, (sender as GridVector).FormatPrice);
        }

        private static void OnDiffHigherLowerPercentageChanged(DependencyObject sender, DependencyPropertyChangedEventArgs eventArgs)
        {
            var gridVector = sender as GridVector;
            // Formatted like DiffPercentage with N2, so a value of 12.5 shows as "12.50%" next to
            // the "+/-" title.
            gridVector.TextDiffHigherLowerPercentage.Text = $"{(sender as GridVector).DiffHigherLowerPercentage:N2}%";
        }

        private static void OnBarNumberChanged(DependencyObject sender, DependencyPropertyChangedEventArgs eventArgs)
        {
            var gridVector = sender as GridVector;
            // In max/min mode the number is shown with its label in the left column, and the right
            // column is left for the average. For example, BarNumber 12 gives "#Bar: 12".
            if (gridVector.ShowMaxMin)
            {
                gridVector.TextBarNumber.Text = "#Bar: " + (sender as GridVector).BarNumber;
            }
            else
            {
                // In compact mode the row is split instead: "#" in the label column and the bare
                // number in the figure column. BarNumber 12 therefore shows "#" and "12".
                gridVector.TextBarNumber.Text = "#";
                gridVector.TextBarAverage.Text = string.Format("{0}", (sender as GridVector).BarNumber);
            }
        }

        private static void OnBarAverageChanged(DependencyObject sender, DependencyPropertyChangedEventArgs eventArgs)
        {
            var gridVector = sender as GridVector;
            // In compact mode the average is not written, because TextBarAverage is already
            // showing the bar number placed there by OnBarNumberChanged.
            if (gridVector.ShowMaxMin)
            {
                gridVector.TextBarAverage.Text = FormatDefinition.GetFormattedValue((sender as GridVector).BarAverage, (sender as GridVector).DisplayFormatType, (sender as GridVector).FormatPrice);
            }
        }

        /// <summary>
        /// Overload for blocks that start empty and are filled later by a change callback.
        /// </summary>
        private TextBlock CreateTextBlock(FontWeight fontWeight, int indexRow, int indexColumn, TextAlignment align = TextAlignment.Left)
        {
            return CreateTextBlock(string.Empty, fontWeight, indexRow, indexColumn, align);
        }

        /// <summary>
        /// Builds an 11-point block with 1-pixel padding and positions it through the attached Grid
        /// row and column. The caller must still add it to MainGrid.Children for it to appear.
        /// </summary>
        private TextBlock CreateTextBlock(string text, FontWeight fontWeight, int indexRow, int indexColumn, TextAlignment align = TextAlignment.Left)
        {
            var textBlock = new TextBlock();
            textBlock.Text = text;
            textBlock.FontSize = 11;
            textBlock.FontWeight = fontWeight;
            textBlock.TextAlignment = align;
            textBlock.Padding = new Thickness(1);
            Grid.SetRow(textBlock, indexRow);
            Grid.SetColumn(textBlock, indexColumn);

            return textBlock;
        }

    }
}
