// Stands in for Full Inspector's SerializationHelpers: content is written and read with Newtonsoft.Json.
using Newtonsoft.Json;

namespace FullInspector
{
    public static class SerializationHelpers
    {
        static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };

        /// <summary>
        /// TSerializer is ignored here; Full Inspector serializes with it, not with
        /// Newtonsoft.Json.
        /// </summary>
        public static string SerializeToContent<T, TSerializer>(T _value) where TSerializer : FullSerializerSerializer
        {
            return JsonConvert.SerializeObject(_value, typeof(T), s_Settings);
        }

        public static T DeserializeFromContent<T, TSerializer>(string _content) where TSerializer : FullSerializerSerializer
        {
            return JsonConvert.DeserializeObject<T>(_content, s_Settings);
        }
    }
}
