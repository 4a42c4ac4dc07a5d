/*
 * Parallel arrays for JSON and Unity serialization; Empty leaves both null, which FillWith treats
 * as nothing to add.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace Unity.Services.Core.Configuration
{
    [Serializable]
    struct SerializableProjectConfiguration
    {
        [JsonRequired]
        [SerializeField]
        internal string[] Keys;

        [JsonRequired]
        [SerializeField]
        internal ConfigurationEntry[] Values;

        public static SerializableProjectConfiguration Empty => new SerializableProjectConfiguration();
    }
}
