/*
 * Carries a request's argument, its cancellation source and the callbacks into the request's
 * completion to subscribers. TryAccept uses an atomic exchange so exactly one subscriber claims
 * the message: the first call returns true and every later call false.
 */
using System;
using System.Threading;

namespace EventBus.Request
{
    internal sealed class RequestMessage
    {
        private readonly Action<object> _complete;
        private readonly Action<Exception> _fail;
        /// <summary>
        /// 0 until accepted, then 1; it is never reset.
        /// </summary>
        private int _accepted;

        public RequestMessage(object arg, CancellationTokenSource cancellation, Action<object> complete, Action<Exception> fail)
        {
            Arg = arg;
            Cancellation = cancellation;
            _complete = complete;
            _fail = fail;
        }

        public object Arg { get; }
        public CancellationTokenSource Cancellation { get; }
        public bool IsAccepted => _accepted != 0;

        public bool TryAccept() => Interlocked.Exchange(ref _accepted, 1) == 0;

        public void Complete(object response) => _complete(response);

        public void Fail(Exception ex) => _fail(ex);
    }
}
