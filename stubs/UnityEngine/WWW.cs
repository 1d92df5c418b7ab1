// Stand-in for Unity's UnityEngine.WWW (not the real engine): a real HTTP GET through System.Net.Http; coroutines poll isDone.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;

        public WWW(string url)
        {
            Task.Run(() => Fetch(url));
        }

        public bool isDone => done;
        // Null on success; "<code> <reason>" for an HTTP error status, or the failure's message.
        public string error { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];
        // Header names in upper case, as Unity gives them.
        public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();

        async Task Fetch(string url)
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(url, cancel.Token))
                {
                    var headers = new Dictionary<string, string>();
                    foreach (var h in response.Headers)
                        headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    foreach (var h in response.Content.Headers)
                        headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    bytes = await response.Content.ReadAsByteArrayAsync(cancel.Token);
                    responseHeaders = headers;
                    if (!response.IsSuccessStatusCode)
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            done = true;
        }

        // Aborts a request still under way.
        public void Dispose()
        {
            cancel.Cancel();
        }
    }
}
