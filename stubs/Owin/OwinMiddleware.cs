// Stand-in for Microsoft.Owin's OwinMiddleware (Microsoft.Owin is not served).
namespace Microsoft.Owin
{
    using System.Threading.Tasks;

    public abstract class OwinMiddleware
    {
        protected OwinMiddleware(OwinMiddleware next)
        {
            Next = next;
        }

        protected OwinMiddleware Next { get; set; }

        public abstract Task Invoke(IOwinContext context);
    }
}
