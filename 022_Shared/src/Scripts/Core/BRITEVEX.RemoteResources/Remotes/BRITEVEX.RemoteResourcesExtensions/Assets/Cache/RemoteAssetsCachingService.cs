/*
 * Starts caching remote assets in response to event bus events. Each CacheOnEvent overload
 * subscribes a callback and returns the service, so registrations can be chained. The tag-based
 * overloads run StartCaching, which optionally waits and then requests the tag's resources only if
 * they are not yet available. Every subscription is kept so that Dispose can end them all
 * together.
 */
using System.Linq;
using EventBus;
using EventBus.Extensions;
using SYDENOR.Common.Time;
using System;

namespace BRITEVEX.RemoteResourcesExtensions.Assets.Cache
{
    public class RemoteAssetsCachingService : IRemoteAssetsCachingService, IDisposable
    {
        private readonly IEventBusSubscriber _subscriber;
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly IDelayWrapper _delayWrapper;

        /// <summary>
        /// Starts empty so that Dispose works even when nothing was registered.
        /// </summary>
        private IDisposable[] _subscriptions = new IDisposable[0];

        public RemoteAssetsCachingService(IEventBusSubscriber subscriber, IRemoteAssetsHandler assetsHandler, IDelayWrapper delayWrapper)
        {
            _subscriber = subscriber;
            _assetsHandler = assetsHandler;
            _delayWrapper = delayWrapper;
        }

        public IRemoteAssetsCachingService CacheOnEvent(string topic, string eventName, string assetTag)
        {
            return CacheOnEventWithDelay(topic, eventName, assetTag, 0);
        }

        public IRemoteAssetsCachingService CacheOnEvent(string topic, string eventName, Action cachingAction)
        {
            var disposable = _subscriber.SubscribeSimple(topic, eventName, cachingAction);
            // Builds a new array with the subscription appended, keeping registrations in order
            // for Dispose.
            _subscriptions = _subscriptions.Concat(new[] {disposable}).ToArray();

            return this;
        }

        public IRemoteAssetsCachingService CacheOnEvent<T>(string topic, string eventName, Action<T> cachingAction)
        {
            var disposable = _subscriber.Subscribe(topic, eventName, cachingAction);
            _subscriptions = _subscriptions.Concat(new[] {disposable}).ToArray();

            return this;
        }

        /// <summary>
        /// A delay of zero or less skips the wait entirely.
        /// </summary>
        public IRemoteAssetsCachingService CacheOnEventWithDelay(string topic, string eventName, string assetTag, int delay)
        {
            return CacheOnEvent(topic, eventName, () => StartCaching(assetTag, delay));
        }
        
        /// <summary>
        /// Being async void, it lets the event callback return at once while the delay runs;
        /// nothing awaits its completion.
        /// </summary>
        private async void StartCaching(string assetTag, int delay)
        {
            if (delay > 0)
            {
                await _delayWrapper.Delay(delay);
            }
            
            // The availability check runs after the delay, so assets that became available in the
            // meantime are not requested again.
            if (!_assetsHandler.IsAssetsAvailable(assetTag))
            {
                _assetsHandler.RequestResources(assetTag);
            }
        }

        public void Dispose()
        {
            foreach (var subscription in _subscriptions)
            {
                // The null-conditional call tolerates a subscriber that returned null.
                subscription?.Dispose();
            }
        }
    }
}
