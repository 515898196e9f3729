/*
 * A WPF brush default colour, a flag for a customized colour, and a refresh method.
 */
using System.Windows.Media;
namespace JalvaDor.Interfaces {
    public interface IColorScheme {
        Brush DefaultColor { get; }
        bool IsCustomizedColor { get; }
        void UpdateDefaultColor();
    }
}
