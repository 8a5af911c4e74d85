/*
 * Wraps a node taken from a pool in a PooledNode, which gives the node back when it is disposed.
 */
using Evtero.Scene.V3;

namespace BRITEVEX.Shared.Utils.Pool
{
    public static class NodePoolExtensions
    {
        public static PooledNode<T> TakePooled<T>(this NodePool<T> pool)
            where T : ContainerNode
        {
            return new PooledNode<T>(pool.Game, pool);
        }
    }
}
