// Stand-in for Unity's UnityWebRequest: a real GET through HttpClient (10 s timeout) on a worker
// task, done in the first frame step after the task ends; a file:// URL is read in the next frame
// step, so it takes one frame whatever the machine's speed.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; } = "";
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation()
        {
        }
    }

    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// Every request gives up after 10 seconds here; a UnityWebRequest has no timeout unless
        /// its timeout is set.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        UnityWebRequest(string url)
        {
            this.url = url;
        }

        public string url { get; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Get(string url) => new UnityWebRequest(url);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation();
            Uri uri = Uri.TryCreate(url, UriKind.Absolute, out Uri parsed) ? parsed : null;
            Task<Reply> task = uri != null && uri.IsFile ? null : Task.Run(() => Fetch(uri));
            EngineLoop.AddPending(() => task == null || task.IsCompleted, () =>
            {
                Reply reply = task == null ? ReadFile(uri) : task.Result;
                downloadHandler.text = reply.text ?? "";
                error = reply.error;
                isNetworkError = reply.network;
                isHttpError = reply.http;
                op.isDone = true;
            });
            return op;
        }

        /// <summary>
        /// Does nothing here; UnityWebRequest.Dispose releases the native request and its handlers.
        /// </summary>
        public void Dispose()
        {
        }

        sealed class Reply
        {
            public string text;
            public string error;
            public bool network;
            public bool http;
        }

        static Reply ReadFile(Uri uri)
        {
            try
            {
                return new Reply { text = File.ReadAllText(uri.LocalPath) };
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return new Reply { network = true, error = "Cannot open file " + uri.LocalPath + ": " + e.Message };
            }
        }

        static async Task<Reply> Fetch(Uri uri)
        {
            try
            {
                if (uri == null)
                {
                    return new Reply { network = true, error = "Malformed URL" };
                }
                using HttpResponseMessage response = await client.GetAsync(uri);
                string text = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                {
                    return new Reply { text = text, http = true, error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase };
                }
                return new Reply { text = text };
            }
            catch (Exception e)
            {
                return new Reply { network = true, error = e.Message };
            }
        }
    }
}
