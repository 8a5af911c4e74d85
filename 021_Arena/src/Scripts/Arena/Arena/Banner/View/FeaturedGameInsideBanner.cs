/*
 * A lobby banner built from a scene resource whose only content is a game icon placed into its
 * "GameContainer" node. InitBanner ignores the message and completes at once with true. The icon
 * arrives separately through SetIcon.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;
using BRITEVEX.Games.API.View;
using BRITEVEX.InApp.API.Common;
using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.Arena.Arena.Banner.View
{
    [SceneResource("Lobby/sceneFeaturedGameInsideBanner.object")]
    public class FeaturedGameInsideBanner : UIControlV3, ILobbyBanner, IDisposable
    {
        public ControlNode _gameContainer;

        public FeaturedGameInsideBanner(ContainerNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
        {
        }

        public AbstractNode Node => this;

        public Task<bool> InitBanner(UserMessageModel message, CancellationToken cancellationToken)
        {
            return Task.FromResult(true);
        }

        internal void SetIcon(IGameIconNode gameIconNode)
        {
            _gameContainer.AddChild(gameIconNode.ViewContainer);
        }

        protected override void InitializeComponents()
        {
            // SetIcon dereferences this field, so the lookup must have run before any icon is
            // added.
            _gameContainer = _sceneObject.FindById<ControlNode>("GameContainer");
            base.InitializeComponents();
        }
    }
}
