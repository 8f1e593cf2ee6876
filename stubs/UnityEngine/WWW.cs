// Plain stand-in of the Unity engine/player, written for this project from the game's calls; not Unity's code.
// WWW: real HTTP through HttpClient. A request is done by the next frame: UnityHost.Engine.Frame waits
// for it (bounded by the timeout) before anything else runs in that frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using UnityHost;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        internal static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);
        static readonly HttpClient client = new HttpClient { Timeout = Timeout };

        readonly string m_url;
        readonly CancellationTokenSource m_cancel = new CancellationTokenSource();
        Task<HttpResponseMessage> m_request;
        bool m_done;
        byte[] m_bytes;
        string m_error;
        Dictionary<string, string> m_headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        Texture2D m_texture;
        AssetBundle m_bundle;
        bool m_cacheOnDone;
        int m_version;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData, Hashtable headers)
        {
            m_url = url;
            Engine.pendingWWW.Add(this);
            try
            {
                HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null)
                {
                    req.Content = new ByteArrayContent(postData);
                    req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                if (headers != null)
                    foreach (DictionaryEntry h in headers)
                    {
                        string key = h.Key.ToString(), value = h.Value == null ? "" : h.Value.ToString();
                        if (key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase) && req.Content != null)
                        {
                            req.Content.Headers.Remove(key);
                            req.Content.Headers.TryAddWithoutValidation(key, value);
                        }
                        else req.Headers.TryAddWithoutValidation(key, value);
                    }
                m_request = client.SendAsync(req, m_cancel.Token);
            }
            catch (Exception e)
            {
                m_error = e.Message;   // a bad address: reported when the request is done, next frame
            }
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            // Always downloads and, on success, only records url#version in Caching.cached; unlike
            // Unity, it never loads an already cached version instead of downloading.
            WWW w = new WWW(url);
            w.m_cacheOnDone = true;
            w.m_version = version;
            return w;
        }

        // Called by the host at the start of a frame: wait for the answer and take it in.
        internal void Complete()
        {
            if (m_done) return;
            try
            {
                if (m_request != null)
                {
                    if (!m_request.Wait(Timeout + TimeSpan.FromSeconds(1))) throw new TimeoutException("Request timeout");
                    using (HttpResponseMessage resp = m_request.Result)
                    {
                        m_bytes = resp.Content.ReadAsByteArrayAsync().Result;
                        foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Headers)
                            m_headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Content.Headers)
                            m_headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        m_headers["STATUS"] = "HTTP/" + resp.Version + " " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
                        if (!resp.IsSuccessStatusCode) m_error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                Exception inner = e is AggregateException && e.InnerException != null ? e.InnerException : e;
                if (inner is TaskCanceledException) m_error = m_cancel.IsCancellationRequested ? "Aborted" : "Request timeout";
                else m_error = inner.InnerException != null && !inner.Message.Contains(inner.InnerException.Message)
                    ? inner.Message + " (" + inner.InnerException.Message + ")" : inner.Message;
            }
            if (m_bytes == null) m_bytes = new byte[0];
            m_done = true;
            if (m_cacheOnDone && m_error == null) Caching.cached.Add(m_url + "#" + m_version);
        }

        public bool isDone { get { return m_done; } }
        /// <summary>
        /// Jumps from 0 straight to 1 in this stub; Unity reports intermediate values while the
        /// download runs.
        /// </summary>
        public float progress { get { return m_done ? 1f : 0f; } }
        public string error { get { return m_done ? m_error : null; } }
        public Dictionary<string, string> responseHeaders { get { return m_done ? m_headers : new Dictionary<string, string>(); } }

        public string text
        {
            get
            {
                if (!m_done) return "";
                string s = System.Text.Encoding.UTF8.GetString(m_bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        public Texture2D texture
        {
            get
            {
                // A 1x1 placeholder that ignores the downloaded bytes, unlike Unity, which decodes
                // the received image data into the texture.
                if (m_texture == null) { m_texture = new Texture2D(1, 1); m_texture.name = m_url; }
                return m_texture;
            }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (!m_done || m_error != null) return null;
                if (m_bundle == null) { m_bundle = new AssetBundle(m_bytes); m_bundle.name = m_url; }
                return m_bundle;
            }
        }

        public void Dispose()
        {
            if (!m_done) m_cancel.Cancel();
            m_done = true;
            Engine.pendingWWW.Remove(this);
        }

        public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
    }

    public class WWWForm
    {
        public WWWForm() { }
        /// <summary>
        /// A new empty table on every call in this stub, unlike Unity, which supplies the form's
        /// Content-Type header.
        /// </summary>
        public Hashtable headers { get { return new Hashtable(); } }
    }
}
