// Stand-in for Unity's UnityWebRequest (UnityEngine.Networking). Not Unity: a real GET through HttpClient for
// http/https and from disk for file://; an address that can't be reached ends in ConnectionError.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        readonly UnityWebRequest request;
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { this.request = request; }
        public override bool isDone { get { return request.isDone; } }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        /// <summary>
        /// The ten-second timeout here holds for every request; Unity's UnityWebRequest has no
        /// timeout unless its timeout property is set.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        volatile bool done;

        public string url { get; private set; }
        public Result result { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public bool isDone { get { return done; } }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest { url = uri }; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            Task.Run(Fetch);
            return new UnityWebRequestAsyncOperation(this);
        }

        async Task Fetch()
        {
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile)
                {
                    if (!File.Exists(uri.LocalPath)) { Fail(Result.ConnectionError, "Cannot connect to destination host"); return; }
                    downloadHandler.text = await File.ReadAllTextAsync(uri.LocalPath);
                    result = Result.Success;
                }
                else
                {
                    using (var response = await client.GetAsync(uri))
                    {
                        downloadHandler.text = await response.Content.ReadAsStringAsync();
                        if (response.IsSuccessStatusCode) { result = Result.Success; }
                        else { Fail(Result.ProtocolError, $"HTTP/1.1 {(long)response.StatusCode} {response.ReasonPhrase}"); }
                    }
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is UriFormatException || e is IOException)
            {
                Fail(Result.ConnectionError, "Cannot connect to destination host: " + e.Message);
            }
            finally
            {
                done = true;
            }
        }

        void Fail(Result failure, string message)
        {
            result = failure;
            error = message;
        }

        /// <summary>
        /// Does nothing here, unlike Unity, where Dispose frees the request's resources and aborts
        /// a request still in progress.
        /// </summary>
        public void Dispose() { }
    }
}
