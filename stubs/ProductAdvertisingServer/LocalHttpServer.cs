// The HTTP plumbing of the replacement servers in stubs/: a listener on 127.0.0.1 that hands each
// request to Answer, and answers 500 with the message when Answer throws.
using System;
using System.Net;
using System.Text;

namespace ProductAdvertisingServer
{
    public abstract class LocalHttpServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        protected LocalHttpServer(int port)
        {
            Address = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Address);
        }

        public string Address { get; }

        public void Start()
        {
            listener.Start();
            listener.BeginGetContext(OnContext, null);
        }

        public void Dispose()
        {
            listener.Close();
        }

        protected abstract void Answer(HttpListenerRequest request, HttpListenerResponse response);

        protected static void Write(HttpListenerResponse response, string contentType, byte[] body)
        {
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
        }

        private void OnContext(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
                listener.BeginGetContext(OnContext, null);
            }
            catch (Exception ex) when (ex is HttpListenerException || ex is ObjectDisposedException)
            {
                return;
            }
            using (var response = context.Response)
            {
                try
                {
                    Answer(context.Request, response);
                }
                catch (Exception ex)
                {
                    response.StatusCode = 500;
                    Write(response, "text/plain", Encoding.UTF8.GetBytes(ex.Message));
                }
            }
        }
    }
}
