/*
 * Per-platform registry of media provider objects keyed by the provider type. Of lazily creates
 * one registry per platform instance and keeps it only while that platform is reachable; Register
 * and GetProvider share a lock on the dictionary. It also serves as a content providers factory:
 * the image provider comes from the registry, while video decoders and scene providers are built
 * directly from streams.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Evtero.Media
{
    public class MediaProviders : Evtero.Content.IContentProvidersFactory
    {
        private static readonly ConditionalWeakTable<IPlatform, MediaProviders> OfPlatform = new ConditionalWeakTable<IPlatform, MediaProviders>();

        private readonly Dictionary<Type, object> _providers = new Dictionary<Type, object>();

        public static MediaProviders Of(IPlatform platform)
        {
            // The ConditionalWeakTable creates the registry on first request for a platform and
            // returns the same one afterwards.
            return OfPlatform.GetValue(platform, p => new MediaProviders());
        }

        public void Register(Type providerType, object provider)
        {
            // Also rejects a null provider, since IsInstanceOfType(null) is false; a second
            // registration for the same type replaces the first.
            if (!providerType.IsInstanceOfType(provider))
                throw new ArgumentException(provider + " is not a " + providerType.Name, "provider");
            lock (_providers)
                _providers[providerType] = provider;
        }

        public object GetProvider(Type providerType)
        {
            lock (_providers)
            {
                object provider;
                return _providers.TryGetValue(providerType, out provider) ? provider : null;
            }
        }

        public T GetProvider<T>() where T : class
        {
            return GetProvider(typeof(T)) as T;
        }

        public Evtero.Content.IImageProvider GetImageProvider()
        {
            return GetProvider<Evtero.Content.IImageProvider>();
        }

        public Evtero.Video.IVideoDecoder GetVideoDecoder(System.IO.Stream stream)
        {
            // Does not consult the registry; every call goes straight to
            // BinkVideoDecoder.FromStream.
            return Evtero.Video.BinkVideoDecoder.FromStream(stream);
        }

        public Evtero.ContentV2.ISceneProvider GetSceneProvider(System.IO.Stream stream)
        {
            var scene = new Evtero.JSON.JSONReader().Read(stream) as Dictionary<string, object>;
            // Yields null unless the JSON root is an object that reads as Dictionary<string,
            // object>.
            return scene != null ? new Evtero.ContentV2.JsonSceneProvider(scene) : null;
        }
    }
}
