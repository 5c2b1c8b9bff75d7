// Stand-in for the Loxodon Framework (Loxodon.Framework.Views): locating a view's prefab by name.
using UnityEngine;

namespace Loxodon.Framework.Views
{
    public interface IUIViewLocator
    {
        /// <summary>The view's asset of that name, or null.</summary>
        T LoadView<T>(string name) where T : Object;
    }

    /// <summary>Finds views with Resources.Load.</summary>
    public class ResourcesViewLocator : IUIViewLocator
    {
        public T LoadView<T>(string name) where T : Object { return Resources.Load<T>(name); }
    }
}
