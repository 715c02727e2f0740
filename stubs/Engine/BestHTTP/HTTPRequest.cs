// Stand-in for the BestHTTP plug-in (HTTPRequest, HTTPResponse): Send() runs a GET with
// System.Net.Http in the background; the request is an IEnumerator that keeps a coroutine waiting
// (MoveNext true) until the answer is in, then Response holds it (null when the request failed, as
// in BestHTTP). Server certificates are checked, except with UseAlternateSSL: BestHTTP's alternate
// (BouncyCastle) TLS takes any certificate unless given a verifier.
using System;
using System.Collections;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public class HTTPResponse
    {
        public int StatusCode { get; internal set; }
        public byte[] Data { get; internal set; }
        public string DataAsText { get { return Encoding.UTF8.GetString(Data); } }
    }

    public class HTTPRequest : IEnumerator
    {
        static readonly HttpClient client = new HttpClient(), alternate = new HttpClient(new HttpClientHandler
        {
            ServerCertificateCustomValidationCallback = (message, cert, chain, errors) => true
        });

        readonly Uri uri;
        Task<HTTPResponse> task;

        public HTTPRequest(Uri uri) { this.uri = uri; }

        public bool UseAlternateSSL { get; set; }
        public HTTPResponse Response { get; private set; }

        public HTTPRequest Send()
        {
            task = Get();
            return this;
        }

        async Task<HTTPResponse> Get()
        {
            using (HttpResponseMessage m = await (UseAlternateSSL ? alternate : client).GetAsync(uri).ConfigureAwait(false))
                return new HTTPResponse { StatusCode = (int)m.StatusCode, Data = await m.Content.ReadAsByteArrayAsync().ConfigureAwait(false) };
        }

        public bool MoveNext()
        {
            if (task == null || !task.IsCompleted) return task != null;
            if (task.IsCompletedSuccessfully) Response = task.Result;
            else Debug.Log("HTTPRequest " + uri.GetLeftPart(UriPartial.Path) + " failed: " + (task.Exception != null ? task.Exception.GetBaseException().Message : "timed out"));
            task = null;
            return false;
        }

        public object Current { get { return null; } }
        public void Reset() { }
    }
}
