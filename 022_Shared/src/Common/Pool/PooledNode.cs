/*
 * Wraps one pooled node as a child container, so the node joins the scene while the wrapper is
 * initialized and goes back to the pool when the wrapper is disposed. The constructor takes the
 * node at once and copies its width and height into the wrapper's bounds, keeping the wrapper's
 * own position.
 */
using Evtero.Scene.V3;
using System;

namespace BRITEVEX.Shared.Utils.Pool
{
    public class PooledNode<T> : ContainerNode
    where T : ContainerNode
    {
        private readonly NodePool<T> _pool;
        private bool _returned;
        public T Object { get; }

        public PooledNode(Evtero.Game game, NodePool<T> pool)
        : base(game)
        {
            _pool = pool;
            Object = pool.Take();
            BoundingRect = new Evtero.Rectangle(BoundingRect.X, BoundingRect.Y, Object.BoundingRect.Width, Object.BoundingRect.Height);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            AddChild(Object);
        }

        protected override void OnDeinitialize()
        {
            RemoveChild(Object);
            base.OnDeinitialize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveChild(Object);
                // The flag hands the node back only once, even if Dispose runs more than once.
                if (!_returned)
                {
                    _pool.Return(Object);
                    _returned = true;
                }
            }
            base.Dispose(disposing);
        }
    }
}
