// Stand-in for the serializer's formats and contexts (Sirenix.Serialization): the DataFormat a value is written in, and the per-call contexts callers pass (always null here).
namespace Sirenix.Serialization
{
    public enum DataFormat
    {
        Binary = 0,
        JSON = 1,
    }

    public sealed class SerializationContext
    {
    }

    public sealed class DeserializationContext
    {
    }
}
