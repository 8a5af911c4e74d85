/*
 * Base class that gives derived types a helper to raise an event with this instance as sender,
 * skipping the call when no handler is attached.
 */
using System;

namespace MinigameEngine.Core
{
    public abstract class EventBaseEntity
    {
        protected void RaiseEvent(EventHandler handler, EventArgs args)
        {
            if (handler != null)
            {
                handler(this, args);
            }
        }
        protected void RaiseEvent<T>(EventHandler<T> handler, T args)
        {
            if (handler != null)
            {
                handler(this, args);
            }
        }
    }
}
