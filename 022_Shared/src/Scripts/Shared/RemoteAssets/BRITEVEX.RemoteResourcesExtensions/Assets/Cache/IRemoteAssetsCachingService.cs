/*
 * Fluent, disposable registry of caching triggers on bus events, each given an asset tag, an
 * action, a typed action or a tag with a delay.
 */
using System;

namespace BRITEVEX.RemoteResourcesExtensions.Assets.Cache
{
    public interface IRemoteAssetsCachingService : IDisposable
    {
        IRemoteAssetsCachingService CacheOnEvent(string topic, string eventName, string assetTag);
        IRemoteAssetsCachingService CacheOnEvent(string topic, string eventName, Action cachingAction);
        IRemoteAssetsCachingService CacheOnEvent<T>(string topic, string eventName, Action<T> cachingAction);
        /// <summary>
        /// Every method returns the service so calls can be chained; the delay is an int with no
        /// unit stated.
        /// </summary>
        IRemoteAssetsCachingService CacheOnEventWithDelay(string topic, string eventName, string assetTag, int delay);
    }
}
