using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Evtero.Media
{
    /// <summary>
    /// The decoders a platform offers for media (images, sounds, polylines...), by the provider interface they
    /// implement (e.g. IImageProvider). The platform registers its providers when it starts; the game looks them
    /// up through Game.MediaProviders or IPlatform.GetMediaProvider.
    /// </summary>
    public class MediaProviders : Evtero.Content.IContentProvidersFactory
    {
        private static readonly ConditionalWeakTable<IPlatform, MediaProviders> OfPlatform = new ConditionalWeakTable<IPlatform, MediaProviders>();

        private readonly Dictionary<Type, object> _providers = new Dictionary<Type, object>();

        /// <summary>The providers of the platform (none registered yet for a new one).</summary>
        public static MediaProviders Of(IPlatform platform)
        {
            return OfPlatform.GetValue(platform, p => new MediaProviders());
        }

        public void Register(Type providerType, object provider)
        {
            if (!providerType.IsInstanceOfType(provider))
                throw new ArgumentException(provider + " is not a " + providerType.Name, "provider");
            lock (_providers)
                _providers[providerType] = provider;
        }

        /// <summary>The provider registered for that type, or null when there is none.</summary>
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

        /// <summary>The video decoder: Bink videos (Evtero.Video.BinkVideoDecoder).</summary>
        public Evtero.Video.IVideoDecoder GetVideoDecoder(System.IO.Stream stream)
        {
            return Evtero.Video.BinkVideoDecoder.FromStream(stream);
        }

        /// <summary>The scene description in the stream, read as JSON; null when it is not a JSON object.</summary>
        public Evtero.ContentV2.ISceneProvider GetSceneProvider(System.IO.Stream stream)
        {
            var scene = new Evtero.JSON.JSONReader().Read(stream) as Dictionary<string, object>;
            return scene != null ? new Evtero.ContentV2.JsonSceneProvider(scene) : null;
        }
    }
}
