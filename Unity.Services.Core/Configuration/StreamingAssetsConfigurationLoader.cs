using System;
using System.Threading.Tasks;
using UnityEngine;
using Unity.Services.Core.Internal;
using Unity.Services.Core.Internal.Serialization;

namespace Unity.Services.Core.Configuration
{
    class StreamingAssetsConfigurationLoader : IConfigurationLoader
    {
        readonly IJsonSerializer m_Serializer = CoreRegistry.Instance.GetServiceComponent<IJsonSerializer>();

        public async Task<SerializableProjectConfiguration> GetConfigAsync()
        {
#if UNITY_IOS || UNITY_ANDROID || UNITY_WSA || UNITY_WEBGL
            const string cloudProjectSettingsPath = "ServicesProjectConfiguration.json";
            try
            {
                var fileContents = await StreamingAssetsUtils.GetFileTextFromStreamingAssetsAsync(cloudProjectSettingsPath);
                if (!string.IsNullOrEmpty(fileContents))
                {
                    return m_Serializer.Deserialize<SerializableProjectConfiguration>(fileContents);
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning($"The content of {cloudProjectSettingsPath} is invalid or empty.");
                Debug.LogException(e);
            }
#endif // UNITY_IOS || UNITY_ANDROID || UNITY_WSA || UNITY_WEBGL

            return SerializableProjectConfiguration.Empty;
        }
    }
}
