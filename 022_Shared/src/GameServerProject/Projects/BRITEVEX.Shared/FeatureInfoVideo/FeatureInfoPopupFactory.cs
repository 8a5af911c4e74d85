/*
 * Builds feature-info image popups. Each call wraps a fresh scene container node for the held game
 * in a FeatureInfoImagePopup and hands it the shared UI factory and web image loader.
 */
using Evtero;
using Evtero.Scene.V3;
using SYDENOR.Common.Network;
using SYDENOR.Common.View;
using BRITEVEX.Shared.FeatureInfoVideo.View;

namespace BRITEVEX.Shared.FeatureInfoVideo
{
    using UIFactory = SYDENOR.Common.View.UIFactory;
    public class FeatureInfoPopupFactory
    {
        private readonly Game _game;
        private readonly UIFactory _uiFactory;
        private readonly WebImageLoader _webImageLoader;

        public FeatureInfoPopupFactory(Game game, UIFactory uiFactory, WebImageLoader webImageLoader)
        {
            _game = game;
            _uiFactory = uiFactory;
            _webImageLoader = webImageLoader;
        }

        public FeatureInfoImagePopup CreateImageInfoPopup()
        {
            // Each call makes a new ContainerNode, so no two popups share a scene node.
            var view = new FeatureInfoImagePopup(new ContainerNode(_game), _uiFactory, _webImageLoader);
            return view;
        }
    }
}
