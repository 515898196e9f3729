namespace JalvaDor
{
    /// <summary>
    /// Represents a thickness presenter item.
    /// </summary>
    public class ThicknessPresenter
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public double Value { get; set; }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        public string Text { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ThicknessPresenter"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="text">The text.</param>
        public ThicknessPresenter(double value, string text)
        {
            // Value is stored as given; no range check, so zero or negative thicknesses are kept.
            Value = value;
            Text = text;
        }
        #endregion
    }
}
