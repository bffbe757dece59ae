// Stand-in for UnityEngine.Networking: real HTTP through HttpClient. SendWebRequest runs in the
// background; a coroutine that yields it goes on once the request is done.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm { }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient s_client = new HttpClient();
        readonly Dictionary<string, string> m_headers = new Dictionary<string, string>();

        public string url { get; set; }
        public string method { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError => responseCode >= 400;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public static UnityWebRequest Get(string url) => new UnityWebRequest(url, "GET") { downloadHandler = new DownloadHandlerBuffer() };

        public static UnityWebRequest Post(string url, WWWForm form)
        {
            // The form is ignored and the body is always empty, while Unity's Post encodes the
            // WWWForm fields into the body. WWWForm here has no fields to add.
            var request = new UnityWebRequest(url, "POST") { uploadHandler = new UploadHandlerRaw(new byte[0]), downloadHandler = new DownloadHandlerBuffer() };
            request.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");
            return request;
        }

        public void SetRequestHeader(string name, string value) => m_headers[name] = value;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var operation = new UnityWebRequestAsyncOperation();
            Task.Run(async () =>
            {
                try
                {
                    var message = new HttpRequestMessage(new HttpMethod(method), url);
                    if (uploadHandler != null) message.Content = new ByteArrayContent(uploadHandler.m_data);
                    foreach (var header in m_headers)
                        if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value))
                            message.Content?.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    HttpResponseMessage response = await s_client.SendAsync(message);
                    responseCode = (long)response.StatusCode;
                    byte[] body = await response.Content.ReadAsByteArrayAsync();
                    if (downloadHandler != null) downloadHandler.m_data = body;
                    if (isHttpError) error = $"HTTP/1.1 {responseCode} {response.ReasonPhrase}";
                }
                catch (Exception e)
                {
                    isNetworkError = true;
                    error = "Cannot connect to destination host: " + e.Message;
                }
                operation.isDone = true;
            });
            return operation;
        }

        public void Dispose() { }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UploadHandler
    {
        internal byte[] m_data;
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) => m_data = data;
    }

    public class DownloadHandler
    {
        internal byte[] m_data = new byte[0];
        public string text => Encoding.UTF8.GetString(m_data);
    }

    public class DownloadHandlerBuffer : DownloadHandler { }
}
