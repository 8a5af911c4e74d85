/*
 * Wraps a historical event source under a string tag so callers can subscribe through
 * SubscribeWithReplay, optionally tied to a cancellation token, and unsubscribe; disposing the tag
 * disposes the source.
 */
using System;
using System.Threading;
using Core.Events;

namespace BRITEVEX.RemoteResourcesExtensions.Assets
{
    public class AssetsTag : IDisposable, IAssetTagEvent
    {
        public readonly string Tag;

        internal readonly HistoricalEventSource AssetsAvailable = new HistoricalEventSource();

        public AssetsTag(string tag)
        {
            Tag = tag;
        }

        public void Subscribe(Action action)
		{
			AssetsAvailable.SubscribeWithReplay(action);
		}

		public void SubscribeWithCancellation(Action action, CancellationToken token)
		{
			AssetsAvailable.SubscribeWithReplayWithCancellation(action, token);
		}

		public void Unsubscribe(Action action)
		{
			AssetsAvailable.Unsubscribe(action);
            // Clear runs on the source shared by every subscriber of this tag, not only on the
            // action just removed.
            AssetsAvailable.Clear();
		}

		public void Dispose()
        {
            AssetsAvailable.Dispose();
        }
    }
}
