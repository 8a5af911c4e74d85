/*
 * Disposable handle pairing an event source with one subscribed action, and disposing it passes
 * that action to the source's Unsubscribe.
 */
using System;
using Core.Events;

namespace BRITEVEX.Mgp.Api.Service
{
    public class MgpSubscriptionToken : IDisposable
    {
        private readonly IEventSource<object> _source;
        private readonly Action<object> _action;

        public MgpSubscriptionToken(IEventSource<object> source, Action<object> action)
        {
            _source = source;
            _action = action;
        }

        public void Dispose()
        {
            _source.Unsubscribe(_action);
        }
    }
}
