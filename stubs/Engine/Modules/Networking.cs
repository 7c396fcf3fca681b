// Stand-in for Unity's UnityWebRequest (UnityEngine.Networking): real HTTP through HttpClient.
// The game's host names (*.app-server.example) are mapped to EngineLoop.ServerAddress on this
// machine; any other address is refused as a network error. A reply is seen on a later frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// A Task takes the place of Unity's native operation: isDone follows the task, and Complete
    /// blocks until the task ends.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal Task task;

        public bool isDone { get { return task == null || task.IsCompleted; } }

        internal void Complete()
        {
            if (task != null) { task.Wait(); }
        }
    }
}

namespace UnityEngine.Networking
{
    public class UploadHandlerRaw
    {
        internal readonly byte[] data;

        public UploadHandlerRaw(byte[] data)
        {
            this.data = data;
        }
    }

    public class DownloadHandlerBuffer
    {
        public string text { get; internal set; } = string.Empty;
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbPOST = "POST";

        static readonly HttpClient client = new HttpClient();

        readonly string method;
        readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>();
        readonly Dictionary<string, string> responseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public string url { get; set; }
        public UploadHandlerRaw uploadHandler { get; set; }
        public DownloadHandlerBuffer downloadHandler { get; set; }
        public int timeout { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get { return responseCode >= 400; } }

        public void SetRequestHeader(string name, string value)
        {
            requestHeaders[name] = value;
        }

        public string GetResponseHeader(string name)
        {
            string value;
            return responseHeaders.TryGetValue(name, out value) ? value : null;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation();
            op.task = Task.Run(Send);
            return op;
        }

        static string MapToThisMachine(string url)
        {
            Uri uri = new Uri(url);
            if (uri.Host.EndsWith("app-server.example", StringComparison.Ordinal) && EngineLoop.ServerAddress != null)
            {
                return EngineLoop.ServerAddress.TrimEnd('/') + uri.PathAndQuery;
            }
            return url;
        }

        async Task Send()
        {
            try
            {
                Uri target = new Uri(MapToThisMachine(url));
                if (!target.IsLoopback) { throw new HttpRequestException("Cannot resolve destination host " + target.Host); }
                HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method), target);
                message.Content = new ByteArrayContent(uploadHandler != null ? uploadHandler.data : new byte[0]);
                foreach (KeyValuePair<string, string> header in requestHeaders)
                {
                    if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value ?? string.Empty))
                    {
                        message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                }
                // A timeout of zero or less becomes 60 seconds here, unlike Unity, where zero
                // means no timeout.
                using (var cts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(timeout > 0 ? timeout : 60)))
                {
                    HttpResponseMessage response = await client.SendAsync(message, cts.Token);
                    responseCode = (long)response.StatusCode;
                    // Only the response's own headers are kept, not content headers such as
                    // Content-Type, so GetResponseHeader gives null for those here, unlike Unity.
                    foreach (KeyValuePair<string, IEnumerable<string>> header in response.Headers)
                    {
                        responseHeaders[header.Key] = header.Value.FirstOrDefault();
                    }
                    string body = await response.Content.ReadAsStringAsync();
                    if (downloadHandler != null) { downloadHandler.text = body; }
                    if (isHttpError) { error = "HTTP/1.1 " + responseCode; }
                }
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.Message;
            }
        }

        /// <summary>
        /// Does nothing in this stub; Unity's Dispose releases the request's native resources.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
