using System;

namespace ClientCore
{
    /// <summary>
    /// A lazily created instance of T, reached as TSingleton&lt;T&gt;.Singleton or T.Singleton. T may
    /// keep its constructor private: the instance is made here.
    /// </summary>
    public class TSingleton<T> where T : class
    {
        private static T _singleton;

        public static T Singleton
        {
            get { return _singleton ?? (_singleton = (T)Activator.CreateInstance(typeof(T), true)); }
        }

        public static T instance
        {
            get { return Singleton; }
        }
    }
}
