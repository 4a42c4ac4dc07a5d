/*
 * Read-only typed lookup over a dictionary of configuration entries, with JSON export through an
 * injected serializer. Each getter returns its default only when the key is absent; a present
 * value is parsed and may throw if malformed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;
using Unity.Services.Core.Internal;
using Unity.Services.Core.Internal.Serialization;

namespace Unity.Services.Core.Configuration
{
    class ProjectConfiguration : Internal.IProjectConfiguration
    {
        string m_JsonCache;
        readonly IReadOnlyDictionary<string, ConfigurationEntry> m_ConfigValues;
        readonly IJsonSerializer m_Serializer;

        internal IJsonSerializer Serializer => m_Serializer;

        public ProjectConfiguration(IReadOnlyDictionary<string, ConfigurationEntry> configValues, IJsonSerializer serializer)
        {
            m_ConfigValues = configValues;
            m_Serializer = serializer;
        }

        public bool GetBool(string key, bool defaultValue = false)
        {
            // Only a case-insensitive "TRUE" gives true, so "1" or "yes" read as false.
            return m_ConfigValues.TryGetValue(key, out var value) ? string.Equals(value, "TRUE", StringComparison.OrdinalIgnoreCase) : defaultValue;
        }

        public int GetInt(string key, int defaultValue = 0)
        {
            // int.Parse uses the current culture and throws FormatException on text such as "abc".
            return m_ConfigValues.TryGetValue(key, out var value) ? int.Parse(value.Value) : defaultValue;
        }

        public float GetFloat(string key, float defaultValue = 0)
        {
            // The invariant culture makes "1.5" parse as 1.5 whatever the device locale.
            return m_ConfigValues.TryGetValue(key, out var value) ? float.Parse(value.Value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public string GetString(string key, [Optional]string defaultValue)
        {
            return m_ConfigValues.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public string ToJson()
        {
            // The JSON is built on first call and never rebuilt, so later entry changes are not
            // reflected; read-only flags are dropped.
            if (m_JsonCache == null)
            {
                var serializableConfigData = m_ConfigValues.ToDictionary(pair => pair.Key, pair => pair.Value.Value);
                m_JsonCache = m_Serializer.Serialize(serializableConfigData);
            }

            return m_JsonCache;
        }
    }
}
