/*
 * Owns one WebImageNode used as the lobby background. LoadBackground feeds it an image stream, and
 * IsBackgroundReady reports whether the last load succeeded. The node reports completion through
 * its Loaded event. The provider subscribes for each load and unsubscribes on the first callback.
 */
using System;
using System.IO;
using Evtero;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI.Controls.V3;
using XLog;

namespace BRITEVEX.Arena.Backgrounds
{
    using Game = Evtero.Game;
    public class LobbyBackgroundProvider : IDisposable
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(LobbyBackgroundProvider));
        private readonly WebImageNode _backgroundImage;
        private bool _isLoaded;
        public LobbyBackgroundProvider(Game game, WebImageLoader webImageLoader)
        {
            _backgroundImage = new WebImageNode(game, webImageLoader);
        }

        public void LoadBackground(Stream backgroundImage)
        {
            // Reset first, so a null stream or a load still in progress reads as not ready.
            _isLoaded = false;
            if (backgroundImage == null)
            {
                Log.Error("Lobby background image is not valid");
                return;
            }

            // Subscribed before the stream is assigned, so the handler is in place if the node
            // raises Loaded while the stream is being set.
            _backgroundImage.Loaded += OnLoadingCompleted;
            _backgroundImage.Stream = backgroundImage;
        }

        public bool IsBackgroundReady => _isLoaded;

        public WebImageNode BackroundImage => _backgroundImage;

        private void OnLoadingCompleted(bool isLoaded)
        {
            _backgroundImage.Loaded -= OnLoadingCompleted;
            // The node's own success flag decides readiness, so a stream that fails to decode
            // leaves IsBackgroundReady false.
            _isLoaded = isLoaded;
            Log.Info("Lobby background loading " + (isLoaded ? "completed" : "failed"));
        }

        public void Dispose()
        {
            if (_backgroundImage != null)
            {
                 // Detaches the handler in case a load is still pending, so no callback runs on
                 // the disposed node.
                 _backgroundImage.Loaded -= OnLoadingCompleted;
                _backgroundImage.Dispose();
            }
        }
    }
}
