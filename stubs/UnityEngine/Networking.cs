// Stand-in for the game engine's web requests (WWW, WWWForm, UnityWebRequest): real HTTP through
// HttpClient. A frame that waits on a request waits until it has its answer, so runs repeat.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    internal sealed class Http
    {
        /// <summary>
        /// Requests give up after 30 seconds and report the timeout as their error, while
        /// UnityWebRequest has no timeout by default.
        /// </summary>
        private static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };
        private readonly Task task;
        internal string text = "";
        internal string error;
        internal long code;

        internal Http(string url, string method, byte[] body, IEnumerable<KeyValuePair<string, string>> headers)
        {
            HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), url);
            if (body != null) request.Content = new ByteArrayContent(body);
            foreach (KeyValuePair<string, string> h in headers ?? Enumerable.Empty<KeyValuePair<string, string>>())
            {
                if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                {
                    if (request.Content != null) request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
                else
                {
                    request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            }
            task = Send(request);
        }

        private async Task Send(HttpRequestMessage request)
        {
            try
            {
                HttpResponseMessage response = await client.SendAsync(request);
                code = (int)response.StatusCode;
                text = await response.Content.ReadAsStringAsync();
                // A status of 400 or more is an error, as in the engine.
                if (code >= 400) error = code + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        /// <summary>
        /// Blocks for up to 30 seconds, so reading isDone, text or error holds the frame until the
        /// answer arrives; in Unity, isDone returns at once and the request completes in the
        /// background over later frames.
        /// </summary>
        internal bool Done() { return task.Wait(TimeSpan.FromSeconds(30)); }
    }

    public class WWW : CustomYieldInstruction
    {
        private readonly Http http;

        public WWW(string url) { http = new Http(url, "GET", null, null); }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            http = new Http(url, postData == null ? "GET" : "POST", postData, headers);
        }

        public bool isDone { get { return http.Done(); } }
        public string text { get { http.Done(); return http.text; } }
        public string error { get { http.Done(); return http.error; } }
        public override bool keepWaiting { get { return !isDone; } }
    }

    public class WWWForm
    {
        private readonly List<string> fields = new List<string>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? ""));
        }

        public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }

        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }
    }
}

namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        internal byte[] data;
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequest request;

        public override bool isDone { get { return request.Finish(); } }
    }

    public class UnityWebRequest
    {
        private readonly string url;
        private readonly string method;
        private readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        private Http http;
        public UploadHandler uploadHandler;
        public DownloadHandler downloadHandler;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public void SetRequestHeader(string name, string value) { headers[name] = value; }

        public UnityWebRequestAsyncOperation Send()
        {
            http = new Http(url, method, uploadHandler?.data, headers);
            return new UnityWebRequestAsyncOperation { request = this };
        }

        internal bool Finish()
        {
            bool done = http.Done();
            if (done && downloadHandler != null) downloadHandler.text = http.text;
            return done;
        }

        public void Dispose() { http = null; }

        public long responseCode { get { return http != null && Finish() ? http.code : 0; } }
        public string error { get { return http != null && Finish() ? http.error : null; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static string pending;
        private static string active;

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        // The named scene is built at the end of the frame; objects kept with DontDestroyOnLoad stay.
        public static void LoadScene(string sceneName) { pending = sceneName; }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            foreach (GameObject go in Engine.roots.ToList())
            {
                if (!go.persistent) Engine.Destroy(go, true);
            }
            active = name;
            Host.Print("scene: " + name);
            Host.Build(name);
        }

        internal static void Reset()
        {
            pending = null;
            active = null;
        }
    }
}
