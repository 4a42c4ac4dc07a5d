namespace Unity.Services.Core.Internal.Serialization
{
    public interface IJsonSerializer : IServiceComponent
    {
        string Serialize<T>(T value);

        T Deserialize<T>(string json);
    }
}
