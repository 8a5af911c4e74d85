/*
 * Builds the splash background node from an image cached during the last session. GetBackground
 * loads it on first use and keeps a non-null result. The loader checks the persisted settings,
 * opens the cached file by a hash of the saved URL, decodes it into a texture and wraps it in a
 * sprite node. If the file is missing or cannot be decoded, the cache entry is deleted and the
 * stored URL cleared, so later attempts return no background straight away. Dispose releases the
 * node and lets a later call load it again.
 */
using System;
using System.IO;
using Core.Cache;
using ContentSystem.Scenes;
using Evtero;
using SYDENOR.Common.Image;
using SYDENOR.Common.ResourceLoading;
using Evtero.Content;
using Evtero.Graphics;
using Evtero.Images;
using Evtero.Media;
using Evtero.Scene.V3;
using Evtero.Sprite;
using Evtero.Components;
using Evtero.Resource;
using Evtero.Ext;
using SYDENOR.Common.Settings;

namespace BRITEVEX.CommonViews.Splash
{
    public class DynamicSplashSceneProvider : IDisposable
    {
        private readonly Game _game;
        private readonly DynamicSplashLocalSettings _splashSettings;
        private readonly CacheManager _cacheManager;
        /// <summary>
        /// Null until a load succeeds, and null again after Dispose.
        /// </summary>
        private AbstractNode _backgroundScene;

        public DynamicSplashSceneProvider(Game game, CacheManager cacheManager, ApplicationSettingsProvider settingsProvider)
        {
            _game = game;
            _cacheManager = cacheManager;
            _splashSettings = new DynamicSplashLocalSettings(settingsProvider);
        }

        public AbstractNode GetBackground()
        {
            // A null result is not stored, so each call retries the load. After a failed load the
            // URL has been cleared, so the retry exits at the first check in
            // LoadAndCreateBackground.
            return _backgroundScene ?? (_backgroundScene = LoadAndCreateBackground());
        }

        public void Dispose()
        {
            _backgroundScene.DisposeIfNotNull();
            // Clearing the field makes a later GetBackground build a new node instead of returning
            // the disposed one.
            _backgroundScene = null;
        }

        private AbstractNode LoadAndCreateBackground()
        {
            // No background is shown when the feature was off last session or no URL was saved; in
            // that case the cache is not touched.
            if (!_splashSettings.IsDynamicSplashOnInLastSession || string.IsNullOrEmpty(_splashSettings.BackgroundAssetsUrlInLastSession))
                return null;

            // The cached file is looked up by a hash of the saved URL, not by the URL itself.
            var hash = _cacheManager.CreateHash(_splashSettings.BackgroundAssetsUrlInLastSession);
            var stream = _cacheManager.Open(hash);

            // The file is missing, so the entry and the stored URL are cleared to stop the next
            // session from looking for it again.
            if (stream == null)
            {
                ClearBackgroundCache(hash);
                return null;
            }

            var scene = CreateSceneObject(stream);

            // Undecodable data is treated the same way as a missing file.
            if (scene == null)
                ClearBackgroundCache(hash);
            else
                scene.DrawOrder = -1; //To make sure we draw it on the very beginning.

            return scene;
        }

        /// <summary>
        /// Deletes the cached file and empties the persisted URL. From then on
        /// LoadAndCreateBackground returns null at its first check until a new URL is stored.
        /// </summary>
        private void ClearBackgroundCache(string hash)
        {
            _cacheManager.RemoveFile(hash);
            _splashSettings.BackgroundAssetsUrlInLastSession.Value = string.Empty;
        }

        private AbstractNode CreateSceneObject(Stream stream)
        {
            // Decodes the stream with the platform's image provider; a null texture means the data
            // could not be read.
            var texture = TextureReader.ReadTexture(stream, _game.Platform.GetMediaProvider<IImageProvider>(), _game.Platform);
            if (texture == null)
                return null;

            // The stored image wraps both the texture and its source stream, and is attached to
            // the sprite node through AddOwnership.
            var storedImage = new SmartStoredImage(_game, texture, stream);
            var spriteSheet = SpriteFrameSheet.Create(texture);
            var spriteNode = new SpriteReferenceNode(_game);
            spriteNode.AddOwnership(storedImage);
            spriteNode.SpriteFrameSheetReference = spriteSheet;
            // Keeps the node's current position but sizes its bounds to the texture; for example,
            // a 1024x768 image gives a 1024x768 rectangle.
            spriteNode.BoundingRect = new Rectangle(spriteNode.BoundingRect.X, spriteNode.BoundingRect.Y, texture.Width, texture.Height);

            return spriteNode;
        }
    }
}
