/*
 * A lobby banner that shows one image fetched from the web. InitBanner loads the message's Url
 * into a WebImageNode created in the constructor, and the load task's result becomes the banner's
 * init result. Dispose releases that node.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene.V3;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI.Controls.V3;
using SYDENOR.Common.Utils;
using BRITEVEX.InApp.API.Common;
using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.Arena.Arena.Banner
{
    using Game = Evtero.Game;
    public class WebImageBanner : ILobbyBanner, IDisposable
    {
        private readonly WebImageNode _webImageNode;

        public WebImageBanner(Game game, WebImageLoader loader)
        {
            _webImageNode = new WebImageNode(game, loader, true);
        }

        public AbstractNode Node => _webImageNode;

        public Task<bool> InitBanner(UserMessageModel message, CancellationToken cancellationToken)
        {
            // Passes a zero TimeSpan as the second argument.
            return _webImageNode.LoadImageAsync(message.Url, default(TimeSpan));
        }

        public void Dispose()
        {
            _webImageNode.Dispose();
        }
    }
}
