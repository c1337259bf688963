// Stand-in for Unity: WWWForm and UnityWebRequest (a real HTTP request to the host named by UNITY_WEB_HOST). Not Unity's code.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public WWWForm() { }
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal string body = "";
        internal DownloadHandler() { }
        public string text => body;
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation() { }
    }

    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// A request gives up after 10 seconds and then reports a connection error, whereas a Unity
        /// request has no timeout unless one is set.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        string url, method;
        byte[] payload;
        readonly DownloadHandler handler = new DownloadHandler();

        UnityWebRequest() { }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            var sb = new StringBuilder();
            foreach (var f in formData.fields)
                sb.Append(sb.Length > 0 ? "&" : "").Append(WebUtility.UrlEncode(f.Key)).Append('=').Append(WebUtility.UrlEncode(f.Value));
            return new UnityWebRequest { url = uri, method = "POST", payload = Encoding.UTF8.GetBytes(sb.ToString()) };
        }

        public DownloadHandler downloadHandler => handler;
        public string error { get; private set; }

        // Sent at once; the returned operation is already done.
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            string host = Environment.GetEnvironmentVariable("UNITY_WEB_HOST");
            if (string.IsNullOrEmpty(host)) error = "Cannot connect to destination host";
            else
            {
                try
                {
                    var u = new Uri(url);
                    // The scheme, host and port of url are dropped and only its path and query are
                    // sent on, so a request Unity would send to the url's own server goes to this
                    // host instead.
                    string target = host.TrimEnd('/') + u.PathAndQuery;
                    var req = new HttpRequestMessage(new HttpMethod(method), target);
                    if (payload != null)
                    {
                        req.Content = new ByteArrayContent(payload);
                        req.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
                    }
                    using var resp = client.Send(req);
                    handler.body = resp.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    if (!resp.IsSuccessStatusCode) error = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
                catch (Exception) { error = "Cannot connect to destination host"; }
            }
            return new UnityWebRequestAsyncOperation { done = true };
        }

        public void Dispose() { }
    }
}
