/*
 * Holds an indicator's current index, numeric value and text, which start as 0, 0 and an empty
 * string; the index and text use get and set methods, the value an auto-property.
 */
namespace Configuration
{
    internal class IndicatorSettings
    {
        private int _currentIndex;
        private string _text;

        public IndicatorSettings()
        {
            SetCurrentIndex(0);
            Value = 0;
            SetText("");
        }

        public int GetCurrentIndex()
        {
            return _currentIndex;
        }

        public void SetCurrentIndex(int index)
        {
            _currentIndex = index;
        }

        public double Value { get; set; }

        public string GetText()
        {
            return _text;
        }

        public void SetText(string text)
        {
            _text = text;
        }
    }
}
