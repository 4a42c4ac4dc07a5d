using System.Collections.Generic;
using System.Threading.Tasks;
using Unity.Services.Core.Configuration;
using Unity.Services.Core.Configuration.Internal;
using Unity.Services.Core.Environments.Internal;
using Unity.Services.Core.Internal;
using Unity.Services.Core.Internal.Serialization;

namespace Unity.Services.Core
{
    public static class UnityServices
    {
        internal static ExternalUserIdProperty ExternalUserIdProperty { get; } = new ExternalUserIdProperty();

        public static string ExternalUserId
        {
            get => ExternalUserIdProperty.UserId;
            set => ExternalUserIdProperty.UserId = value;
        }

        /// <summary>
        /// Merges the stored project settings with the options and registers the core components.
        /// </summary>
        public static async Task InitializeAsync(InitializationOptions options)
        {
            // These go into the one process-wide registry, so a second call replaces each
            // component.
            var registry = CoreRegistry.Instance;
            // Registered first, because ProjectConfiguration below takes the serializer from the
            // registry.
            registry.RegisterServiceComponent<IJsonSerializer>(new NewtonsoftSerializer());

            var config = await ConfigurationUtils.ConfigurationLoader.GetConfigAsync();
            var entries = new Dictionary<string, ConfigurationEntry>();
            // Stored settings go in first and options second; swapping the two changes which one
            // FillWith meets last.
            entries.FillWith(config);
            entries.FillWith(options);

            options.TryGetOption(ConfigurationConstants.EnvironmentNameKey, out var environmentName);

            registry.RegisterServiceComponent<IProjectConfiguration>(new ProjectConfiguration(entries, registry.GetServiceComponent<IJsonSerializer>()));
            registry.RegisterServiceComponent<ICloudProjectId>(new CloudProjectId());
            registry.RegisterServiceComponent<IExternalUserId>(new ExternalUserId());
            registry.RegisterServiceComponent<IEnvironments>(new Environments.Internal.Environments { Current = environmentName });
        }
    }
}
