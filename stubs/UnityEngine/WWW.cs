// Stand-in for UnityEngine.WWW: file:// reads the file (a path ending in .assetbundle opens that
// folder as a bundle), http:// goes through HttpClient on a background task whose result is handed
// back on the loop's thread. A coroutine that yields a WWW waits until it is done.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum ThreadPriority { Low = 0 }

    public sealed class WWW : YieldInstruction
    {
        static readonly HttpClient http = new HttpClient();

        readonly string url;
        bool done;
        byte[] data = new byte[0];
        string errorValue;
        AssetBundle bundle;
        Texture2D textureValue;

        public ThreadPriority threadPriority;

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                Task.Run(Download);
            else
                ReadFile();
        }

        /// <summary>The local path of a file:// URL (or of a plain path); "file:///" + "/a" and "file://" + "/a" give "/a".</summary>
        static string LocalPath(string url)
        {
            string path = url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? url.Substring(5) : url;
            path = Uri.UnescapeDataString(path);
            if (Path.DirectorySeparatorChar == '/')
                return path.StartsWith("/") ? "/" + path.TrimStart('/') : path;
            path = path.TrimStart('/');
            return path.Length > 1 && path[1] == ':' ? path : "/" + path;
        }

        void ReadFile()
        {
            string path = LocalPath(url);
            if (path.EndsWith(".assetbundle", StringComparison.OrdinalIgnoreCase))
                bundle = new AssetBundle(path);
            else if (File.Exists(path))
                data = File.ReadAllBytes(path);
            else
                errorValue = "Couldn't open file " + path;
            done = true;
            Debug.Log("WWW " + url + (errorValue == null ? " loaded" : " failed: " + errorValue));
        }

        async Task Download()
        {
            byte[] body = null;
            string failure = null;
            try
            {
                using (HttpResponseMessage response = await http.GetAsync(url))
                {
                    body = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                failure = string.IsNullOrEmpty(e.GetBaseException().Message) ? e.Message : e.GetBaseException().Message;
            }
            Engine.Post(() =>
            {
                data = body ?? new byte[0];
                errorValue = failure;
                done = true;
                Debug.Log("WWW " + url + (failure == null ? " loaded" : " failed: " + failure));
            });
        }

        internal override bool KeepWaiting { get { return !done; } }

        public bool isDone { get { return done; } }
        public float progress { get { return done ? 1f : 0f; } }
        public string error { get { return errorValue; } }
        public byte[] bytes { get { return data; } }
        public string text
        {
            get
            {
                if (!done) return "";
                string s = Encoding.UTF8.GetString(data);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }
        /// <summary>The bundle of a .assetbundle URL (empty if the folder is missing); null for other URLs.</summary>
        public AssetBundle assetBundle { get { return bundle; } }
        public Texture2D texture
        {
            get { return textureValue ?? (textureValue = Texture2D.FromBytes(Path.GetFileNameWithoutExtension(url), done ? data : null)); }
        }
    }
}
