// Stand-in for Microsoft.Owin.Host.HttpListener (not served): serves an OWIN pipeline over System.Net.HttpListener.
namespace Microsoft.Owin.Hosting
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Threading.Tasks;

    internal sealed class HttpListenerServer : IDisposable
    {
        private readonly OwinMiddleware _pipeline;
        private readonly HttpListener _listener = new HttpListener();

        public HttpListenerServer(OwinMiddleware pipeline, IEnumerable<string> urls)
        {
            _pipeline = pipeline;
            foreach (var url in urls)
            {
                _listener.Prefixes.Add(url.EndsWith("/") ? url : url + "/");
            }
        }

        public void Start()
        {
            _listener.Start();
            Task.Run(AcceptLoop);
        }

        private async Task AcceptLoop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext listenerContext;
                try
                {
                    listenerContext = await _listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }

                _ = Task.Run(() => Process(listenerContext));
            }
        }

        private async Task Process(HttpListenerContext listenerContext)
        {
            var request = listenerContext.Request;
            var response = listenerContext.Response;
            var context = new OwinContext();
            var owinRequest = (OwinRequest)context.Request;
            owinRequest.Method = request.HttpMethod;
            owinRequest.Scheme = request.Url.Scheme;
            owinRequest.Host = new HostString(request.Url.Authority);
            owinRequest.Path = new PathString(request.Url.AbsolutePath);
            owinRequest.QueryString = new QueryString(request.Url.Query.TrimStart('?'));
            owinRequest.Body = request.InputStream;
            owinRequest.RemoteIpAddress = request.RemoteEndPoint?.Address.ToString();
            foreach (string key in request.Headers.AllKeys)
            {
                owinRequest.Headers[key] = request.Headers.GetValues(key);
            }

            // The whole response is buffered in memory and sent afterwards with a Content-Length,
            // so Content-Length and Transfer-Encoding set by the pipeline are dropped. Katana's
            // HttpListener host instead writes the body to the listener's output stream as the
            // pipeline produces it.
            var body = new MemoryStream();
            context.Response.Body = body;
            try
            {
                await _pipeline.Invoke(context).ConfigureAwait(false);
            }
            catch (Exception)
            {
                // A failing pipeline gives a 500 with the partial body discarded, even if headers
                // or data were already set.
                context.Response.StatusCode = 500;
                body.SetLength(0);
            }

            try
            {
                response.StatusCode = context.Response.StatusCode;
                if (!string.IsNullOrEmpty(context.Response.ReasonPhrase))
                {
                    response.StatusDescription = context.Response.ReasonPhrase;
                }

                foreach (var header in context.Response.Headers)
                {
                    if (string.Equals(header.Key, "Content-Length", StringComparison.OrdinalIgnoreCase)
                        || string.Equals(header.Key, "Transfer-Encoding", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                    {
                        response.ContentType = header.Value.FirstOrDefault();
                        continue;
                    }

                    foreach (var value in header.Value)
                    {
                        response.Headers.Add(header.Key, value);
                    }
                }

                response.ContentLength64 = body.Length;
                body.Position = 0;
                await body.CopyToAsync(response.OutputStream).ConfigureAwait(false);
            }
            finally
            {
                response.Close();
            }
        }

        public void Dispose()
        {
            if (_listener.IsListening)
            {
                _listener.Stop();
            }

            _listener.Close();
        }
    }
}
