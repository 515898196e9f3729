/*
 * Serialize takes an optional target, null by default, and Deserialize loads from source.
 */
namespace JalvaDor.Serialization {
    internal interface ISerializer<T> where T : class {
        T Serialize(T serialized = null);
        void Deserialize(T source);
    }
}
