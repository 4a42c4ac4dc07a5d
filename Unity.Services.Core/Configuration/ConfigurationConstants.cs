namespace Unity.Services.Core.Configuration
{
    static class ConfigurationConstants
    {
        public const string RootServicesConfigurationPath = "com.unity.services";

        /// <summary>
        /// Gives "com.unity.services.core.environment-name", the literal the example program
        /// passes.
        /// </summary>
        public const string EnvironmentNameKey = RootServicesConfigurationPath + ".core.environment-name";
    }
}
