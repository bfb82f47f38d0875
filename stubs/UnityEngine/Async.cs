// Stand-in for the Unity engine: yield instructions, AsyncOperation, WWW/WWWForm as real HTTP through
// HttpClient (so HTTP_PROXY is honoured, for https too), and scene loading, which gives an empty scene
// or the scene's layout file (Resources/Scenes/<name>.prefab) when there is one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Coroutine bookkeeping, yield types, WWW requests that run on a worker thread and set isDone
    /// last, and a scene manager that queues loads until LoadPending runs them.
    /// </summary>
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal int waitFrame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; } = true;
        /// <summary>
        /// This is only ever 0 or 1, where Unity reports partial progress.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        /// <summary>
        /// The scene loader never reads this, so a load goes ahead even when it is false, where
        /// Unity holds the load back.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
    }

    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        internal readonly List<(string name, byte[] data, string fileName, string mime)> files = new List<(string, byte[], string, string)>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, "file.dat", "application/octet-stream"); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, "application/octet-stream"); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { files.Add((fieldName, contents, fileName, mimeType)); }

        internal HttpContent ToContent()
        {
            if (files.Count == 0) return new FormUrlEncodedContent(fields);
            MultipartFormDataContent m = new MultipartFormDataContent();
            foreach (KeyValuePair<string, string> f in fields) m.Add(new StringContent(f.Value), f.Key);
            foreach (var f in files)
            {
                ByteArrayContent c = new ByteArrayContent(f.data ?? new byte[0]);
                c.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(f.mime);
                m.Add(c, f.name, f.fileName);
            }
            return m;
        }
    }

    public class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient(new HttpClientHandler { Proxy = new HttpProxy() }) { Timeout = TimeSpan.FromSeconds(30) };
        private volatile bool mDone;
        private byte[] mBytes = new byte[0];
        private string mError;
        private Texture2D mTexture;

        public string url { get; private set; }

        public WWW(string url) { Start(url, null, null); }
        public WWW(string url, WWWForm form) { Start(url, form.ToContent(), null); }
        public WWW(string url, byte[] postData) { Start(url, new ByteArrayContent(postData ?? new byte[0]), null); }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) { Start(url, new ByteArrayContent(postData ?? new byte[0]), headers); }

        private void Start(string u, HttpContent body, Dictionary<string, string> headers)
        {
            url = u;
            Task.Run(async () =>
            {
                try
                {
                    if (u.StartsWith("file://"))
                    {
                        mBytes = File.ReadAllBytes(new Uri(u).LocalPath);
                        return;
                    }
                    using (HttpRequestMessage req = new HttpRequestMessage(body == null ? HttpMethod.Get : HttpMethod.Post, u))
                    {
                        req.Content = body;
                        if (headers != null)
                            foreach (KeyValuePair<string, string> h in headers)
                                if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && body != null)
                                    body.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        using (HttpResponseMessage res = await client.SendAsync(req))
                        {
                            mBytes = await res.Content.ReadAsByteArrayAsync();
                            if (!res.IsSuccessStatusCode) mError = (int)res.StatusCode + " " + res.ReasonPhrase;
                        }
                    }
                }
                catch (Exception e)
                {
                    mError = e.InnerException?.Message ?? e.Message;
                }
                finally
                {
                    mDone = true;
                }
            });
        }

        public bool isDone { get { return mDone; } }
        public float progress { get { return mDone ? 1f : 0f; } }
        public string error { get { return mDone ? mError : null; } }
        public byte[] bytes { get { return mDone ? mBytes : new byte[0]; } }
        public string text { get { return mDone ? Encoding.UTF8.GetString(mBytes) : ""; } }
        public Texture2D texture
        {
            get
            {
                if (mTexture == null && mDone)
                {
                    mTexture = new Texture2D(1, 1);
                    mTexture.LoadImage(mBytes);
                }
                return mTexture;
            }
        }
        // Bundles are not built for the stand-in: a fetched bundle is empty.
        public AssetBundle assetBundle { get { return mDone && mError == null ? new AssetBundle { name = url } : null; } }
        /// <summary>
        /// This does nothing here, while Unity aborts a request still in progress.
        /// </summary>
        public void Dispose() { }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? "").Replace("%20", "+"); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString((s ?? "").Replace("+", " ")); }

        // The default proxy that http requests take (HTTP_PROXY), for https requests too.
        private sealed class HttpProxy : IWebProxy
        {
            public ICredentials Credentials { get; set; }
            public Uri GetProxy(Uri u) { return HttpClient.DefaultProxy.GetProxy(AsHttp(u)); }
            public bool IsBypassed(Uri u) { return HttpClient.DefaultProxy.IsBypassed(AsHttp(u)); }
            private static Uri AsHttp(Uri u) { return new UriBuilder(u) { Scheme = "http" }.Uri; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    // Loading is done at the end of the frame, as the player does: the objects not kept by DontDestroyOnLoad go.
    public static class SceneManager
    {
        internal static string current = "";
        private static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> pending = new List<(string, LoadSceneMode, AsyncOperation)>();
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return new Scene { name = current }; }
        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadSceneAsync(sceneName, mode); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation { isDone = false };
            pending.Add((sceneName, mode, op));
            return op;
        }

        internal static void LoadPending()
        {
            foreach (var p in pending.ToArray())
            {
                pending.Remove(p);
                if (p.mode == LoadSceneMode.Single) Host.ClearScene();
                string layout = Path.Combine(Host.ResourcesDir ?? "", "Scenes", p.name + ".prefab");
                // A scene with no layout file still clears the old scene and becomes current,
                // where Unity logs an error and loads nothing.
                if (File.Exists(layout)) Object.Instantiate(Resources.LoadLayout(layout, p.name)).name = p.name;
                current = p.name;
                p.op.isDone = true;
                sceneLoaded?.Invoke(new Scene { name = p.name }, p.mode);
            }
        }
    }
}
