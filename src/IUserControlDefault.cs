/*
 * Takes a serialized line-study default object and returns the default to use.
 */
namespace JalvaDor {
    public interface IUserControlDefault {
        JalvaDor.Serialization.DataObjects.LineStudy DefineDefault(JalvaDor.Serialization.DataObjects.LineStudy defaultObject);
    }
}
