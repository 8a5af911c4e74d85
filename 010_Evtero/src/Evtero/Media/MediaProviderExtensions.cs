/*
 * Extension methods that look up a media provider registered for a platform through
 * MediaProviders.Of, returning null for a null platform.
 */
using System;

namespace Evtero.Media
{
    public static class MediaProviderExtensions
    {
        public static object GetMediaProvider(this IPlatform platform, Type providerType)
        {
            return platform == null ? null : MediaProviders.Of(platform).GetProvider(providerType);
        }

        public static T GetMediaProvider<T>(this IPlatform platform) where T : class
        {
            // Uses as, so a registered provider that is not a T also yields null.
            return GetMediaProvider(platform, typeof(T)) as T;
        }
    }
}
