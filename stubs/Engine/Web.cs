// Stand-in for Unity's UnityEngine.Networking (Unity is not available here): real HTTP GET, sent and read at once; STUB_WEB_BASE redirects every request.
using System;
using System.Net.Http;
using System.Text;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// This stub gives up after five seconds and reports "Request timeout", while Unity's
        /// UnityWebRequest has no timeout by default.
        /// </summary>
        static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        public string url { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }

        public UnityWebRequest(string url, DownloadHandler downloadHandler) { this.url = url; this.downloadHandler = downloadHandler; }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, new DownloadHandler());

        /// Sends and reads the answer at once: the returned operation is done.
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            Console.WriteLine("[Web] GET " + url);
            downloadHandler.bytes = new byte[0];
            try
            {
                using var res = Client.Send(new HttpRequestMessage(HttpMethod.Get, Target(url)));
                byte[] body = res.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                int code = (int)res.StatusCode;
                // Any status outside 200 to 299 sets isHttpError in this stub, whereas Unity sets
                // it only for codes of 400 and above.
                if (code < 200 || code > 299) { isHttpError = true; error = "HTTP/1.1 " + code + " " + res.ReasonPhrase; }
                downloadHandler.bytes = body;
            }
            catch (Exception e) when (e is HttpRequestException || e is OperationCanceledException || e is UriFormatException)
            {
                isNetworkError = true;
                error = e is OperationCanceledException ? "Request timeout" : "Cannot connect to destination host: " + e.Message;
            }
            return new UnityWebRequestAsyncOperation();
        }

        /// STUB_WEB_BASE (read per request) replaces scheme, host and port; path and query stay.
        static Uri Target(string url)
        {
            var uri = new Uri(url, UriKind.Absolute);
            string b = Environment.GetEnvironmentVariable("STUB_WEB_BASE");
            if (string.IsNullOrEmpty(b)) return uri;
            var with = new Uri(b, UriKind.Absolute);
            return new UriBuilder(uri) { Scheme = with.Scheme, Host = with.Host, Port = with.Port }.Uri;
        }

        public void Dispose() { }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class DownloadHandler
    {
        internal byte[] bytes = new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        /// Width and height from the PNG header (IHDR, bytes 16..23 big-endian); null when the data is no PNG.
        public Texture2D texture
        {
            get
            {
                // Only PNG data gives a texture in this stub, while Unity also decodes JPG.
                if (bytes.Length < 24 || bytes[1] != 'P' || bytes[2] != 'N' || bytes[3] != 'G') return null;
                return new Texture2D(BE(16), BE(20));
            }
        }

        int BE(int i) => bytes[i] << 24 | bytes[i + 1] << 16 | bytes[i + 2] << 8 | bytes[i + 3];

        public static Texture2D GetContent(UnityWebRequest www) => ((DownloadHandlerTexture)www.downloadHandler).texture;
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri, new DownloadHandlerTexture());
    }
}
