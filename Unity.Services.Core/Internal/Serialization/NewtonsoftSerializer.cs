using Newtonsoft.Json;

namespace Unity.Services.Core.Internal.Serialization
{
    /// <summary>
    /// Hands the JSON work to Newtonsoft.Json.
    /// </summary>
    class NewtonsoftSerializer : IJsonSerializer
    {
        public string Serialize<T>(T value)
        {
            // Uses Newtonsoft's default settings; a null value gives "null".
            return JsonConvert.SerializeObject(value);
        }

        public T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
