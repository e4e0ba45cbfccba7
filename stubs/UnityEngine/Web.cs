// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm. file:// URLs and local paths are read from disk; http(s)
// URLs to this machine (127.0.0.1, localhost) are real requests made with System.Net.Http; other hosts fail as unreachable.
// A request finishes on a later EngineHost.Tick, so a coroutine that yields it resumes once it is done.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
    public class WWWForm {
        private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
        public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value)))); } }
    }

    public class WWW : CustomYieldInstruction, IDisposable {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
        private byte[] data;
        private AssetBundle bundle;
        private bool disposed;

        public string url { get; private set; }
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get { return data ?? new byte[0]; } }
        /// <summary>
        /// This stays zero until the request is done, unlike Unity, which counts bytes as they
        /// arrive.
        /// </summary>
        public int bytesDownloaded { get { return isDone ? bytes.Length : 0; } }
        public string text { get { return isDone ? new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true).ReadToEnd() : ""; } }
        /// <summary>
        /// Only 0 or 1 here; Unity reports fractions while downloading.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
        /// <summary>The downloaded bytes as a bundle (a ZIP archive); null if they are not one.</summary>
        public AssetBundle assetBundle { get { if (bundle == null && isDone && error == null) bundle = AssetBundle.LoadFromMemory(bytes); return bundle; } }
        public override bool keepWaiting { get { return !isDone; } }

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, new Dictionary<string, string>()) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, headers, -1) { }

        private WWW(string url, byte[] postData, Dictionary<string, string> headers, int cacheVersion) {
            this.url = url;
            string cached = cacheVersion >= 0 ? Caching.FileFor(url, cacheVersion) : null;
            if (cached != null && File.Exists(cached)) { data = File.ReadAllBytes(cached); FinishLater(); return; }
            string path = LocalPath(url);
            if (path != null) {
                if (File.Exists(path)) data = File.ReadAllBytes(path); else error = "Couldn't open file " + path;
                if (cached != null && error == null) File.WriteAllBytes(cached, data);
                FinishLater();
                return;
            }
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https")) { error = "Malformed URL: " + url; FinishLater(); return; }
            if (!uri.IsLoopback) { error = "Cannot resolve destination host"; FinishLater(); return; }
            Task<(byte[], int, string)> task = Send(uri, postData, headers);
            EngineHost.Poll(() => {
                if (disposed) return true;
                if (!task.IsCompleted) return false;
                if (task.IsFaulted || task.IsCanceled) error = task.Exception?.GetBaseException().Message ?? "Request timeout";
                else {
                    (byte[] body, int status, string reason) = task.Result;
                    data = body;
                    if (status >= 400) error = status + " " + reason;
                    else if (cached != null) File.WriteAllBytes(cached, data);
                }
                isDone = true;
                return true;
            });
        }

        private void FinishLater() { EngineHost.Poll(() => { isDone = true; return true; }); }

        /// <summary>The file a URL names: file:// URLs, Android's jar:file://...!/assets/ (the streaming assets folder) and plain paths.</summary>
        private static string LocalPath(string url) {
            if (url.StartsWith("jar:file://")) { int i = url.IndexOf("!/assets/"); return i < 0 ? null : Path.Combine(Application.streamingAssetsPath, url.Substring(i + 9)); }
            if (url.StartsWith("file://")) { string p = url.Substring(7); return Uri.UnescapeDataString(p.StartsWith("/") || Path.IsPathRooted(p) ? p : "/" + p); }
            return url.Contains("://") ? null : url;
        }

        private static async Task<(byte[], int, string)> Send(Uri uri, byte[] postData, Dictionary<string, string> headers) {
            using (HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri)) {
                if (postData != null) request.Content = new ByteArrayContent(postData);
                if (headers != null)
                    foreach (KeyValuePair<string, string> h in headers)
                        if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null) request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false)) {
                    byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    return (body, (int)response.StatusCode, response.ReasonPhrase);
                }
            }
        }

        /// <summary>Like new WWW(url), but keeps the result in the cache (Caching) under this version and reuses it next time.</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, null, null, version); }
        /// <summary>
        /// The crc is ignored here; Unity checks a downloaded bundle against it.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return LoadFromCacheOrDownload(url, version); }
        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }

        /// <summary>Aborts a request still running; it then counts as done, with an error.</summary>
        public void Dispose() {
            if (isDone) return;
            disposed = true; isDone = true; error = "WWW request was aborted";
        }
    }
}
