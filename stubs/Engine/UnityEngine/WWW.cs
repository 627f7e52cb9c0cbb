// Stand-in for UnityEngine.WWW: a real HTTP GET on a background task; poll isDone.
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : System.IDisposable
    {
        static readonly HttpClient Client = new HttpClient();

        volatile bool done;

        public WWW(string url)
        {
            Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage response = await Client.GetAsync(url);
                    text = await response.Content.ReadAsStringAsync();
                    error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (System.Exception e)
                {
                    error = e.Message;
                }
                done = true;
            });
        }

        public bool isDone => done;
        public string error { get; private set; }
        public string text { get; private set; } = "";

        /// <summary>
        /// Does not abort the request, which runs to its end; Unity's Dispose stops an unfinished
        /// download.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
