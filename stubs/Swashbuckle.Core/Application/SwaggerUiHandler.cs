// Stand-in for Swashbuckle.Core's swagger-ui: a plain page listing the operations of the swagger document.
namespace Swashbuckle.Application
{
    using System.Net;
    using System.Net.Http;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;

    public class SwaggerUiHandler : HttpMessageHandler
    {
        private const string Page = @"<!DOCTYPE html><html><head><meta charset=""utf-8""><title>Swagger UI</title></head><body>
<h1 id=""t"">Swagger</h1><ul id=""ops""></ul>
<script>fetch('../docs/v1').then(r=>r.json()).then(d=>{document.getElementById('t').textContent=d.info.title+' '+d.info.version;
var ul=document.getElementById('ops');Object.keys(d.paths).sort().forEach(p=>Object.keys(d.paths[p]).forEach(m=>{
var li=document.createElement('li');li.textContent=m.toUpperCase()+' '+p;ul.appendChild(li);}));});</script>
<p><a href=""../docs/v1"">swagger/docs/v1</a></p></body></html>";

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Every path gets this same page, while Swashbuckle serves the embedded swagger-ui
            // files that match each request path.
            return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(Page, Encoding.UTF8, "text/html"),
                RequestMessage = request,
            });
        }
    }
}
