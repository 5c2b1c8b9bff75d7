// Stand-in for the Loxodon Framework (Loxodon.Framework.ObjectPools): the game names the namespace
// but uses none of its pools, so it holds only the pool's type.
namespace Loxodon.Framework.ObjectPools
{
    public interface IObjectPool<T>
    {
    }
}
