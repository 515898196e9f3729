/*
 * Serialized text visibility and horizontal position of a horizontal line study.
 */
namespace JalvaDor.Serialization.DataObjects {
    public interface ILineStudyHorizontal {
        bool TextVisible { get; set; }
        HorizontalPosition HorizontalPosition { get; set; }
    }
}
