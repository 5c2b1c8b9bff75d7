// Stand-in for the Loxodon Framework (Loxodon.Framework.Contexts): the one application context,
// which holds the service container. Host.Reset() gives a fresh context (for tests).
using System;
using Loxodon.Framework.Services;
using UnityEngine;

namespace Loxodon.Framework.Contexts
{
    public class Context
    {
        static ApplicationContext _application;

        static Context()
        {
            Host.ResetHooks += () => _application = null;
        }

        /// <summary>The application's context, created on first use.</summary>
        public static ApplicationContext GetApplicationContext()
        {
            if (_application == null) _application = new ApplicationContext();
            return _application;
        }

        readonly IServiceContainer _container;

        public Context() : this(new ServiceContainer()) { }

        public Context(IServiceContainer container)
        {
            if (container == null) throw new ArgumentNullException("container");
            _container = container;
        }

        public virtual IServiceContainer GetContainer() { return _container; }

        /// <summary>The service registered for type T, or default(T) when there is none.</summary>
        public virtual T GetService<T>() { return _container.GetService<T>(); }
    }

    public class ApplicationContext : Context
    {
        public ApplicationContext() { }
    }
}
