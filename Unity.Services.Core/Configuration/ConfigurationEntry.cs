/*
 * One configuration value plus a read-only flag, stored in private serialized fields that JSON
 * must supply; the public getters are excluded from JSON so each value is written once.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Unity.Services.Core.Configuration
{
    [System.Serializable]
    class ConfigurationEntry
    {
        [JsonRequired]
        [SerializeField]
        string m_Value;

        [JsonRequired]
        [SerializeField]
        bool m_IsReadOnly = false;

        [JsonIgnore]
        public string Value => m_Value;

        [JsonIgnore]
        public bool IsReadOnly => m_IsReadOnly;

        public bool TrySetValue(string value)
        {
            if (IsReadOnly)
            {
                return false;
            }

            m_Value = value;
            return true;
        }

        /// <summary>
        /// The conversions let entries and strings be used interchangeably: a null entry reads as
        /// null, and a string becomes a writable entry.
        /// </summary>
        public static implicit operator string(ConfigurationEntry entry)
        {
            return entry?.Value;
        }

        public static implicit operator ConfigurationEntry(string value)
        {
            return new ConfigurationEntry
            {
                m_Value = value
            };
        }
    }
}
