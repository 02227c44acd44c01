namespace Cylaza.Phone.GameEngine
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// Defines a mechanism for retrieving a service object; that is, an object that provides custom support to another object.
  /// </summary>
  public class AppServiceProvider : IServiceProvider
  {
    /// <summary>
    /// The registered services.
    /// </summary>
    private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

    /// <summary>
    /// Adds a service to the service provider.
    /// </summary>
    /// <param name="serviceType">The service type.</param>
    /// <param name="service">The service instance.</param>
    public void AddService(Type serviceType, object service)
    {
      if (serviceType == null)
        throw new ArgumentNullException("serviceType");

      if (service == null)
        throw new ArgumentNullException("service");

      // The service must be an instance of serviceType or derive from it.
      if (!serviceType.IsAssignableFrom(service.GetType()))
        throw new ArgumentException("service does not match the specified serviceType");

      // Adding the same type twice throws.
      this.services.Add(serviceType, service);
    }

    /// <summary>
    /// Gets the service.
    /// </summary>
    /// <param name="serviceType">Type of the service.</param>
    /// <returns>The service instance.</returns>
    public object GetService(Type serviceType)
    {
      if (serviceType == null)
        throw new ArgumentNullException("serviceType");

      // An unregistered type gives null, as the service-provider contract asks.
      object service;
      this.services.TryGetValue(serviceType, out service);
      return service;
    }

    /// <summary>
    /// Removes the service.
    /// </summary>
    /// <param name="serviceType">Type of the service.</param>
    public void RemoveService(Type serviceType)
    {
      if (serviceType == null)
        throw new ArgumentNullException("serviceType");

      // Removing a type that is not registered does nothing.
      this.services.Remove(serviceType);
    }
  }
}
