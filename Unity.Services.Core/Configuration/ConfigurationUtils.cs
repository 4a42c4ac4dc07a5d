/*
 * Holds one shared loader, created once, that reads configuration from streaming assets.
 */
namespace Unity.Services.Core.Configuration
{
    static class ConfigurationUtils
    {
        static IConfigurationLoader s_ConfigurationLoader = new StreamingAssetsConfigurationLoader();

        public static IConfigurationLoader ConfigurationLoader => s_ConfigurationLoader;
    }
}
