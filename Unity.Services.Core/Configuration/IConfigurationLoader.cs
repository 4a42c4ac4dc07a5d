/*
 * Contract for asynchronously producing the serializable project configuration from some source.
 */
using System.Threading.Tasks;

namespace Unity.Services.Core.Configuration
{
    interface IConfigurationLoader
    {
        Task<SerializableProjectConfiguration> GetConfigAsync();
    }
}
