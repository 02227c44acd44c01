/*
 * A minimal IServiceProvider that keeps one registered object per service type;
 * App.InitializeXnaApplication fills it with the IGraphicsDeviceService and passes it to the
 * ContentManager.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace cylaza.Phone.RoosterShooter
{
    public class AppServiceProvider : IServiceProvider
    {
        readonly System.Collections.Generic.Dictionary<Type, Object> services = new System.Collections.Generic.Dictionary<Type, Object>();

        public void AddService(Type serviceType, Object service)
        {
            if (serviceType == null)
            {
                throw new ArgumentNullException("serviceType");
            }

            if (service == null)
            {
                throw new ArgumentNullException("service");
            }

            // The object must be an instance of the key type, e.g. a graphics device manager
            // stored under typeof(IGraphicsDeviceService).
            if (!serviceType.IsAssignableFrom(service.GetType()))
            {
                throw new ArgumentException("service does not match the specified serviceType");
            }

            // Registering the same type twice throws, because Dictionary.Add rejects a repeated
            // key.
            services.Add(serviceType, service);
        }

        public Object GetService(Type serviceType)
        {
            if (serviceType == null)
            {
                throw new ArgumentNullException("serviceType");
            }

            // An unregistered type throws KeyNotFoundException here instead of returning null.
            return services[serviceType];
        }

        public void RemoveService(Type serviceType)
        {
            if (serviceType == null)
            {
                throw new ArgumentNullException("serviceType");
            }

            services.Remove(serviceType);
        }
    }
}
