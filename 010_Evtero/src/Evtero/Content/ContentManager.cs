/*
 * Loads assets by type and name from an optional storage, caching each result under that pair so
 * repeat loads return the same object. Load checks the cache and opens the named stream unless the
 * caller passed one. It then dispatches on the requested type to a reader for scene objects, scene
 * resources, textures, sprite sheets, raw bytes, fonts, text or sounds, and caches cacheable
 * results. UnLoad empties the cache and releases or disposes what it held, and Dispose just calls
 * UnLoad. Without a Game, texture, sprite sheet and sound loads return null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Evtero.Audio;
using Evtero.Graphics;
using Evtero.Media;
using Evtero.Storage;
using XLog;

namespace Evtero.Content
{
    public class ContentManager : IContentManager
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(ContentManager));

        private readonly Game _game;
        public readonly IStorage Storage;
        /// <summary>
        /// The key pairs type and name, so one name loaded as two types gives two separate cache
        /// entries.
        /// </summary>
        private readonly Dictionary<KeyValuePair<Type, string>, object> _loaded = new Dictionary<KeyValuePair<Type, string>, object>();

        public ContentManager(Game game) : this(game, null)
        {
        }

        public ContentManager(Game game, IStorage storage)
        {
            _game = game;
            Storage = storage;
        }

        public Game Game
        {
            get { return _game; }
        }

        public IContentProvidersFactory ContentProviderFactory
        {
            get { return _game != null ? _game.Platform.ContentProviderFactory : null; }
        }

        public string Tag { get; set; }

        public T Load<T>(string name, Stream stream = null) where T : class
        {
            return (T)Load(typeof(T), name, stream);
        }

        public object Load(Type type, string name, Stream stream = null)
        {
            return Load(type, new ResourceInfo(name), stream);
        }

        public T Load<T>(ResourceInfo info, Stream stream = null) where T : class
        {
            return (T)Load(typeof(T), info, stream);
        }

        public object Load(Type type, ResourceInfo info, Stream stream = null)
        {
            var key = new KeyValuePair<Type, string>(type, info.Name);
            object asset;
            // The lock covers only the lookup and the later store, not the reading in between.
            lock (_loaded)
            {
                if (_loaded.TryGetValue(key, out asset))
                    return asset;
            }
            // A caller-supplied stream is used as given and left open. A stream opened here is
            // disposed in the finally block, even when the reader throws.
            var source = stream ?? OpenStream(info.Name);
            // A missing asset returns null rather than throwing, which lets a hierarchical parent
            // try instead.
            if (source == null)
                return null;
            try
            {
                asset = Read(type, info, source);
            }
            finally
            {
                if (stream == null)
                    source.Dispose();
            }
            // Assets not marked cacheable are returned untracked, so UnLoad will not release them.
            if (asset != null && info.CachingAllowed)
            {
                var resource = asset as GraphicsResource;
                // Each cached graphics resource gains one reference, which UnLoad balances with
                // Release.
                if (resource != null)
                    resource.AddReference();
                lock (_loaded)
                    _loaded[key] = asset;
            }
            return asset;
        }

        private object Read(Type type, ResourceInfo info, Stream stream)
        {
            // Subclasses of the scene object type also take this reader, while the other branches
            // match exact types only.
            if (typeof(Evtero.Scene.SceneObject).IsAssignableFrom(type))
                return new Evtero.ContentV2.SceneObjectReader().ReadType(new ContentReader(stream, info, this), null);
            if (type == typeof(Evtero.SceneV2.Resource.SceneResource))
                return new Evtero.ContentV2.SceneResourceReader().ReadType(new ContentReader(stream, info, this), null);
            // A request for the base Texture type also yields a Texture2D.
            if (type == typeof(Texture2D) || type == typeof(Texture))
                return ReadTexture(stream);
            if (type == typeof(SpriteFrameSheet))
            {
                var texture = ReadTexture(stream);
                return texture != null ? SpriteFrameSheet.Create(texture) : null;
            }
            if (type == typeof(byte[]))
            {
                var bytes = new MemoryStream();
                stream.CopyTo(bytes);
                return bytes.ToArray();
            }
            if (type == typeof(TTFGlyphMapSource))
            {
                // The font is copied and rewound so the font provider gets a stream starting at
                // byte 0 that outlives the source stream, which is disposed after Read returns
                // when it was opened here.
                var font = new MemoryStream();
                stream.CopyTo(font);
                font.Position = 0;
                return new TTFGlyphMapSource(new FreeTypeProvider(font).GetTTFResource(), _game != null ? _game.GraphicsDevice : null);
            }
            if (type == typeof(string))
                return new StreamReader(stream).ReadToEnd();
            if (type == typeof(SoundResource))
                return SoundResource.Read(stream, _game != null ? _game.Platform.GetMediaProvider<IAudioDecoderProvider>() : null);
            // An unsupported type is logged and yields null, which is never cached.
            Log.Warn("No reader for " + type.Name + " assets");
            return null;
        }

        private Texture2D ReadTexture(Stream stream)
        {
            if (_game == null)
                return null;
            return TextureReader.ReadTexture(stream, _game.Platform.GetMediaProvider<IImageProvider>(), _game.Platform);
        }

        public Stream OpenStream(string name)
        {
            // The result is null when there is no storage or the name does not exist in it.
            return Storage != null && Storage.StreamExists(name) ? Storage.OpenStream(name) : null;
        }

        /// <summary>
        /// Exactly one slash joins the two parts: "assets/" and "/img.png" give "assets/img.png".
        /// An empty or null base returns the asset name unchanged.
        /// </summary>
        public string MakeAssetPath(string basePath, string assetName)
        {
            if (string.IsNullOrEmpty(basePath))
                return assetName;
            return basePath.TrimEnd('/') + "/" + assetName.TrimStart('/');
        }

        public void UnLoad()
        {
            object[] assets;
            // The cache is snapshotted and cleared under the lock, and the assets are released
            // afterwards, outside it.
            lock (_loaded)
            {
                assets = new object[_loaded.Count];
                _loaded.Values.CopyTo(assets, 0);
                _loaded.Clear();
            }
            foreach (var asset in assets)
            {
                // Graphics resources are released rather than disposed, matching the AddReference
                // made when they were cached.
                var resource = asset as GraphicsResource;
                if (resource != null)
                    resource.Release();
                else if (asset is IDisposable)
                    ((IDisposable)asset).Dispose();
            }
        }

        public void Dispose()
        {
            UnLoad();
        }
    }
}
