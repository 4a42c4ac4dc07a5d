// Stand-in for UnityEngine.Application: the host sets the paths and the cloud project id.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string cloudProjectId = "";

        public static string streamingAssetsPath = Path.Combine(Directory.GetCurrentDirectory(), "StreamingAssets");

        public static string persistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
    }
}
