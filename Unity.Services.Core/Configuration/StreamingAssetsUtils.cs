using System.IO;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Networking;

namespace Unity.Services.Core.Configuration
{
    static class StreamingAssetsUtils
    {
        /// <summary>
        /// A file completes at once; where the folder is a URL (inside the Android package, or on
        /// WebGL) the text is read by a web request. A missing file or failed request yields an
        /// empty string, and file read errors throw from this call rather than faulting the task.
        /// </summary>
        public static Task<string> GetFileTextFromStreamingAssetsAsync(string path)
        {
            var tcs = new TaskCompletionSource<string>();

            var fullPath = Path.Combine(Application.streamingAssetsPath, path);
            if (fullPath.Contains("://"))
            {
                var request = UnityWebRequest.Get(fullPath);
                request.SendWebRequest().completed += _ => tcs.SetResult(request.result == UnityWebRequest.Result.Success ? request.downloadHandler.text : string.Empty);
            }
            else if (File.Exists(fullPath))
            {
                tcs.SetResult(File.ReadAllText(fullPath));
            }
            else
            {
                tcs.SetResult(string.Empty);
            }

            return tcs.Task;
        }
    }
}
