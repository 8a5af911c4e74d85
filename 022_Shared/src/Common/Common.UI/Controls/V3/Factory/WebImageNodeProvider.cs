/*
 * Creates a web image node and waits for it to load the given URL within the timeout. The node is
 * returned only when loading succeeded and the token was not cancelled.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common.Network;
using SYDENOR.Common.Utils;
using XLog;

namespace SYDENOR.Common.UI.Controls.V3.Factory
{
    public class WebImageNodeProvider : IWebImageNodeProvider
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(WebImageNodeProvider));
        
        private readonly Game _game;
        private readonly IWebImageLoader _webImageLoader;

        public WebImageNodeProvider(Game game, IWebImageLoader webImageLoader)
        {
            _game = game;
            _webImageLoader = webImageLoader;
        }

        public async Task<WebImageNode> GetNodeWithImage(string url, CancellationToken token, TimeSpan loadingTimeout)
        {
            var newControl = new WebImageNode(_game, _webImageLoader);
            
            Log.Info($"Try load image {url}");
            // The token is not passed to the load and is checked only after loading finishes, so
            // cancellation does not shorten the wait.
            var imageLoaded = await newControl.LoadImageAsync(url, loadingTimeout);

            if (imageLoaded && !token.IsCancellationRequested)
            {
                return newControl;
            }
            else
            {
                Log.Error($"Return null, loaded = {imageLoaded} task cancelled = {token.IsCancellationRequested}");
                // On failure the node is disposed here and null is returned, so callers must check
                // for null.
                newControl.Dispose();
                return null;
            }
        }
    }
}
