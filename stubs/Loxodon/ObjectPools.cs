// Stand-in for the Loxodon Framework (Loxodon.Framework.ObjectPools): a pool of reusable objects.
using System;
using System.Collections.Generic;

namespace Loxodon.Framework.ObjectPools
{
    public class ObjectPool<T> where T : class
    {
        readonly Stack<T> _free = new Stack<T>();
        readonly Func<T> _create;
        readonly Action<T> _onFree;

        /// <param name="create">Makes a new object when the pool is empty.</param>
        /// <param name="onFree">Resets an object given back (optional).</param>
        public ObjectPool(Func<T> create, Action<T> onFree = null)
        {
            if (create == null) throw new ArgumentNullException("create");
            _create = create;
            _onFree = onFree;
        }

        /// <summary>The objects waiting in the pool.</summary>
        public int Count { get { return _free.Count; } }

        /// <summary>A pooled object, or a new one when the pool is empty.</summary>
        public T Allocate() { return _free.Count > 0 ? _free.Pop() : _create(); }

        /// <summary>Gives an object back to the pool (null and objects already in it are ignored).</summary>
        public void Free(T obj)
        {
            if (obj == null || _free.Contains(obj)) return;
            if (_onFree != null) _onFree(obj);
            _free.Push(obj);
        }
    }
}
