using System.IO;
using System.Threading.Tasks;
using UnityEngine;

namespace Unity.Services.Core.Configuration
{
    static class StreamingAssetsUtils
    {
        /// <summary>
        /// Completes synchronously. A missing file yields an empty string, and read errors throw
        /// from this call rather than faulting the task.
        /// </summary>
        public static Task<string> GetFileTextFromStreamingAssetsAsync(string path)
        {
            var tcs = new TaskCompletionSource<string>();

            var path1 = Path.Combine(Application.streamingAssetsPath, path);
            if (File.Exists(path1))
            {
                tcs.SetResult(File.ReadAllText(path1));
            }
            else
            {
                tcs.SetResult(string.Empty);
            }

            return tcs.Task;
        }
    }
}
