// Stand-in for UnityEngine.Application: the host sets the paths and the cloud project id; OpenURL and Quit are recorded.
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Application
    {
        public static string cloudProjectId = "";

        public static string streamingAssetsPath = Path.Combine(Directory.GetCurrentDirectory(), "StreamingAssets");

        public static string persistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");

        /// <summary>
        /// Fixed to false here, and platform to Android, whereas Unity reports where the code
        /// actually runs.
        /// </summary>
        public static bool isEditor => false;

        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static string LastOpenedUrl { get; private set; }

        public static bool QuitCalled { get; set; }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
            LastOpenedUrl = url;
        }

        public static void Quit()
        {
            EngineLoop.Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
            QuitCalled = true;
        }
    }
}
