/*
 * Tracks running commands by id. Ids come from an increasing counter, "1", "2" and so on, drawn
 * with Interlocked, and the dictionary is guarded by a lock.
 */
using System.Collections.Generic;
using System.Threading;
using EventBus.Extensions.Commands;

namespace EventBus.Extensions.RemoteApi
{
    public class EventBusProxyStorage
    {
        private readonly Dictionary<string, IEventBusCommand> _running = new Dictionary<string, IEventBusCommand>();
        private long _lastId;

        internal string Add(IEventBusCommand command)
        {
            // Interlocked makes ids unique across threads without taking the lock.
            string id = Interlocked.Increment(ref _lastId).ToString();
            lock (_running)
            {
                _running[id] = command;
            }
            return id;
        }

        internal void Remove(string id)
        {
            lock (_running)
            {
                _running.Remove(id);
            }
        }
    }
}
