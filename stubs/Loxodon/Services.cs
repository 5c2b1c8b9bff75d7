// Stand-in for the Loxodon Framework (Loxodon.Framework.Services): a service container that keeps
// services by type. Registering again under the same type replaces the old one.
using System;
using System.Collections.Generic;

namespace Loxodon.Framework.Services
{
    public interface IServiceContainer
    {
        void Register<T>(T target);
        void Unregister<T>();
        T GetService<T>();
    }

    public class ServiceContainer : IServiceContainer
    {
        readonly Dictionary<Type, object> _byType = new Dictionary<Type, object>();

        /// <summary>Registers target as the service of type T (replacing an earlier one); null is allowed.</summary>
        public void Register<T>(T target)
        {
            _byType[typeof(T)] = target;
        }

        public void Unregister<T>() { _byType.Remove(typeof(T)); }

        /// <summary>The service registered as type T, or default(T).</summary>
        public T GetService<T>()
        {
            object target;
            return _byType.TryGetValue(typeof(T), out target) ? (T)target : default(T);
        }
    }
}
