/*
 * A figure's child opacity and WPF fill brush, both settable.
 */
using System.Windows.Media;
namespace JalvaDor.LineStudies {
    public interface IFigure {
        double OpacityChild { get; set; }
        Brush FillChild { get; set; }
    }
}
