using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Evtero.Media
{
    /// <summary>
    /// The decoders a platform offers for media (images, sounds, video), by the provider interface they implement
    /// (e.g. IImageProvider). The platform registers its providers when it starts; the game looks them up with
    /// GetMediaProvider.
    /// </summary>
    public static class MediaProviders
    {
        private static readonly ConditionalWeakTable<IPlatform, Dictionary<Type, object>> Providers =
            new ConditionalWeakTable<IPlatform, Dictionary<Type, object>>();

        public static void Register(this IPlatform platform, Type providerType, object provider)
        {
            if (!providerType.IsInstanceOfType(provider))
                throw new ArgumentException(provider + " is not a " + providerType.Name, "provider");
            var map = Providers.GetOrCreateValue(platform);
            lock (map)
                map[providerType] = provider;
        }

        /// <summary>The provider of that type the platform registered, or null when it has none.</summary>
        public static object GetMediaProvider(this IPlatform platform, Type providerType)
        {
            Dictionary<Type, object> map;
            if (platform == null || !Providers.TryGetValue(platform, out map))
                return null;
            lock (map)
            {
                object provider;
                return map.TryGetValue(providerType, out provider) ? provider : null;
            }
        }

        public static T GetMediaProvider<T>(this IPlatform platform) where T : class
        {
            return GetMediaProvider(platform, typeof(T)) as T;
        }
    }
}
