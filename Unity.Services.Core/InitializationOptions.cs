using System.Collections.Generic;

namespace Unity.Services.Core
{
    /// <summary>
    /// Settings the caller hands to UnityServices.InitializeAsync; those under the services root
    /// path are merged over the stored project settings.
    /// </summary>
    public class InitializationOptions
    {
        readonly Dictionary<string, string> m_Values = new Dictionary<string, string>();

        public IEnumerable<string> Keys => m_Values.Keys;

        public bool TryGetOption(string key, out string value)
        {
            return m_Values.TryGetValue(key, out value);
        }

        public InitializationOptions SetOption(string key, string value)
        {
            m_Values[key] = value;
            return this;
        }
    }
}
