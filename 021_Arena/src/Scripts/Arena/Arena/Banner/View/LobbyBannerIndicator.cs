/*
 * Wraps the banner indicator scene object and drives its button's state machine by posting named
 * events. The three public methods differ only in the event name they post. Each one dereferences
 * _indicator, so InitializeComponents must have found the "Indicator" node before any of them is
 * called.
 */
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;

namespace BRITEVEX.Arena.Arena.Banner.View
{
    [SceneResource("Lobby/sceneBannerIndicator.object")]
    public class LobbyBannerIndicator : UIControlV3
    {
        public ButtonNode _indicator;

        public LobbyBannerIndicator(ContainerNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
        {
        }

        public void Indicator_Up()
        {
            _indicator.PostStateMachineEvent("up");
        }

        public void Indicator_ShowOff()
        {
            _indicator.PostStateMachineEvent("ShowOff");
        }

        public void Indicator_ShowOn()
        {
            _indicator.PostStateMachineEvent("ShowOn");
        }

        protected override void InitializeComponents()
        {
            _indicator = _sceneObject.FindById<ButtonNode>("Indicator");
            base.InitializeComponents();
        }

    }
}
