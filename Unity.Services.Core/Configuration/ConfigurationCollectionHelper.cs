/*
 * Extension methods that merge configuration into a mutable dictionary of entries, either from a
 * deserialized key/value array pair or from initialization options. Existing keys are overwritten,
 * so whichever source is applied later wins for shared keys.
 */
using System.Collections.Generic;
using System.Linq;

namespace Unity.Services.Core.Configuration
{
    static class ConfigurationCollectionHelper
    {
        public static void FillWith(this IDictionary<string, ConfigurationEntry> self, SerializableProjectConfiguration config)
        {
            if (config.Keys == null || config.Values == null)
            {
                return;
            }

            // Keys[i] pairs with Values[i], so Values must be at least as long as Keys or indexing
            // throws; a repeated key keeps its last value.
            for (var i = 0; i < config.Keys.Length; i++)
            {
                self.SetOrCreateEntry(config.Keys[i], config.Values[i]);
            }
        }

        public static void FillWith(this IDictionary<string, ConfigurationEntry> self, InitializationOptions options)
        {
            // Only options under the root services path are copied; others are ignored.
            var filteredOptions = options.Keys.Where(key => key.StartsWith(ConfigurationConstants.RootServicesConfigurationPath));
            foreach (var key in filteredOptions)
            {
                string value;
                options.TryGetOption(key, out value);
                // The string converts implicitly into a new writable entry, which replaces any
                // existing entry object, including its read-only flag.
                self[key] = value;
            }
        }

        static void SetOrCreateEntry(this IDictionary<string, ConfigurationEntry> self, string key, ConfigurationEntry entry)
        {
            if (self.TryGetValue(key, out var _))
            {
                self[key] = entry;
            }
            else
            {
                self.Add(key, entry);
            }
        }
    }
}
