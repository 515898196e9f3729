/*
 * A single operation that reverses an object's orientation.
 */
namespace JalvaDor.LineStudies {
    public interface IRevertible {
        void RevertOrientation();
    }
}
