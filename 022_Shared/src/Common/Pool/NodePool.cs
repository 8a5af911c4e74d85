/*
 * Keeps a queue of idle scene nodes of one type so callers can reuse nodes instead of building new
 * ones. Take dequeues an idle node or builds one through the factory, then runs the take callback.
 * Return detaches the node from its parent, then either runs the return callback and queues the
 * node, or runs the discard callback and disposes the node when the queue is already over the
 * limit. Init prefills the queue without checking the limit, and Dispose disposes every node still
 * idle.
 */
using Evtero.Scene.V3;
using System;
using System.Threading;
using System.Collections.Generic;

namespace BRITEVEX.Shared.Utils.Pool
{
    public class NodePool<T> : IDisposable
        where T : AbstractNode
    {
        private readonly Func<T> _factory;
        private readonly int _maxCount;
        private readonly Action<T> _takeAction;
        private readonly Action<T> _returnAction;
        private readonly Action<T> _discardAction;

        private readonly Queue<T> _items;
        public readonly Evtero.Game Game;

        public NodePool(Evtero.Game game, Func<T> factory, int maxCount, Action<T> takeAction = null, Action<T> returnAction = null, Action<T> discardAction = null)
        {
            Game = game;
            _factory = factory;
            _maxCount = maxCount;
            // Missing callbacks become no-op lambdas, so later calls need no null checks.
            _takeAction = takeAction ?? (a => { });
            _returnAction = returnAction ?? (a => { });
            _discardAction = discardAction ?? (a => { });
            _items = new Queue<T>(maxCount);
        }

        public T Take()
        {
            T item = _items.Count > 0 ? _items.Dequeue() : Create();
            _takeAction(item);
            return item;
        }

        public void Return(T item)
        {
            item.Parent?.RemoveChild(item);
            // Discarding starts only once the queue holds more than maxCount items. With maxCount
            // 4, a return while 4 are queued still enqueues, leaving 5.
            if (_items.Count > _maxCount)
            {
                Discard(item);
                return;
            }
            _returnAction(item);
            _items.Enqueue(item);
        }

        public void Init(int initialCount)
        {
            for (int i = 0; i < initialCount; i++)
            {
                _items.Enqueue(Create());
            }
        }

        public void Init(int initialCount, CancellationToken stopToken)
        {
            // Stops early when cancellation is requested, so the queue may end up with fewer than
            // initialCount nodes.
            for (int i = 0; i < initialCount && !stopToken.IsCancellationRequested; i++)
            {
                _items.Enqueue(Create());
            }
        }
        
        private T Create()
        {
            return _factory();
        }

        private void Discard(T item)
        {
            _discardAction(item);           
            item.Dispose();
        }

        public void Dispose()
        {
            foreach (T item in _items.ToArray())
            {
                item.Dispose();
            }
        }
    }
}
