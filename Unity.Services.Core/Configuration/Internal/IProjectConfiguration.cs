using System.Runtime.InteropServices;
using Unity.Services.Core.Internal;

namespace Unity.Services.Core.Configuration.Internal
{
    public interface IProjectConfiguration : IServiceComponent
    {
        bool GetBool(string key, bool defaultValue = false);

        int GetInt(string key, int defaultValue = 0);

        float GetFloat(string key, float defaultValue = 0);

        /// <summary>
        /// Leaving out defaultValue passes null, as [Optional] names no default.
        /// </summary>
        string GetString(string key, [Optional]string defaultValue);

        string ToJson();
    }
}
