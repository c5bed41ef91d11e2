// Stand-in for Microsoft.AspNet.WebApi.Owin's HttpMessageHandlerAdapter (not served).
namespace System.Web.Http.Owin
{
    using System.Linq;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;
    using Microsoft.Owin;

    /// <summary>Converts the OWIN request to an HttpRequestMessage, runs Web API and writes its answer back.</summary>
    public class HttpMessageHandlerAdapter : OwinMiddleware
    {
        public const string OwinContextKey = "MS_OwinContext";
        private readonly HttpMessageInvoker _invoker;

        public HttpMessageHandlerAdapter(OwinMiddleware next, HttpMessageHandler messageHandler)
            : base(next)
        {
            _invoker = new HttpMessageInvoker(messageHandler, disposeHandler: false);
        }

        public override async Task Invoke(IOwinContext context)
        {
            using (var request = CreateRequest(context))
            {
                request.Properties[OwinContextKey] = context;
                var remote = context.Request.RemoteIpAddress;
                request.Properties[Hosting.HttpPropertyKeys.IsLocalKey] = new Lazy<bool>(
                    () => Net.IPAddress.TryParse(remote ?? string.Empty, out var address) && Net.IPAddress.IsLoopback(address));
                // CancellationToken.None is passed, whereas the Web API OWIN adapter passes the
                // request's call-cancelled token, so here a dropped client does not cancel the Web
                // API call.
                HttpResponseMessage response = await _invoker.SendAsync(request, CancellationToken.None).ConfigureAwait(false);
                using (response)
                {
                    if (response.StatusCode == Net.HttpStatusCode.NotFound && Next != null && IsNoRouteMatched(response))
                    {
                        await Next.Invoke(context).ConfigureAwait(false);
                        return;
                    }

                    await WriteResponse(context, response).ConfigureAwait(false);
                }
            }
        }

        private static bool IsNoRouteMatched(HttpResponseMessage response)
            => response.RequestMessage != null
               && response.RequestMessage.Properties.TryGetValue("MS_NoRouteMatched", out var value)
               && value is bool b && b;

        private static HttpRequestMessage CreateRequest(IOwinContext context)
        {
            var owinRequest = context.Request;
            var request = new HttpRequestMessage(new HttpMethod(owinRequest.Method), owinRequest.Uri);
            var body = owinRequest.Body ?? IO.Stream.Null;
            request.Content = new StreamContent(body);
            foreach (var header in owinRequest.Headers)
            {
                if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value))
                {
                    request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }

            return request;
        }

        private static async Task WriteResponse(IOwinContext context, HttpResponseMessage response)
        {
            context.Response.StatusCode = (int)response.StatusCode;
            context.Response.ReasonPhrase = response.ReasonPhrase;
            foreach (var header in response.Headers)
            {
                context.Response.Headers[header.Key] = header.Value.ToArray();
            }

            if (response.Content != null)
            {
                var bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                foreach (var header in response.Content.Headers)
                {
                    context.Response.Headers[header.Key] = header.Value.ToArray();
                }

                await context.Response.Body.WriteAsync(bytes, 0, bytes.Length).ConfigureAwait(false);
            }
        }
    }
}
