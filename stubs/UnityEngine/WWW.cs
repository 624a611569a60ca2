// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm, real HTTP (WWW_SERVER redirects every request).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine {
    public class WWWForm {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        /// <summary>The fields, application/x-www-form-urlencoded.</summary>
        public byte[] data {
            get {
                var sb = new StringBuilder();
                foreach (var f in fields) sb.Append(sb.Length > 0 ? "&" : "").Append(WebUtility.UrlEncode(f.Key)).Append('=').Append(WebUtility.UrlEncode(f.Value));
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
        public Dictionary<string, string> headers {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        readonly Task task;
        byte[] result;
        string failure;
        internal static int s_InFlight;

        public string url { get; private set; }
        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }) { }
        /// <summary>GET without postData, else POST; runs in the background.</summary>
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) {
            this.url = url;
            string target = Target(url);
            Interlocked.Increment(ref s_InFlight);
            task = Task.Run(async () => {
                try {
                    var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target);
                    if (postData != null) req.Content = new ByteArrayContent(postData);
                    if (headers != null)
                        foreach (var h in headers)
                            if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null) req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    using (HttpResponseMessage res = await client.SendAsync(req, cancel.Token)) {
                        result = await res.Content.ReadAsByteArrayAsync();
                        if (!res.IsSuccessStatusCode) failure = (int)res.StatusCode + " " + res.ReasonPhrase;
                    }
                } catch (Exception e) {
                    failure = cancel.IsCancellationRequested ? "Aborted" : e is OperationCanceledException ? "Request timeout" : e.Message;
                }
            });
            task.ContinueWith(t => Interlocked.Decrement(ref s_InFlight), TaskContinuationOptions.ExecuteSynchronously);
        }

        // With WWW_SERVER set, scheme, host and port are replaced by it; path and query are kept.
        static string Target(string url) {
            string server = Environment.GetEnvironmentVariable("WWW_SERVER");
            if (string.IsNullOrEmpty(server) || url == null) return url;
            int start = url.IndexOf("://", StringComparison.Ordinal);
            int slash = url.IndexOf('/', start < 0 ? 0 : start + 3);
            return server.TrimEnd('/') + (slash < 0 ? "/" : url.Substring(slash));
        }

        public bool isDone { get { return task.IsCompleted; } }
        public override bool keepWaiting { get { return !isDone; } }
        /// <summary>
        /// Only 0 before the request completes and 1 after it, unlike Unity, whose WWW reports the
        /// fraction downloaded so far.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        /// <summary>Null on success; the failure or the HTTP status otherwise (null while running).</summary>
        public string error { get { return isDone ? failure : null; } }
        public byte[] bytes { get { return isDone && result != null ? result : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public void Dispose() { cancel.Cancel(); }
    }
}
