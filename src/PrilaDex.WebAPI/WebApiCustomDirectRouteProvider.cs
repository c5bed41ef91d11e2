/*
 * Lets attribute routing also use route attributes declared on overridden base-class controller
 * actions; it takes effect once passed to attribute route mapping.
 */
using System.Collections.Generic;
using System.Web.Http.Controllers;
using System.Web.Http.Routing;

namespace PrilaDex.WebAPI
{
  public class WebApiCustomDirectRouteProvider : DefaultDirectRouteProvider
  {
    protected override IReadOnlyList<IDirectRouteFactory> GetActionRouteFactories(HttpActionDescriptor actionDescriptor)
    {
      // inherit route attributes decorated on base class controller's actions
      return actionDescriptor.GetCustomAttributes<IDirectRouteFactory>(true);
    }
  }
}
