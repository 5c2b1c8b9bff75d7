// Stand-in for the Loxodon Framework (Loxodon.Framework.Services): a service container that keeps
// services by type and by name. Registering again under the same type or name replaces the old one.
using System;
using System.Collections.Generic;

namespace Loxodon.Framework.Services
{
    public interface IServiceContainer
    {
        void Register<T>(T target);
        void Register(string name, object target);
        void Unregister<T>();
        void Unregister(string name);
        T GetService<T>();
        object GetService(string name);
    }

    public class ServiceContainer : IServiceContainer
    {
        readonly Dictionary<Type, object> _byType = new Dictionary<Type, object>();
        readonly Dictionary<string, object> _byName = new Dictionary<string, object>();

        /// <summary>Registers target as the service of type T (replacing an earlier one); null is allowed.</summary>
        public void Register<T>(T target)
        {
            _byType[typeof(T)] = target;
        }

        /// <summary>Registers target under name (replacing an earlier one).</summary>
        public void Register(string name, object target)
        {
            if (name == null) throw new ArgumentNullException("name");
            if (target == null) throw new ArgumentNullException("target");
            _byName[name] = target;
        }

        public void Unregister<T>() { _byType.Remove(typeof(T)); }

        public void Unregister(string name)
        {
            if (name != null) _byName.Remove(name);
        }

        /// <summary>The service registered as type T, or default(T).</summary>
        public T GetService<T>()
        {
            object target;
            return _byType.TryGetValue(typeof(T), out target) ? (T)target : default(T);
        }

        /// <summary>The service registered under name, or null.</summary>
        public object GetService(string name)
        {
            object target;
            return name != null && _byName.TryGetValue(name, out target) ? target : null;
        }
    }
}
