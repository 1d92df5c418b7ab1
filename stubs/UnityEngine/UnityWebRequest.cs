// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest (not the real engine): real HTTP through System.Net.Http; isDone is polled from coroutines or Update.
using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        static readonly HttpClient client = new HttpClient();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public string url { get; set; }
        public string method { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public bool isDone => done;
        // Null on success; "HTTP/1.1 <code> <reason>" for an HTTP error status, or the failure's message.
        public string error { get; private set; }
        public long responseCode { get; private set; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            Task.Run(Run);
            return new UnityWebRequestAsyncOperation(this);
        }

        async Task Run()
        {
            try
            {
                using (var request = new HttpRequestMessage(new HttpMethod(method), url))
                {
                    if (uploadHandler != null)
                        request.Content = new ByteArrayContent(uploadHandler.data);
                    using (HttpResponseMessage response = await client.SendAsync(request, cancel.Token))
                    {
                        responseCode = (int)response.StatusCode;
                        byte[] data = await response.Content.ReadAsByteArrayAsync(cancel.Token);
                        if (downloadHandler != null)
                            downloadHandler.data = data;
                        // Any status outside 200 to 299 sets error here, so a 3xx response also
                        // counts as an error. Unity reports an HTTP error only for codes from 400
                        // up.
                        if (!response.IsSuccessStatusCode)
                            error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (OperationCanceledException) when (cancel.IsCancellationRequested)
            {
                error = "Request aborted";
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            done = true;
        }

        public void Abort()
        {
            cancel.Cancel();
        }
    }

    public class UnityWebRequestAsyncOperation
    {
        public UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            webRequest = request;
        }

        public UnityWebRequest webRequest { get; }
        public bool isDone => webRequest.isDone;
    }

    public class UploadHandler
    {
        public byte[] data { get; protected set; }
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            this.data = data;
        }
    }

    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        /// <summary>
        /// This stub always decodes the body as UTF-8. Unity's DownloadHandler first looks for a
        /// charset in the response's Content-Type.
        /// </summary>
        public string text => data == null ? null : Encoding.UTF8.GetString(data);
    }

    public class DownloadHandlerBuffer : DownloadHandler
    {
    }
}
