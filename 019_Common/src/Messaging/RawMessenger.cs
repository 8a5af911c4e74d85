using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Messaging
{
    public abstract class RawMessenger<TRawMessage> : IRawMessenger<TRawMessage>
    {
        private readonly object _locker = new object();
        private readonly List<Func<TRawMessage, Task<bool>>> _handlers = new List<Func<TRawMessage, Task<bool>>>();
        private bool _hasLast;
        private TRawMessage _last;

        public async Task<RawSubscriptionToken<TRawMessage>> Subscribe(Func<TRawMessage, Task<bool>> asyncHandler, MessageReplayMode replayMode)
        {
            if (asyncHandler == null)
                throw new ArgumentNullException(nameof(asyncHandler));

            bool replay;
            TRawMessage last;
            lock (_locker)
            {
                _handlers.Add(asyncHandler);
                replay = _hasLast && (replayMode == MessageReplayMode.LastMessage || replayMode == MessageReplayMode.ReplayLast
                                      || replayMode == MessageReplayMode.Flattened);
                last = _last;
            }

            if (replay)
                await asyncHandler(last);

            return new RawSubscriptionToken<TRawMessage>(this, asyncHandler);
        }

        public void Unsubscribe(Func<TRawMessage, Task<bool>> asyncHandler)
        {
            lock (_locker)
                _handlers.Remove(asyncHandler);
        }

        protected async Task<bool> Deliver(TRawMessage message)
        {
            Func<TRawMessage, Task<bool>>[] handlers;
            lock (_locker)
            {
                _last = message;
                _hasLast = true;
                handlers = _handlers.ToArray();
            }

            var taken = false;
            foreach (var handler in handlers)
                taken |= await handler(message);
            return taken;
        }
    }
}
