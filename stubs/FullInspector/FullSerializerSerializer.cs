// Stands in for Full Inspector's FullSerializerSerializer: names the serializer SerializationHelpers uses.
namespace FullInspector
{
    public class FullSerializerSerializer
    {
    }
}
