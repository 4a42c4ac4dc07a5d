// Stand-in for UnityEngine.Networking.UnityWebRequest: real HTTP through HttpClient, run on a pool thread and observed by the loop.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError,
            DataProcessingError,
        }

        /// <summary>
        /// Every request shares this client and gives up after 30 seconds with a "Request timeout"
        /// error, unlike Unity, whose requests have no timeout unless their timeout property is
        /// set.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };

        private readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
        private UnityWebRequestAsyncOperation operation;

        public string url;

        public string method;

        public DownloadHandler downloadHandler;

        public UploadHandler uploadHandler;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public static UnityWebRequest Get(string url) => new UnityWebRequest(url, "GET") { downloadHandler = new DownloadHandlerBuffer() };

        /// <summary>Sends postData as given (UTF-8), as a form-urlencoded body unless a Content-Type header is set.</summary>
        public static UnityWebRequest Post(string url, string postData) => WithBody(url, "POST", Encoding.UTF8.GetBytes(postData ?? ""), "application/x-www-form-urlencoded");

        public static UnityWebRequest Post(string url, WWWForm form) => WithBody(url, "POST", form.data, "application/x-www-form-urlencoded");

        private static UnityWebRequest WithBody(string url, string method, byte[] body, string contentType)
        {
            return new UnityWebRequest(url, method)
            {
                downloadHandler = new DownloadHandlerBuffer(),
                uploadHandler = new UploadHandlerRaw(body) { contentType = contentType },
            };
        }

        public Result result { get; private set; } = Result.InProgress;

        public string error { get; private set; }

        public long responseCode { get; private set; }

        public bool isDone => operation != null && operation.isDone;

        public void SetRequestHeader(string name, string value)
        {
            headers.Add(new KeyValuePair<string, string>(name, value));
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (operation != null)
            {
                throw new InvalidOperationException("UnityWebRequest has already been sent.");
            }
            operation = new UnityWebRequestAsyncOperation(this);
            Task.Run(Run);
            return operation;
        }

        /// <summary>Runs on a pool thread; every field is written before the operation's volatile done flag is set.</summary>
        private async Task Run()
        {
            try
            {
                using var request = new HttpRequestMessage(new HttpMethod(method), url);
                if (uploadHandler != null)
                {
                    request.Content = new ByteArrayContent(uploadHandler.data ?? Array.Empty<byte>());
                    if (!string.IsNullOrEmpty(uploadHandler.contentType))
                    {
                        request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(uploadHandler.contentType);
                    }
                }
                foreach (KeyValuePair<string, string> h in headers)
                {
                    if (request.Content != null && h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                    {
                        request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(h.Value);
                    }
                    else if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value))
                    {
                        request.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
                using HttpResponseMessage response = await Client.SendAsync(request).ConfigureAwait(false);
                byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                responseCode = (long)response.StatusCode;
                DownloadHandler handler = downloadHandler;
                if (handler != null)
                {
                    handler.data = body;
                }
                if (response.IsSuccessStatusCode)
                {
                    result = Result.Success;
                }
                else
                {
                    result = Result.ProtocolError;
                    error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                result = Result.ConnectionError;
                error = e is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host (" + e.Message + ")";
            }
            operation.Finish();
        }

        /// <summary>Nothing to release: the HTTP client is shared and the response is already read.</summary>
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Done as soon as the response has arrived (a volatile flag set by the pool thread); the
    /// completed event is raised later on the main thread by a frame updater.
    /// </summary>
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        private static readonly List<UnityWebRequestAsyncOperation> pending = new List<UnityWebRequestAsyncOperation>();
        private volatile bool arrived;

        static UnityWebRequestAsyncOperation()
        {
            EngineLoop.FrameUpdaters.Add(RaiseCompleted);
        }

        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            webRequest = request;
            lock (pending)
            {
                pending.Add(this);
            }
        }

        public UnityWebRequest webRequest { get; }

        public override bool isDone => arrived;

        internal void Finish() => arrived = true;

        private static void RaiseCompleted()
        {
            List<UnityWebRequestAsyncOperation> ready;
            lock (pending)
            {
                ready = pending.FindAll(op => op.arrived);
                pending.RemoveAll(op => op.arrived);
            }
            ready.ForEach(op => op.Complete());
        }
    }

    public class DownloadHandler
    {
        public byte[] data { get; internal set; }

        public string text => data == null ? "" : Encoding.UTF8.GetString(data);
    }

    public class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public class UploadHandler
    {
        public byte[] data { get; protected set; }

        public string contentType;
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) => this.data = data;
    }
}
