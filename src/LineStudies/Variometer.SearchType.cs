namespace JalvaDor.LineStudies {
    public partial class Variometer {
        /// <summary>
        /// Higher is 0 and Lower is 1, by declaration order.
        /// </summary>
        public enum SearchType {
            Higher,
            Lower,
        }
    }
}
