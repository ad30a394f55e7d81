// Stand-in for UnityEngine.Networking (UnityWebRequest, UnityWebRequestAssetBundle, DownloadHandler,
// DownloadHandlerAssetBundle), AssetBundle and WWW: real HTTP over one shared HttpClient. A request runs in the
// background; isDone waits for the whole answer (the game polls it from coroutines). An asset bundle
// "opens" whatever bytes were downloaded, and each asset loaded from it is a blank one (no art).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient s_client = new HttpClient();

        readonly string m_url, m_method, m_contentType;
        readonly byte[] m_body;
        CancellationTokenSource m_cancel;
        Task m_task;
        UnityWebRequestAsyncOperation m_op;
        volatile bool m_done;
        bool m_networkError;
        long m_received, m_length = -1;

        internal UnityWebRequest(string url, string method, byte[] body, string contentType)
        {
            m_url = url; m_method = method; m_body = body; m_contentType = contentType;
            downloadHandler = new DownloadHandler();
        }

        /// <summary>Unity's old Post(url, string): the body goes out URL-escaped, as application/x-www-form-urlencoded.</summary>
        public static UnityWebRequest Post(string uri, string postData)
        {
            return new UnityWebRequest(uri, "POST", Encoding.UTF8.GetBytes(Uri.EscapeDataString(postData ?? "")), "application/x-www-form-urlencoded");
        }
        /// <summary>The body goes out as raw UTF-8 bytes.</summary>
        public static UnityWebRequest Put(string uri, string bodyData)
        {
            return new UnityWebRequest(uri, "PUT", Encoding.UTF8.GetBytes(bodyData ?? ""), "application/octet-stream");
        }

        public string url { get { return m_url; } }
        public string method { get { return m_method; } }
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        /// <summary>Waits (in real time) for the answer, so that on the simulated clock a request is done when first polled.</summary>
        public bool isDone { get { if (m_task != null && !m_done) m_task.Wait(TimeSpan.FromSeconds(30)); return m_done; } }
        /// <summary>Wait for the answer as isDone does (the game may read them first).</summary>
        public bool isNetworkError { get { return isDone && m_networkError; } }
        public bool isHttpError { get { return isDone && !m_networkError && responseCode >= 400; } }
        public float downloadProgress
        {
            get
            {
                if (m_done) return 1f;
                long len = Interlocked.Read(ref m_length), got = Interlocked.Read(ref m_received);
                return len > 0 ? Math.Min(1f, (float)got / len) : 0f;
            }
        }

        /// <summary>
        /// The request starts at once on a pool thread; unlike Unity, whose isDone returns at once,
        /// reading isDone here blocks up to 30 seconds and gives false if the answer has not come.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_op != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its state cannot be changed");
            m_op = new UnityWebRequestAsyncOperation(this);
            m_cancel = new CancellationTokenSource();
            CancellationToken ct = m_cancel.Token;
            m_task = Task.Run(() => Run(ct));
            return m_op;
        }

        async Task Run(CancellationToken ct)
        {
            try
            {
                using (HttpRequestMessage req = new HttpRequestMessage(new HttpMethod(m_method), m_url))
                {
                    if (m_body != null)
                    {
                        req.Content = new ByteArrayContent(m_body);
                        req.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(m_contentType);
                    }
                    using (HttpResponseMessage res = await s_client.SendAsync(req, HttpCompletionOption.ResponseHeadersRead, ct))
                    {
                        Interlocked.Exchange(ref m_length, res.Content.Headers.ContentLength ?? -1);
                        MemoryStream ms = new MemoryStream();
                        using (Stream s = await res.Content.ReadAsStreamAsync(ct))
                        {
                            byte[] buf = new byte[16384];
                            int n;
                            while ((n = await s.ReadAsync(buf, 0, buf.Length, ct)) > 0) { ms.Write(buf, 0, n); Interlocked.Add(ref m_received, n); }
                        }
                        if (downloadHandler != null) downloadHandler.m_data = ms.ToArray();
                        responseCode = (long)res.StatusCode;
                        if (responseCode >= 400) error = "HTTP/" + res.Version + " " + responseCode + " " + res.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                m_networkError = true;
                responseCode = 0;
                if (ct.IsCancellationRequested) error = "Request aborted";
                else if (e is OperationCanceledException) error = "Request timeout";
                else if (e is HttpRequestException && e.InnerException is SocketException && ((SocketException)e.InnerException).SocketErrorCode == SocketError.HostNotFound) error = "Cannot resolve destination host";
                else if (e is HttpRequestException) error = "Cannot connect to destination host";
                else error = e.Message;
            }
            finally
            {
                m_done = true;
                m_op.isDone = true;
            }
        }

        public void Dispose()
        {
            if (m_cancel != null && !m_done) m_cancel.Cancel();
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest r) { webRequest = r; }
        public UnityWebRequest webRequest { get; private set; }
    }

    public class DownloadHandler
    {
        internal byte[] m_data;
        public byte[] data { get { return m_data; } }
        public string text
        {
            get
            {
                if (m_data == null) return "";
                int skip = m_data.Length >= 3 && m_data[0] == 0xEF && m_data[1] == 0xBB && m_data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_data, skip, m_data.Length - skip);
            }
        }
    }

    public sealed class DownloadHandlerAssetBundle : DownloadHandler
    {
        readonly string m_name;
        AssetBundle m_bundle;
        internal DownloadHandlerAssetBundle(string url)
        {
            string path = url;
            try { path = new Uri(url).AbsolutePath; } catch (UriFormatException) { }
            m_name = Path.GetFileName(path.TrimEnd('/'));
        }

        /// <summary>The bundle of a finished request; a network error throws, as in Unity; null when the answer is no bundle (Unity logs an error).</summary>
        public static AssetBundle GetContent(UnityWebRequest www)
        {
            DownloadHandlerAssetBundle h = www.downloadHandler as DownloadHandlerAssetBundle;
            if (h == null) throw new InvalidOperationException("The UnityWebRequest has no DownloadHandlerAssetBundle");
            if (www.isNetworkError) throw new InvalidOperationException(www.error);
            if (!www.isDone || www.isHttpError || h.m_data == null)
            {
                Debug.LogError("Failed to load an AssetBundle from " + www.url + (www.error != null ? ": " + www.error : ""));
                return null;
            }
            if (h.m_bundle == null) h.m_bundle = new AssetBundle { name = h.m_name };
            return h.m_bundle;
        }
    }

    public static class UnityWebRequestAssetBundle
    {
        /// <summary>
        /// version and crc are ignored here; Unity uses the version for its cache and checks the
        /// CRC unless it is 0.
        /// </summary>
        public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc)
        {
            UnityWebRequest r = new UnityWebRequest(uri, "GET", null, null);
            r.downloadHandler = new DownloadHandlerAssetBundle(uri);
            return r;
        }
    }
}

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly Dictionary<string, Object> m_assets = new Dictionary<string, Object>();
        bool m_unloaded;

        /// <summary>A blank asset of type T with that name (the same one each time); null once the bundle is unloaded.</summary>
        public T LoadAsset<T>(string name) where T : Object
        {
            if (m_unloaded) { Debug.LogError("AssetBundle " + this.name + " has been unloaded"); return null; }
            string key = typeof(T).FullName + ":" + name;
            Object o;
            if (!m_assets.TryGetValue(key, out o) || !o)
            {
                o = (Object)Activator.CreateInstance(typeof(T), true);
                o.name = name;
                m_assets[key] = o;
            }
            return (T)o;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (Object o in m_assets.Values) DestroyImmediate(o);
            m_assets.Clear();
            m_unloaded = true;
        }
    }

    /// <summary>The old WWW download: starts a GET at once; yield it to wait for the answer.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest m_request;
        public WWW(string url)
        {
            m_request = new UnityWebRequest(url, "GET", null, null);
            m_request.SendWebRequest();
        }
        public string url { get { return m_request.url; } }
        public bool isDone { get { return m_request.isDone; } }
        public override bool keepWaiting { get { return !m_request.isDone; } }
        /// <summary>Null while running or when the download succeeded.</summary>
        public string error { get { return m_request.isDone ? m_request.error : null; } }
        /// <summary>A new blank texture (art is not rebuilt).</summary>
        public Texture2D texture
        {
            get
            {
                Texture2D t = (Texture2D)Activator.CreateInstance(typeof(Texture2D), true);
                t.name = m_request.url;
                return t;
            }
        }
        public void Dispose() { m_request.Dispose(); }
    }
}
