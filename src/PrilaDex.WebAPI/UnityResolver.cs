/*
 * Connects Web API dependency resolution to a Unity container. Each BeginScope gets a child
 * container, and disposing that scope disposes the child.
 */
using System;
using System.Collections.Generic;
using System.Web.Http.Dependencies;
using Unity;

namespace PrilaDex.WebAPI
{
  public class UnityResolver : IDependencyResolver
  {
    protected IUnityContainer UnityContainer;

    public UnityResolver(IUnityContainer unityContainer)
    {
      UnityContainer = unityContainer ?? throw new ArgumentNullException("container");
    }

    public object GetService(Type serviceType)
    {
      try
      {
        return UnityContainer.Resolve(serviceType);
      }
      catch (ResolutionFailedException)
      {
        // Returning null lets Web API fall back to its built-in service; the general catch below
        // does the same for any other exception.
        return null;
      }
      catch (Exception)
      {
        return null;
      }
    }

    public IEnumerable<object> GetServices(Type serviceType)
    {
      try
      {
        return UnityContainer.ResolveAll(serviceType);
      }
      catch (ResolutionFailedException)
      {
        // An empty list tells Web API that no extra services are registered.
        return new List<object>();
      }
    }

    public IDependencyScope BeginScope()
    {
      return new UnityResolver(UnityContainer.CreateChildContainer());
    }

    public void Dispose()
    {
      Dispose(true);
    }

    protected virtual void Dispose(bool disposing)
    {
      UnityContainer.Dispose();
    }
  }
}
